// Found by MissionManager for MissionType.Follow (Training).
public class FollowMission : Mission
{
}
