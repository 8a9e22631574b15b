// Stand-in for the ad network's SDK: no ad can be shown here, so showing one prints that it was shown.
public class GBNHZshow
{
	public static GBNHZshow Instance { get; } = new GBNHZshow();
	public void ShowNow() => UnityEngine.Debug.Log("ad shown");
}
