/*
 * Main-menu controller kept as a single static instance. It shows the start panel, switches
 * between the start, world-choice and shop panels, plays the button click, opens the configured
 * link and quits the application.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class MenuManager : MonoBehaviour
{
    public static MenuManager instance;

    [SerializeField]
    private GameObject StartPanel;

    [SerializeField]
    private GameObject WorldsChoosePanel;

    [SerializeField]
    private GameObject ShopCharacterPanel;

    [SerializeField]
    private string link;

    private AudioSource source;

    void Awake()
    {
        // The first instance wins, and any later copy destroys its whole GameObject.
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }
    void Start()
    {
        // Restores normal time in case the previous scene left the game paused at timeScale 0.
        Time.timeScale = 1;

        source = GetComponent<AudioSource>();
        // Defaults to 0.5 when no volume is saved, unlike the 1 used by the other audio scripts.
        source.volume = PlayerPrefs.GetFloat("Source.Volume", 0.5f);


        StartPanel.SetActive(true);
    }

    public void OpenShopMenu()
    {
        WorldsChoosePanel.SetActive(false);
        StartPanel.SetActive(false);
        ShopCharacterPanel.SetActive(true);

    }

    public void MoreGameButton()
    {
        MunuSound();

        Application.OpenURL(link);
    }
    /// <summary>
    /// Public so other menu scripts, such as LevelManager.Reset, can play the click through this
    /// instance.
    /// </summary>
    public void MunuSound()
    {
        source.clip = Resources.Load<AudioClip>("Audio/SoundButton");

        source.Play();
    }
    public void OpenWorld()
    {
        StartPanel.SetActive(false);
        WorldsChoosePanel.SetActive(true);
    }
    public void BackButton()
    {
        WorldsChoosePanel.SetActive(false);
        StartPanel.SetActive(true);
        ShopCharacterPanel.SetActive(false);
    }
    public void ExitGame()
    {
        MunuSound();

        Application.Quit();
    }

}
