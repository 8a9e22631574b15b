using UnityEngine;

public class Blink : MonoBehaviour
{
	// A child, so that the Blink itself keeps running while the warning is off.
	public GameObject warning;
	public float interval = 0.25f;

	bool playing = false;
	int toggles = 0;
	float timer = 0;

	/// <summary>
	/// Flashes the warning off and on count times, then leaves it shown. Calls while playing are
	/// ignored until Stop.
	/// </summary>
	public void Play(int count)
	{
		if (playing) return;
		playing = true;
		toggles = count * 2;
		timer = interval;
		warning.SetActive(true);
	}

	public void Stop()
	{
		playing = false;
		toggles = 0;
		warning.SetActive(false);
	}

	void Update()
	{
		if (toggles > 0)
		{
			timer -= Time.deltaTime;
			if (timer < 0)
			{
				timer = interval;
				toggles--;
				warning.SetActive(!warning.activeSelf);
			}
		}
	}
}
