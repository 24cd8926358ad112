/*
 * Character picker in which each child of this object is one character, and only the child at
 * index is shown. Start restores the choice saved under the PlayerPrefs key "CharacterSelected".
 * ToggleLeft and ToggleRight step through the children and wrap at both ends. SelectButton writes
 * the choice back under the same key and swaps to the worlds panel, and PlayerController.Awake
 * later reads that key to show the matching character.
 */
using UnityEngine;
using UnityEngine.UI;
public class CharacterManager : MonoBehaviour
{
    //Stats 
    [SerializeField] private Text textPrice;
    //--------------

    //Objects
    [SerializeField] private GameObject[] characterSelection;

    [SerializeField] private int index;

    [SerializeField] private GameObject WorldsChoosePanel;

    [SerializeField] private GameObject characterSelectionPanel;
    //-----------------

    private void Start()
    {
        // The saved value is used as it is, so it must be below the child count for any character
        // to appear.
        index = PlayerPrefs.GetInt("CharacterSelected", 0);
        // The array is rebuilt from the children, so any inspector assignment is replaced.
        characterSelection = new GameObject[transform.childCount];
        for (int i = 0; i < transform.childCount; i++)
        {

            characterSelection[i] = transform.GetChild(i).gameObject;
            characterSelection[i].SetActive(false);

            if (i == index)
            {
                characterSelection[index].SetActive(true);

            }


        }
    }

    public void ToggleLeft()
    {
        characterSelection[index].SetActive(false);


        index--;
        // With 4 children, stepping left from 0 gives -1, which wraps to 3.
        if (index < 0)
        {
            index = characterSelection.Length - 1;
        }

        characterSelection[index].SetActive(true);
    }

    public void ToggleRight()
    {
        characterSelection[index].SetActive(false);


        index++;
        // With 4 children, stepping right from 3 gives 4, which wraps to 0.
        if (index == characterSelection.Length)
        {
            index = 0;
        }

        characterSelection[index].SetActive(true);
    }





    public void SelectButton()
    {
        PlayerPrefs.SetInt("CharacterSelected", index);
        PlayerPrefs.Save();
        WorldsChoosePanel.SetActive(true);
        characterSelectionPanel.SetActive(false);
    }

}
