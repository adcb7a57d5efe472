/*
 * Plays the collision clip at half volume on contact, unless the audio source is already playing.
 */
using UnityEngine;

public class HammerSound : MonoBehaviour
{
    public AudioSource audioSource;

    public AudioClip collision;
    void OnCollisionEnter(Collision coll)
    {
        if (!audioSource.isPlaying)
        {
            audioSource.PlayOneShot(collision, 0.5f);
        }
    } 
}
