using UnityEngine;

// The player's hover tank; its GameObject also carries the Rigidbody and the engine's AudioSource.
public class Hover : MonoBehaviour
{
	[Header("References")]
	public Transform head;
	public Transform minigun;
	public Transform minigunShot;
	public Transform vint;
	public Transform rocketStartPosition;
	public ParticleSystem minigunParticle;
	public StreamEffect streamEffect;
}
