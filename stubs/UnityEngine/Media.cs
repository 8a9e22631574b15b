// Stand-in for Unity's renderer, UI and sound: nothing is drawn or heard; UI parts keep their values,
// and sounds and animator triggers are printed.
namespace UnityEngine
{
	public class Sprite : Object { }

	public class ParticleSystem : Component
	{
		public float startRotation;
		public bool isPlaying;
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
	}

	public class AudioClip : Object { }

	public class AudioSource : Component
	{
		public AudioClip clip;
		public float volume = 1;
		public void Play() => Debug.Log("sound " + (clip == null ? name : clip.name));
		public void PlayOneShot(AudioClip oneShot) => Debug.Log("sound " + (oneShot == null ? name : oneShot.name));
	}

	public class Animator : Component
	{
		public void SetTrigger(string trigger) => Debug.Log(name + " animation " + trigger);
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
	}

	public class Image : Component
	{
		public Sprite sprite;
		public Color color = Color.white;
		public float fillAmount = 1;
	}

	public class Button : Component
	{
		public bool interactable = true;
	}
}
