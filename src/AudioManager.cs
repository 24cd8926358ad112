/*
 * In-level audio hub with a single static instance. source plays one effect at a time, because
 * each call swaps its clip and cuts off the previous one. source2 plays the music track. It reads
 * the volume setting on start, syncs the volume to the slider while paused, and mutes both sources
 * while the game is frozen.
 */
using UnityEngine;
using UnityEngine.UI;
public class AudioManager : MonoBehaviour
{
    public static AudioManager instance;

    [SerializeField]
    private AudioSource source;

    [SerializeField]
    private AudioSource source2;

    [SerializeField]
    private Slider slider;
    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
        }

    }
    private void Start()
    {

        slider.value = PlayerPrefs.GetFloat("Source.Volume", 1);
        source.volume = PlayerPrefs.GetFloat("Source.Volume", 1);
        source2.volume = PlayerPrefs.GetFloat("Source.Volume", 1);


        // When both LevelId and startGame are unset or 0, the music waits 24 seconds in scaled
        // time. Otherwise it starts at once.
        if (PlayerPrefs.GetInt("LevelId") == 0 && PlayerPrefs.GetInt("startGame") == 0)
        {
            Invoke(nameof(MusicGame), 24f);
        }
        else
        {
            MusicGame();
        }

    }
    private void Update()
    {
        // While paused, the slider drives both volumes and is saved every frame, so the setting
        // persists without a confirm step.
        if (UiManager.instance.PauseActive)
        {
            source.volume = slider.value;
            source2.volume = slider.value;

            PlayerPrefs.SetFloat("Source.Volume", slider.value);
        }

        // Only exact 0 and 1 are handled, so any other timeScale leaves the mute state as it was.
        if (Time.timeScale == 0)
        {
            source.mute = true;
            source2.mute = true;
        }
        else if (Time.timeScale == 1)
        {
            source.mute = false;
            source2.mute = false;
        }
    }
    public void GameOver()
    {
        source.clip = Resources.Load<AudioClip>("Audio/GameOver");

        source.Play();
    }

    public void GameWin()
    {
        source.clip = Resources.Load<AudioClip>("Audio/GameWin");

        source.Play();
    }

    /// <summary>
    /// soundShot is a Resources path, for example "Audio/..." like the fixed clips below.
    /// </summary>
    public void PlayerShot(string soundShot)
    {
        source.clip = Resources.Load<AudioClip>(soundShot);

        source.Play();

    }
    public void GemSound()
    {
        source.clip = Resources.Load<AudioClip>("Audio/Gem");

        source.Play();
    }

    public void PickupSound()
    {

        source.clip = Resources.Load<AudioClip>("Audio/pickup");

        source.Play();
    }

    public void MunuSound()
    {

        source.clip = Resources.Load<AudioClip>("Audio/SoundButton");

        source.Play();
    }
    public void WinFinichGameSound()
    {
        source.clip = Resources.Load<AudioClip>("Audio/Win");

        source.Play();
    }

    void MusicGame()
    {
        source2.clip = Resources.Load<AudioClip>("Audio/Music2");

        source2.Play();
    }
}
