using UnityEngine;

// The hover's air stream; PlayerController sets its speed from the throttle each frame.
public class StreamEffect : MonoBehaviour
{
	public float hoverSpeed;
}
