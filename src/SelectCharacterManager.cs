/*
 * Runs the character selection screen, where characters are picked and paid for with gems. The gem
 * balance and the chosen character are kept in PlayerPrefs under "GemPlayer" and
 * "CharacterSelected". Update rereads the gems every frame, so the label follows changes made
 * elsewhere. SelectItem moves the outline, records the slot and its price, and shows the buy
 * button only when the gems cover that price. BuyItem reads that slot and price, so SelectItem
 * must run first: it unlocks the card, deducts and saves the gems, then stores the choice and
 * switches to the world panel.
 */
using UnityEngine;
using UnityEngine.UI;


public class SelectCharacterManager : MonoBehaviour
{
    [SerializeField] private int cashGem;


    [SerializeField] private Image selectedItem;
    [SerializeField] private GameObject selectedButton;//воскл знак что бы запустить только 1 раз а пото выключать

    [SerializeField] private Text gemShopCountText;

    /// <summary>
    /// Slot last picked with SelectItem (0, 1 or 2); BuyItem, Update and the saved choice all
    /// follow it.
    /// </summary>
    [SerializeField] private int currentCharacterSelectedItem;
    [SerializeField] private int currentCharacterItemCost;

    /// <summary>
    /// Character cards by slot number; each needs a CanvasGroup and a child named "locked" that
    /// covers the card until it is bought.
    /// </summary>
    [SerializeField] private GameObject[] character;

    [SerializeField] private GameObject WorldsChoosePanel;
    [SerializeField] private GameObject characterSelectionPanel;
    [SerializeField] private int index;

   
    // Start is called before the first frame update
    void Start()
    {
        selectedButton.SetActive(false);
        //для каркатера НУЛЕВОЙ
        index = PlayerPrefs.GetInt("CharacterSelected", 0);
        // Places the outline on a start position and the next line hides it at once, so nothing is
        // highlighted until a card is tapped.
        UpdateSelectedButton(-388f, 3f);//стартовая позиция размещенения вертуалки это самый первый перс  
        selectedItem.enabled = false;//выключить выделенный контур на момент старта

        cashGem = PlayerPrefs.GetInt("GemPlayer", 0);


       
        // Slot 0 needs no unlocking; any other saved character gets its card made interactable and
        // its lock cover hidden, so an earlier purchase stays visible.
        if (PlayerPrefs.GetInt("CharacterSelected")  != 0)
        {
            character[index].GetComponent<CanvasGroup>().interactable = true;
            character[index].transform.Find("locked").gameObject.SetActive(false);
        }
    }

 

    // Update is called once per frame
    void Update()
    {
        cashGem = PlayerPrefs.GetInt("GemPlayer", 0);

        gemShopCountText.text = "G: " + cashGem;



        // Hides the buy button while the highlighted slot is already the saved character, so
        // tapping the current character shows it at most until the next Update.
        if (currentCharacterSelectedItem == PlayerPrefs.GetInt("CharacterSelected"))
        {
            selectedButton.SetActive(false);
        }

    }

    //вывод выделения
    private void UpdateSelectedButton(float posX, float posY)
    {
        selectedItem.enabled = true;
        selectedItem.rectTransform.anchoredPosition = new Vector2(posX, posY);
    }

    //кнопка и ее обработчик(0,1,2) выбр пер
    public void SelectItem(int item)
    {
        MenuManager.instance.MunuSound();

        // Each case sets the outline position, slot and price (0, 100 or 120 gems); the buy button
        // appears only when the balance covers the price, e.g. 110 gems shows it for slot 1 but
        // hides it for slot 2.
        switch (item)
        {
            case 0:                                               //(x,y) дистанция по X и Y
                UpdateSelectedButton(-238, 3);
                currentCharacterSelectedItem = 0;
                currentCharacterItemCost = 0;     //0 монет
                index = currentCharacterSelectedItem;
                if (cashGem >= currentCharacterItemCost)
                {
                    selectedButton.SetActive(true);
                }
                else
                {
                    selectedButton.SetActive(false);
                }
                      
                break;
            case 1:                                                 //(x,y)
                UpdateSelectedButton(-2, 3);
                currentCharacterSelectedItem = 1;
                currentCharacterItemCost = 100;     //100 монет
                index = currentCharacterSelectedItem;
                if (cashGem >= currentCharacterItemCost)
                {
                    selectedButton.SetActive(true);
                }
                else
                {
                    selectedButton.SetActive(false);
                }
                break;
            case 2:                                             //(x,y)
                UpdateSelectedButton(260f, 3f);
                currentCharacterSelectedItem = 2;
                currentCharacterItemCost = 120;
                index = currentCharacterSelectedItem;
                if (cashGem >= currentCharacterItemCost)
                {
                    selectedButton.SetActive(true);
                }
                else
                {
                    selectedButton.SetActive(false);
                }
                break;



        }
    }

    public void BuyItem()
    {
       MenuManager.instance.MunuSound();
        //проверка на достат. кол-во монет
        if (cashGem >= currentCharacterItemCost)
        {
            if (currentCharacterSelectedItem == 0)  //инициация первого перса
            {
            }

            if (currentCharacterSelectedItem == 1)  //инициация второго перса
            {
                character[currentCharacterSelectedItem].transform.Find("locked").gameObject.SetActive(false);
                //выключить контент-закрытия

            }

            if (currentCharacterSelectedItem == 2)  //инициация третьего перса
            {
                character[currentCharacterSelectedItem].transform.Find("locked").gameObject.SetActive(false);
                //выключить контент-закрытия

            }


     cashGem -= currentCharacterItemCost;
            PlayerPrefs.SetInt("GemPlayer", cashGem);


            OpenWorldsChoosePanel();  //скрыть окна магазина убрать контур выбора

        }
    }
private void OpenWorldsChoosePanel() {
        // Save writes the gem balance set in BuyItem to disk together with the choice.
        PlayerPrefs.SetInt("CharacterSelected", index);
        PlayerPrefs.Save();

        WorldsChoosePanel.SetActive(true);
        characterSelectionPanel.SetActive(false);

    }



}
