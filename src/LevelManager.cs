/*
 * Level-select screen. On start it reads the saved world and level progress from PlayerPrefs and
 * unlocks the matching buttons. It also switches between per-world level panels, loads a level by
 * build index, and can wipe all saved data.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class LevelManager : MonoBehaviour
{
    [SerializeField]
    Button[] levelButtons;

    [SerializeField]
    Button[] worldButtons;

    [SerializeField]
    private GameObject[] LevelsChoosePanel;




    [Range(0, 6)]
    [SerializeField]
    private int worldId;

    [Range(0, 60)]
    [SerializeField]
    private int levelId;

    void Start()
    {

        // Missing keys read as 0, so a fresh save unlocks world 1 and level 1.
        levelId = PlayerPrefs.GetInt("LevelId");

        worldId = PlayerPrefs.GetInt("WorldId");

        // Unlocks worlds 0..worldId. If the saved id is not below the button count, nothing at all
        // is unlocked. Example: WorldId 1 and LevelId 2 unlock worlds 0 and 1 and levels 0 to 2,
        // labelled "1", "2" and "3".
        if (worldId < worldButtons.Length)
        {
            for (int i = 0; i < worldId + 1; i++)
            {
                worldButtons[i].interactable = true;
                worldButtons[i].transform.GetChild(0).gameObject.SetActive(false);

                if (levelId < levelButtons.Length)
                {

                    // Runs once per unlocked world but touches the same levelButtons array each
                    // time, so the result matches a single pass.
                    for (int j = 0; j < levelId + 1; j++)
                    {
                        levelButtons[j].interactable = true;

                        levelButtons[j].transform.GetChild(0).GetComponent<Text>().text = (j + 1).ToString();

                        levelButtons[j].transform.GetChild(1).gameObject.SetActive(false);
                    }

                }
            }
        }

    }

    /// <summary>
    /// Hides every panel first so only the chosen one shows. An index outside the array throws
    /// after all panels are hidden.
    /// </summary>
    public void OpenLevelsChoose(int levelsChoose)
    {
        foreach (GameObject panel in LevelsChoosePanel)
        {
            panel.SetActive(false);
        }

        LevelsChoosePanel[levelsChoose].SetActive(true);
    }
    public void LevelButton(int level)
    {
        // level is a build index, not a scene name.
        SceneManager.LoadScene(level);
    }

    public void Reset()
    {
        MenuManager.instance.MunuSound();

        // Deletes every saved key, volume included, and reloads this scene so Start rebuilds the
        // buttons from the empty save.
        PlayerPrefs.DeleteAll();

        SceneManager.LoadSceneAsync(SceneManager.GetActiveScene().buildIndex);
    }
}
