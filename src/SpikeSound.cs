/*
 * Plays the spike clip at this object's position through a temporary one-shot source, so the sound
 * outlives the object.
 */
using UnityEngine;

public class SpikeSound : MonoBehaviour
{

    public void SpikesSoundEffect()
    {
        AudioSource.PlayClipAtPoint(Resources.Load<AudioClip>("Audio/spike"), transform.position);
    }
}
