/*
 * Holds chopping settings: piece count, piece prefab and sound source.
 */
using UnityEngine;

public class Choppable : MonoBehaviour
{
    public int chopAmount;
    public GameObject chopPrefab;
    public AudioSource audioSource;

}
