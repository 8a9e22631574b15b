// Found by MissionManager for MissionType.Attack (KillAll, KillObject, KillBoss).
public class AttackMission : Mission
{
}
