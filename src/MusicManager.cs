/*
 * Keeps a single instance that, on Awake, applies the saved volume and starts the "StartGamePlay"
 * clip on its AudioSource.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour
{
    public static MusicManager instance;

    private AudioSource source;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
        source = GetComponent<AudioSource>();
        source.volume = PlayerPrefs.GetFloat("Source.Volume", 1);

        source.clip = Resources.Load<AudioClip>("Audio/StartGamePlay");
        source.Play();
    }



}
