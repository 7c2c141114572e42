using UnityEngine;
using UnityEngine.Audio;
/// <summary>
/// Only holds an AudioMixer reference for other code. Start and Update do nothing.
/// </summary>
public class AudioMixerLink : MonoBehaviour
{
    public AudioMixer audioMixer;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
