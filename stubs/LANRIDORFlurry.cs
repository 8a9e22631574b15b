// Stand-in for the analytics service's SDK: events are printed, nothing is sent.
public class LANRIDORFlurry
{
	public static LANRIDORFlurry Instance { get; } = new LANRIDORFlurry();
	public void pSetEventKeyVal(string key, string value) => UnityEngine.Debug.Log("event " + key + ": " + value);
	public void pSetEventStr(string name) => UnityEngine.Debug.Log("event " + name);
}
