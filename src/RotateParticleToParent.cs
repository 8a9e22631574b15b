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
        // Requires a parent transform; only its local Y turn is negated.
        p.startRotation = -transform.parent.localRotation.eulerAngles.y;
    }
}
