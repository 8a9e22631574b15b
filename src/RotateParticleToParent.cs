using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class RotateParticleToParent : MonoBehaviour 
{
    ParticleSystem p;

    void Start()
    {
        p = GetComponent<ParticleSystem>();
    }

    void Update() 
    {
        // Requires a parent transform; only its local Y turn is negated, in radians as startRotation takes.
        p.startRotation = -transform.parent.localRotation.eulerAngles.y * Mathf.Deg2Rad;
    }
}
