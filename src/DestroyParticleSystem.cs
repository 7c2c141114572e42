using UnityEngine;

public class DestroyParticleSystem : MonoBehaviour
{
    private ParticleSystem particleSystem;

    // Start is called before the first frame update
    void Start()
    {
        particleSystem = GetComponent<ParticleSystem>();   
    }

    void FixedUpdate()
    {
        // Also fires at once if the system is not playing when first checked.
        if (!particleSystem.isPlaying)
        {
            Destroy(this.gameObject);
        }
    }
}
