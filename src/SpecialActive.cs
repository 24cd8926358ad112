/*
 * One-shot trigger. The first time the player enters, it plays a sound at the saved volume and,
 * half a second later, turns on every door object in doorSpecial.
 */
using UnityEngine;

public class SpecialActive : MonoBehaviour
{
    [SerializeField]
    private bool activeSpecial;

    /// <summary>
    /// Exposed so other code or the inspector can mark it as already used. A value of true blocks
    /// the trigger entirely.
    /// </summary>
    public bool ActiveSpecial
    {
        get
        {
            return activeSpecial;
        }
        set
        {
            activeSpecial = value;
        }
    }

    private AudioSource audioSource;

    private PlayerController player;

    [SerializeField]
    private GameObject[] doorSpecial;
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "PlayerController" && !ActiveSpecial)
        {
            ActiveSpecial = true;

            SoundSpecial();
           
            // The 0.5 s delay lets the sound start before the doors appear.
            Invoke(nameof(DoorSpecialActive), 0.5f);
        }
    }
    void SoundSpecial()
    {
        audioSource = GetComponent<AudioSource>();

        audioSource.clip = Resources.Load<AudioClip>("Audio/special");

        // Uses the shared "Source.Volume" setting, defaulting to full volume when nothing is
        // saved.
        audioSource.volume = PlayerPrefs.GetFloat("Source.Volume", 1);

        audioSource.Play();
    }

   private void DoorSpecialActive()
    {
        foreach (GameObject door in doorSpecial)
        {
            door.SetActive(true);
        }
    }
}
