/*
 * Opens a fixed web page in the browser when invoked.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonYouTube : MonoBehaviour {

	public void OpenUrlYouTube()
	{ 
		Application.OpenURL("https://www.youtube.com/channel/UCexamplechannel000000000?sub_confirmation=1");
	}
}
