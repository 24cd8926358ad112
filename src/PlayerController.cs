/*
 * Holds the player's movement, facing, health, heart icons, and gem, bomb and rocket counts, which
 * persist across scenes through PlayerPrefs. Awake shows only the child that matches the saved
 * character choice. Start finds the bomb and rocket buttons, loads or seeds the saved counts, and
 * then picks the spawn point from the saved level ID and checkpoint. Update turns input into a
 * facing index that Player and JetFirePlayer read, and FixedUpdate moves the Rigidbody2D. Pickups
 * and other scripts call the public methods, each of which writes its count to PlayerPrefs and
 * refreshes UiManager.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;

public class PlayerController : MonoBehaviour
{

    #region Public Times
    //Stats-------------
    
    public int Gem { get => gem; set => gem = value; }

    public int Health { get => health; set => health = value; }

    public bool StopMove { get => stopMove; set => stopMove = value; }

    /// <summary>
    /// Facing index: 0 right, 1 left, 2 up, 3 down. It starts at 2 and is changed only by Update.
    /// </summary>
    public int Index { get => index; set => index = value; }

    public int IndexCharacter { get => indexCharacter; set => indexCharacter = value; }

    public bool ActiveBomb { get => activeBomb; set => activeBomb = value; }
    public bool ActiveRocket { get => activeRocket; set => activeRocket = value; }

    #endregion
    /// <summary>
    /// Id Player
    /// </summary>
    [SerializeField] private int ID;
    //Sprites
    [SerializeField] private GameObject[] characterSelection;

    private int indexCharacter;

    [SerializeField] private int health;

    [SerializeField] private float speed;

    [SerializeField] private Image[] heartes;

    [SerializeField] private Sprite fullHeart;

    [SerializeField] private Sprite emptyHeart;

    [SerializeField] private GameObject DeathEffect;

    private bool stopMove;

    [Range(0, 3)]
    private int index;

    [SerializeField] private int gem;
    /// <summary>
    /// Gems lost on each hit, which TakeDamage passes to ReGem.
    /// </summary>
    [SerializeField] private int gemRe;

    [SerializeField] private int bomb;
    [SerializeField] private int rocket;

    [SerializeField] private GameObject bombButton;
    [SerializeField] private GameObject rocketButton;

    [SerializeField] private bool activeBomb;
    [SerializeField] private bool activeRocket;

    //Reference
    UnityEngine.Vector2 move;

    private Rigidbody2D rb;

    private InputManager inputManager;

    private void Awake()
    {
        inputManager = GetComponent<InputManager>();

        //Character
        IndexCharacter = PlayerPrefs.GetInt("CharacterSelected", 0);
        // Every child is treated as a character, so all children except the chosen one are hidden.
        characterSelection = new GameObject[transform.childCount];
        for (int i = 0; i < transform.childCount; i++)
        {

            characterSelection[i] = transform.GetChild(i).gameObject;
        }
        foreach (GameObject go in characterSelection)
        {
            go.SetActive(false);
        }
        // Unity's object-to-bool check skips the activation if the element is destroyed or
        // missing.
        if (characterSelection[IndexCharacter])
            characterSelection[IndexCharacter].SetActive(true);
    }

    // Start is called before the first frame update
    void Start()
    {
        // GameObject.Find returns only active objects, so both buttons must be active in the scene
        // at this point.
        bombButton = GameObject.Find("ButtonBomb");
        rocketButton = GameObject.Find("ButtonRocket");

        if (UiManager.instance.GameOverActive)
            return;
        rb = GetComponent<Rigidbody2D>();
        index = 2;
       
        
        // The flags follow the buttons' initial visibility, which is set before SaveGemPlayer
        // hides any button whose saved count is 0.
        if (bombButton.activeSelf == true)
        {
            ActiveBomb = true;
        }
     
        if (rocketButton.activeSelf == true)
        {
            ActiveRocket = true;
        }



        StopMove = false;
        // SaveGemPlayer must run before the spawn choice, because it raises the saved "ID" to at
        // least this level's ID.
        SaveGemPlayer();
     
        // A saved ID above this one means a later level has been reached, so the player spawns at
        // the origin. For example, with ID 2 and saved ID 3 the spawn is the origin; with saved ID
        // 2 and a saved checkpoint, the spawn is the checkpoint.
        if(ID < PlayerPrefs.GetInt("ID"))
        {
            transform.position = UnityEngine.Vector2.zero;
           
        }
        else if (PlayerPrefs.HasKey("X") || PlayerPrefs.HasKey("Y"))
        {
            // If only one of the two keys exists, the missing coordinate reads as 0.
            transform.position = new UnityEngine.Vector2(PlayerPrefs.GetFloat("X"), PlayerPrefs.GetFloat("Y"));
            

        }
        else
        {
            transform.position = UnityEngine.Vector2.zero;
            
        }
           

        
    }




    private void FixedUpdate()
    {
        if (UiManager.instance.GameOverActive || StopMove)
            return;
        Move();
    }

    private void Update()
    {
        if (UiManager.instance.GameOverActive)
            return;
        // Vertical input is checked first, so up-left sets 2 (up); with no input, the last facing
        // is kept.
        if (inputManager.CurrentInput.y > 0)
        {
            index = 2;
        }
        else if (inputManager.CurrentInput.y < 0)
        {
            index = 3;
        }
        else if (inputManager.CurrentInput.x < 0)
        {
            index = 1;
        }
        else if (inputManager.CurrentInput.x > 0)
        {
            index = 0;
        }

    }
    private void Move()
    {
        // Time.deltaTime is the fixed step inside FixedUpdate, so speed 500 with a 0.02 s step
        // gives 10 units per second at full input.
        rb.velocity = inputManager.CurrentInput * Time.deltaTime * speed;
    }

    /// <summary>
    /// Hearts whose index is below currentHealth are full. For example, with 5 hearts and health 3,
    /// hearts 0 to 2 are full and 3 to 4 are empty; zero or negative health empties them all.
    /// </summary>
    public void UpdateHealthUI(int currentHealth)
    {
        for (int i = 0; i < heartes.Length; i++)
        {
            if (i < currentHealth)
            {
                heartes[i].sprite = fullHeart;
            }
            else
            {
                heartes[i].sprite = emptyHeart;
            }

        }
    }
    public void TakeDamage(int damageAmount)
    {
        // The object tagged "Player" is looked up on every call, and while its barrier is active
        // the hit has no effect at all, not even gem loss.
        if (GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().BarrierActive)
        {
            return;
        }
        Health -= damageAmount;
        AudioSource.PlayClipAtPoint(Resources.Load<AudioClip>("Audio/playerHit"), transform.position);
        // Each hit costs gemRe gems, floored at 0, before the hearts refresh.
        ReGem(gemRe);
        UpdateHealthUI(Health);
        if (Health <= 0)
        {

            Instantiate(DeathEffect, transform.position, UnityEngine.Quaternion.identity);
            // Destroy takes effect at the end of the frame, so the GameOver call below still runs.
            Destroy(gameObject);
            UiManager.instance.GameOver();

        }
    }

    public void Heal(int healAmount)
    {
        // Health is capped at 5 whatever the heart count, so health 4 healed by 3 becomes 5.
        if (Health + healAmount > 5)
        {
            Health = 5;
        }
        else
        {
            Health += healAmount;
        }
        UpdateHealthUI(Health);
    }

    public void AddGem(int gemAdd)
    {
        Gem += gemAdd;
        // The floor at 0 applies after adding, so a negative gemAdd cannot push the count below
        // zero.
        if (gem <=0)
        {
            gem = 0;
        }
        UiManager.instance.UpdateGemCount(Gem);
        // The count is written to PlayerPrefs without a Save call here, so it reaches disk on the
        // next Save or on a normal quit.
        PlayerPrefs.SetInt("GemPlayer", Gem);
    }

    public void ReGem(int gemRe)
    {
        Gem -= gemRe;
        if (gem <= 0)
        {
            gem = 0;
        }
        UiManager.instance.UpdateGemCount(Gem);
        PlayerPrefs.SetInt("GemPlayer", Gem);
    }

    /// <summary>
    /// Any count above 0 shows the bomb button and sets ActiveBomb.
    /// </summary>
    public void AddBomb()
    {
        bomb++;
        if(bomb <= 0)
        {
            bomb = 0;
            ActiveBomb = false;
            bombButton.SetActive(false);
        }
        else if(bomb > 0)
        {
            ActiveBomb = true;
            bombButton.SetActive(true);
        }
        UiManager.instance.UpdateBombCount(bomb);
        PlayerPrefs.SetInt("BombPlayer", bomb);
    }
    public void ReBomb()
    {
        // Using the last bomb (1 to 0) hides the button and clears ActiveBomb, and a count already
        // at 0 stays at 0.
        bomb--;
        if (bomb <= 0)
        {
            bomb = 0;
            ActiveBomb = false;
            bombButton.SetActive(false);
        }
        else if (bomb > 0)
        {
            ActiveBomb = true;
            bombButton.SetActive(true);
        }
        UiManager.instance.UpdateBombCount(bomb);
        PlayerPrefs.SetInt("BombPlayer", bomb);
    }

    /// <summary>
    /// Rocket counterpart of AddBomb, saved under "RocketPlayer".
    /// </summary>
    public void AddRocket()
    {
        rocket++;
        if (rocket <= 0)
        {
            rocket = 0;
            ActiveRocket = false;
            bombButton.SetActive(false);
        }
        else if (rocket > 0)
        {
            ActiveRocket = true;
            rocketButton.SetActive(true);
        }
        UiManager.instance.UpdateRocketCount(rocket);
        PlayerPrefs.SetInt("RocketPlayer", rocket);
    }
    public void ReRocket()
    {
        rocket--;
        if (rocket <= 0)
        {
            rocket = 0;
            ActiveRocket = false;
            rocketButton.SetActive(false);
        }
        else if (rocket > 0)
        {
            ActiveRocket = true;
            rocketButton.SetActive(true);
        }
        UiManager.instance.UpdateRocketCount(rocket);
        PlayerPrefs.SetInt("RocketPlayer", rocket);
    }

    /// <summary>
    /// Loads each saved count if its key exists; otherwise it seeds PlayerPrefs with the serialized
    /// value, so the first level sets the starting inventory and later levels inherit it.
    /// </summary>
    private void SaveGemPlayer()
    {

        if (PlayerPrefs.HasKey("GemPlayer"))
        {
            Gem = PlayerPrefs.GetInt("GemPlayer");
      
        }
        else
        {
            PlayerPrefs.SetInt("GemPlayer", Gem);
        }


        if (PlayerPrefs.HasKey("BombPlayer"))
        {
            bomb = PlayerPrefs.GetInt("BombPlayer");
           
            // A zero count hides its button, while a nonzero count leaves the button as it was
            // found.
            if (bomb == 0)
            {
               
                bombButton.SetActive(false);
            }
        }
        else
        {
            PlayerPrefs.SetInt("BombPlayer", bomb);
            
            if (bomb == 0)
            {
           
                bombButton.SetActive(false);
            }
        }


        if (PlayerPrefs.HasKey("RocketPlayer"))
        {
            rocket = PlayerPrefs.GetInt("RocketPlayer");
          
            if (rocket == 0)
            {
               
                rocketButton.SetActive(false);
            }
        }
        else
        {
            PlayerPrefs.SetInt("RocketPlayer", rocket);
            
            if (rocket == 0)
            {
               
                rocketButton.SetActive(false);
            }
        }
        

        // The saved ID only rises, so it records the furthest level entered, and Start compares
        // against it.
        if (ID > PlayerPrefs.GetInt("ID"))
        {
            PlayerPrefs.SetInt("ID", ID);
          
        }
        PlayerPrefs.Save();

    }





}
