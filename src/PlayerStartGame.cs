/*
 * Intro shown on first play: it plays a start sound, waits 5 seconds, then moves the ship toward
 * pointB with the camera following, and shows the loading images on arrival. PlayerPrefs
 * "startGame" records that the intro has been seen: DestroyGameObject sets it to 1 after 5 seconds
 * and removes this object 19 seconds later. If the intro was already seen, or "LevelId" is not 0,
 * the object is destroyed at start. OnDestroy then removes the camera, hides the loading UI,
 * destroys the parent after 5.5 seconds and enables the main canvas.
 */
using UnityEngine;
using UnityEngine.UI;


public class PlayerStartGame : MonoBehaviour
{

    [SerializeField] private Transform pointB;

    [SerializeField] private Camera cam;

    [SerializeField] private Canvas canvas;

    [SerializeField] private Canvas canvasPlayer;

    [SerializeField] private float timer;

    AudioSource source;



    Animator anim;
    // Start is called before the first frame update
    void Start()
    {
        if(PlayerPrefs.GetInt("startGame") == 1)
        {
            // Destroy is deferred to the end of the frame, so the rest of Start still runs this
            // frame.
            Destroy(gameObject);
            Destroy(transform.parent.gameObject);

        }
        else
        {
            PlayerPrefs.SetInt("startGame", 0);
        }

        if(PlayerPrefs.GetInt("LevelId") != 0)
        {
            Destroy(gameObject);
        }



        anim = GetComponent<Animator>();

        timer = 5f;


        if (PlayerPrefs.GetInt("startGame") == 0)
        {
            canvasPlayer.GetComponent<Canvas>().enabled = true;
 
                source = GetComponent<AudioSource>();
                source.clip = Resources.Load<AudioClip>("Audio/startPlayer");
                source.Play();
           
        }

        // Calls DestroyGameObject by name after 5 seconds, the same delay as timer.
        Invoke("DestroyGameObject", 5f);
    }

    // Update is called once per frame
    void Update()
    {
     
        timer -= Time.deltaTime;
        if (timer <= 0)
        {

            anim.Play("moveGun");
            

            // Moves at 1.2 units per second. MoveTowards lands exactly on the target, so the
            // arrival check becomes true once the ship gets there.
            transform.position = UnityEngine.Vector2.MoveTowards(transform.position, pointB.position, 1.2f * Time.deltaTime);
            if (transform.position == pointB.position)
            {

                canvasPlayer.GetComponent<Canvas>().enabled = true;
                canvasPlayer.transform.Find("LoadingImage").gameObject.SetActive(true);
                    canvasPlayer.transform.Find("Image").gameObject.SetActive(true);
              
               

            }



        }

        

    }


    private void FixedUpdate()
    {
        // The camera follows the ship's x and y each physics step at a fixed depth.
        cam.transform.position = new UnityEngine.Vector3(transform.position.x, transform.position.y, -0.609375f);
    }


    private void DestroyGameObject()
    {
        canvasPlayer.GetComponent<Canvas>().enabled = false;
        canvasPlayer.transform.Find("LoadingImage").gameObject.SetActive(false);
        // The object stays for 19 more seconds, after which OnDestroy handles the cleanup.
        Destroy(gameObject, 19f);
        PlayerPrefs.SetInt("startGame", 1);
    }

    private void OnDestroy()
    {
       
        Destroy(cam.gameObject);
        canvasPlayer.GetComponent<Canvas>().enabled = false;
        canvasPlayer.transform.Find("LoadingImage").gameObject.SetActive(false);
        canvasPlayer.transform.Find("Image").gameObject.SetActive(false);
        Destroy(transform.parent.gameObject,5.5f);
       
        canvas.GetComponent<Canvas>().enabled = true;
    }
}
