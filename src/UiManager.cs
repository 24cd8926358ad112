/*
 * Runs the level's heads-up display and in-level shop through a single shared instance. It counts
 * the level time down, shows gem, bomb and rocket counts, opens the pause, shop and game-over
 * panels, and sells items against PlayerController.Gem. Opening pause or shop sets a flag and
 * freezes Time.timeScale 0.3 s later through an Invoke of TimeScale; closing or buying sets it
 * back to 1. The shop works in two steps: SelectItem stores the slot and price, and BuyItem
 * applies them.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UiManager : MonoBehaviour
{

    /// <summary>
    /// Last state of the sound toggle; ToggleMute saves it under "toggle" as 1 for on and 0 for
    /// off, so Start restores it next time.
    /// </summary>
    private bool toggleActive;

    [SerializeField] private Toggle toggle;

    /// <summary>
    /// Level and world of this scene; Start raises the saved progress to them but never lowers it.
    /// </summary>
    [SerializeField] private int levelId;
    [SerializeField] private int worldId;


    /// <summary>
    /// Set by the first UiManager to wake; any later one destroys its own game object.
    /// </summary>
    public static UiManager instance;

    [SerializeField] private GameObject gameOverPanel;

    [SerializeField] private GameObject pausePanel;


    [SerializeField] private Text gemText;
    [SerializeField] private Text timeText;
    /// <summary>
    /// Seconds left in the level; starts at 200 in Start, falls with scaled time in Update and
    /// grows by 50 in AddTime.
    /// </summary>
    private float timerUi;



    [SerializeField] private Text bombText;

    [SerializeField] private Text rocketText;

    private Player player;
    private PlayerController playerController;

    [SerializeField] private bool pauseActive;

    private bool shopActive;

    private bool gameOverActive;

    public bool GameOverActive { get { return gameOverActive; } set { this.gameOverActive = value; } }
    public bool PauseActive { get { return pauseActive; } set { this.pauseActive = value; } }

    /// <summary>
    /// Makes the low-time warning play once; AddTime clears it so the warning can sound again on a
    /// later pass through the window.
    /// </summary>
    private bool alertTime;


    [Header("SHOP")]

    [SerializeField] private Text gemShopCountText;

    [SerializeField] private Image selectionShop; //загружаем картинку выбора
    //контейнер для всех объектов в магазине
    [SerializeField] private GameObject shopPanel;

    [SerializeField] private int currentSelectedItem;
    [SerializeField] private int currentItemCost;


    /// <summary>
    /// Weapons handed to the player by shop slots 0 to 3, in this order.
    /// </summary>
    [SerializeField] private Weapon weapon2;
    [SerializeField] private Weapon weapon3;
    [SerializeField] private Weapon weapon4;
    [SerializeField] private Weapon weapon5;

    private Image playerImage;
    [SerializeField] private Sprite[] playerSprits;
   


    public float TimerUi {
        get
        {
            return timerUi;
        }

        set 
        {
            timerUi = value;
        }
    }

    
        private void Awake()
    {
        // Time.timeScale is global and survives scene loads, so a level restarted or entered from
        // a frozen pause or shop would otherwise start stopped.
        Time.timeScale = 1;
       

        if (instance == null)
        {
            //помещаются в статическую переменную
            instance = this;
        }
        else
        {
            
            //убить этот объект
            Destroy(gameObject);
        }
        playerImage = GameObject.FindGameObjectWithTag("PlayerImage").GetComponent<Image>();
    }

    //аказываем при старте
    void Start()
    {
        // Progress only moves forward: with saved level 2 and levelId 3 it stores 3, while saved
        // level 5 and levelId 3 leaves 5.
        if (levelId >= PlayerPrefs.GetInt("LevelId"))
        {
            PlayerPrefs.SetInt("LevelId", levelId);
        }
        if (worldId >= PlayerPrefs.GetInt("WorldId"))
        {
            PlayerPrefs.SetInt("WorldId", worldId);
        }


        rocketText = GameObject.Find("RocketText").GetComponent<Text>();
        alertTime = false;

        gameOverActive = false;



        TimerUi = 200f;
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
        playerController = GameObject.FindGameObjectWithTag("PlayerController").GetComponent<PlayerController>();

        // Character indexes outside 0 to 2 keep the image's current sprite.
        switch (playerController.IndexCharacter)
        {
            case 0:
                playerImage.sprite = playerSprits[0];

                break;
            case 1:

                playerImage.sprite = playerSprits[1];

                break;
            case 2:
                playerImage.sprite = playerSprits[2];

                break;
        }
        PauseActive = false;
        shopActive = false;

        // Each counter shows 0 when its key has never been saved.
        if (PlayerPrefs.HasKey("GemPlayer"))
        {
            gemText.text = PlayerPrefs.GetInt("GemPlayer").ToString();
        }
        else
        {
            //если ключ не создан
            gemText.text = "" + 0;
        }



        if (PlayerPrefs.HasKey("BombPlayer"))
        {
            bombText.text = PlayerPrefs.GetInt("BombPlayer").ToString();
        }
        else
        {
            //если ключ не создан
            bombText.text = "" + 0;
        }

        if (PlayerPrefs.HasKey("RocketPlayer"))
        {
            rocketText.text = PlayerPrefs.GetInt("RocketPlayer").ToString();
        }
        else
        {
            //если ключ не создан
            rocketText.text = "" + 0;
        }



        // Parks the outline at the same rest position BuyItem returns it to, then hides it and
        // clears the choice until a slot is chosen.
        UpdateShopSelection(15, -112);
        selectionShop.enabled = false;
        currentSelectedItem = -1;
        currentItemCost = 0;


        toggle = GameObject.FindGameObjectWithTag("ToggleSound").GetComponent<Toggle>();
        // A missing "toggle" key counts as 1, so sound starts on; 0 pauses all audio and unticks
        // the toggle.
        AudioListener.pause =( PlayerPrefs.GetInt("toggle", 1) > 0 ? false : true);
        toggle.isOn = (PlayerPrefs.GetInt("toggle", 1) > 0 ? true : false);
    }

    // Update is called once per frame
    void Update()
    {
        // Uses scaled delta time, so the countdown stops while pause or shop has frozen time; "f0"
        // shows whole seconds, e.g. 19.6 as 20.
        TimerUi -= Time.deltaTime;
        timeText.text = "Time: " + TimerUi.ToString("f0");

        //если время меньше и равно 0
        if (TimerUi <= 0)
        {
            GameOver();
            TimerUi = 0;

        }
        //если время 19.01 секунды, звук оповещения                        &&проверка на то прозвучал ли звук (inTime)
        if (TimerUi < 21f && TimerUi > 19f && !alertTime)
        {
            timeText.color = Color.red;
            AudioSource.PlayClipAtPoint(Resources.Load<AudioClip>("Audio/pingTime"),playerController.transform.position,1);
            alertTime = true;
        }
    }

    //вызывается при подбирании алмаза
    public void UpdateGemCount(int count) 
    {
        // The count labels change only after Start has found the player; they display values and
        // save nothing.
        if (player != null)
        {
            gemText.text = "" + count;
        }
    }

    public void UpdateBombCount(int count)
    {
        if (player != null)
        {
            bombText.text = "" + count;
        }
        
    }


    public void UpdateRocketCount(int count)
    {
        if (player != null)
        {
            rocketText.text = "" + count;
        }

    }

    //вызывается при смерти
    public void GameOver()
    {       //если панель экрана завершения гейма не активна ...инаце пользователь может открыть несколько сразу отвлетив внимание при смерти
        // The flag stops a later death or the timer from showing another interstitial or panel;
        // the panel follows 2 seconds later through Invoke.
        if (!gameOverActive)
        {
            AdsManager.instance.ShowInterstilial();
            Invoke("WaitGameOver",2.0f);
            gameOverActive = true;
        }
    }
    //чере время меняется на финиш экран
    private void WaitGameOver()
    {
        gameOverPanel.SetActive(true);
        AudioManager.instance.GameOver();
        
    }


    //при клике кнопки рестарт
    public void RestartGame()
    {   //активная сцена будет перзагружена
        // Reloads the current scene by name; Awake then puts time back to 1.
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
    //при клике кнопки меню
    public void Menu()
    {
        AudioManager.instance.MunuSound();
        AdsManager.instance.HideBanner();
        // Loads build index 0 after hiding the banner that pause or shop may have shown.
        SceneManager.LoadScene(0);
    }


    public void OpenShop(int gemCount)
    {
       gemShopCountText.text = "G: " + gemCount ;
    }



    public void UpdateShopSelection(int xPos, int yPos)
    {
        selectionShop.enabled = true;
        selectionShop.rectTransform.anchoredPosition = new Vector2(xPos,yPos);  //позиция куда должен лететь контур выбора
    }


    /// <summary>
    /// Invoked 0.3 s after pause or shop opens; Invoke counts scaled time, which is still 1 at that
    /// moment, so the freeze does happen.
    /// </summary>
    public void TimeScale()
    {
        Time.timeScale = 0;  //нулевое время
    }
    public void PauseButton()
    {
        AudioManager.instance.MunuSound();
        // Opening also closes the shop and shows a banner; closing cancels a freeze still pending
        // and restores time at once instead of waiting.
        if (!PauseActive)
        {
            pausePanel.SetActive(true);
            shopPanel.SetActive(false);
            shopActive = false;
            AdsManager.instance.ShowBanner();

            PauseActive = true;
            Invoke("TimeScale", 0.3f);
            
        }
        else if (PauseActive)
        {
            pausePanel.SetActive(false);
            AdsManager.instance.HideBanner();

            PauseActive = false;
            CancelInvoke("TimeScale");
            Time.timeScale =  1;
        }

    }



    public void ShopButton()
    {

        AudioManager.instance.MunuSound();

        // Time is set to 1 first, so a shop opened over a frozen pause still gets its delayed
        // freeze; the gem label shows PlayerController.Gem at opening.
        if (!shopActive)
        {
            //запускаем время
            Time.timeScale = 1;
            pausePanel.SetActive(false);
            PauseActive = false;
            //панелька в проджекте
            shopPanel.SetActive(true);
            OpenShop(playerController.Gem); 
           
            AdsManager.instance.ShowBanner();
            
            shopActive = true;

            //Присоединяем таймер
            Invoke("TimeScale", 0.3f);
        }
        else if (shopActive)
        {
            shopPanel.SetActive(false);
            AdsManager.instance.HideBanner();

            shopActive = false;
            CancelInvoke("TimeScale");
            Time.timeScale = 1;
        }
    }



    public void SelectItem(int item)
    {


        AudioManager.instance.MunuSound();


        // The right column (x 117) holds weapon slots 0 to 3 at 40, 60, 100 and 50 gems. The left
        // column (x -62) holds health 20, bomb 5, time 6 and rocket 10. Rows sit at y 77, 33, -12
        // and -59; an unknown number keeps the previous choice.
        switch (item)
        {
            case 0:                                             //(x,y)
                UpdateShopSelection(117, 77);
                currentSelectedItem = 0;
                currentItemCost = 40;     //40 монет
                break;
            case 1:                                                 //(x,y)
                UpdateShopSelection(117, 33);
                currentSelectedItem = 1;
                currentItemCost = 60;     //60 монет
                break;
            case 2:                                             //(x,y)
                UpdateShopSelection(117, -12  );
                currentSelectedItem = 2;
                currentItemCost = 100;
                break;
            case 3:                                              //(x,y)
                UpdateShopSelection(117, -59 );
                currentSelectedItem = 3;
                currentItemCost = 50;    
                break;
            case 4:                                             //(x,y)
                UpdateShopSelection( -62, 77);
                currentSelectedItem = 4;
                currentItemCost = 20;
                break;
            case 5:
                UpdateShopSelection(-62, 33);
                currentSelectedItem = 5;
                currentItemCost = 5;
                break;
            case 6:
                UpdateShopSelection(-62, -12);
                currentSelectedItem = 6;
                currentItemCost = 6;
                break;
            case 7:
                UpdateShopSelection(-62, -59);
                currentSelectedItem = 7;
                currentItemCost = 10;
                break;




        }
    }



    public void BuyItem()
    {
        AudioManager.instance.MunuSound();



        if (playerController.Gem >= currentItemCost) //если достаточно монет на покупку
        {
            if (currentSelectedItem == 0)                      //если текущий выбор итема = 0 то даем оружие, активируем его на юнити через скрипт 
            {    //если у игрока дефолтное оружжие неактивно то запрет
                // Weapon slots return before anything is charged while player.ActiveWeaponDefault
                // is true; the shop then stays open and time stays as it is.
                if (player.ActiveWeaponDefault)
                {
                    return;
                }


                GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().ChangeWeapon(weapon2);

            }

            if (currentSelectedItem == 1)
            {   //если у игрока дефолтное оружжие неактивно то запрет
                if (player.ActiveWeaponDefault)
                {
                    return;
                }

                GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().ChangeWeapon(weapon3);

            }

            if (currentSelectedItem == 2)
            {  //если у игрока дефолтное оружжие неактивно то запрет
                if (player.ActiveWeaponDefault)
                {
                    return;
                }

                GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().ChangeWeapon(weapon4);

            }

            if (currentSelectedItem == 3)
            {  //если у игрока дефолтное оружжие неактивно то запрет
                if (player.ActiveWeaponDefault)
                {
                    return;
                }

                GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().ChangeWeapon(weapon5);

            }


            if (currentSelectedItem == 4)
            {                                                  //если кол-во жизней игрока не больше 5 см скрипт плеер контрол
                // Health is capped: at 5 or more, nothing is bought or charged.
                if (playerController.Health >= 5)
                {
                    return;
                }
                playerController.Heal(1);

            }

            if (currentSelectedItem == 5 && playerController != null)
            {

                playerController.AddBomb();

            }

            if (currentSelectedItem == 6 && player != null)
            {

                AddTime();

            }

            if (currentSelectedItem == 7 && playerController != null)
            {

                playerController.AddRocket();

            }
            // Reached for every affordable slot, e.g. 45 gems buying slot 0 at 40 leaves 5, which
            // is shown and saved under "GemPlayer".
            playerController.Gem -= currentItemCost;
            UpdateGemCount(playerController.Gem);

            PlayerPrefs.SetInt("GemPlayer", playerController.Gem);
            Time.timeScale = 1; //what fucking ever continue time

            shopPanel.SetActive(false);                 //выключить магазин после закупки
            shopActive = false;
            UpdateShopSelection(15, -112);              //вернут стрелка в изнач полож
            selectionShop.enabled = false;              //встроеним выкл во время закупки контур             


            }
        else
        {
            // When the gems fall short, the shop simply closes with nothing bought.
            shopPanel.SetActive(false);                  //выключить магазин если мало алмазов
            shopActive = false;
            Time.timeScale = 1; //what fucking ever continue time
            UpdateShopSelection(15, -112);              //вернут стрелка в изнач полож
            selectionShop.enabled = false;              //встроеним выкл во время закупки контур     
        }
        // The shop is closed: a freeze still pending is cancelled, and the choice is cleared with
        // the outline, so a Buy before the next SelectItem buys and charges nothing.
        CancelInvoke("TimeScale");
        currentSelectedItem = -1;
        currentItemCost = 0;
        AdsManager.instance.HideBanner();

    }

    public void ToggleMute()
    {
        if (toggle.isOn)
        {
            AudioListener.pause = false;
            toggleActive = true;
        }
        else
        {
            AudioListener.pause = true;
            toggleActive = false;
        }
        PlayerPrefs.SetInt("toggle", toggleActive ? 1 : 0);
    }

    public void AddTime()
    { 
        // Called by time pickups and shop slot 6; clearing the alert and the colour lets the
        // warning fire again if the timer later drops back through 19 to 21.
        TimerUi += 50;
        alertTime = false;
        timeText.color = Color.white;//возвращаем цвет тайм текста в обычный
    }






}
