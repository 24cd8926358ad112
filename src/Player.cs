/*
 * Runs the player's weapon and barrier timers. Each frame it plays the animation for the facing
 * index and counts down whichever timers are running; when one expires, it ends that effect and
 * resets the timer. ChangeWeapon swaps the "Weapon"-tagged object for a picked-up weapon for 50
 * seconds, after which the default weapon returns. BattierPlayer shows the barrier, and while it
 * is up, PlayerController.TakeDamage ignores hits.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Player : MonoBehaviour
{
    [SerializeField] private GameObject barrierPlayer;

    [SerializeField] private bool barrierActive;

    [SerializeField] private float barrierTimer = 30f;
    [SerializeField] private float timerWeapon;

    [SerializeField] private GameObject weaponDefault;
    
    private InputManager inputManager;
    private PlayerController playerController;

    bool activeWeaponDefault;
    Animator anim;
    public bool ActiveWeaponDefault { get => activeWeaponDefault; set => activeWeaponDefault = value; }
    public bool BarrierActive { get => barrierActive; set => barrierActive = value; }

    private void Awake()
    {
        inputManager = GetComponent<InputManager>();
    }
    // Start is called before the first frame update
    void Start()
    {
        // When the game is already over, the references and timers below stay unset.
        if (UiManager.instance.GameOverActive)
            return;
        playerController = GetComponentInParent<PlayerController>();
        anim = GetComponent<Animator>();
        timerWeapon = 50f;
        ActiveWeaponDefault = false;
        BarrierActive = false;
    }

    // Update is called once per frame
    void Update()
    {

        // Facing indices 0, 1 and 2 (right, left, up) share the gun animation, and 3 (down) has
        // its own.
        if (playerController.Index == 2 || playerController.Index == 1 || playerController.Index == 0)
        {
            anim.Play("moveGun");

        }

        if (playerController.Index == 3)
        {
            anim.Play("PlayerMoveDown");
        }

        if (BarrierActive)
        {
            barrierTimer -= Time.deltaTime;
        }

        // The first barrier lasts the serialized barrierTimer; every later barrier lasts 30
        // seconds because of this reset.
        if (barrierTimer <= 0)
        {
            BarrierActive = false;
            barrierPlayer.SetActive(false);
            barrierTimer = 30f;
        }

        if (ActiveWeaponDefault)
        {
            timerWeapon -= Time.deltaTime;
        }

        // The flag keeps this block idle when no pickup weapon is active. After 50 seconds it
        // destroys the first "Weapon"-tagged object and spawns the default weapon as a child.
        if (timerWeapon <= 0 && activeWeaponDefault)
        {
            Destroy(GameObject.FindGameObjectWithTag("Weapon"));
            Instantiate(weaponDefault, transform.position, transform.rotation, transform);
            timerWeapon = 50f;
            ActiveWeaponDefault = false;
        }
    }

    public void ChangeWeapon(Weapon weapon)
    {
        // While a pickup weapon is active, further weapon pickups are ignored until its timer runs
        // out.
        if (!activeWeaponDefault)
        {
            Destroy(GameObject.FindGameObjectWithTag("Weapon"));
            Instantiate(weapon, transform.position, transform.rotation, transform);
            ActiveWeaponDefault = true;
        }
    }
    public void BattierPlayer()
    {
        // A second barrier pickup during an active barrier does not restart the countdown.
        if (!BarrierActive)
        {
            barrierPlayer.SetActive(true);
            BarrierActive = true;
        }
    }
}
