/*
 * Saw that stays still until the player first touches this object's box trigger, then wanders
 * between random waypoints for as long as the player exists.
 */
using UnityEngine;

public class SawSingle : MonoBehaviour
{
    [SerializeField]
    private GameObject saw;

    [SerializeField]
    private GameObject[] pointMove;

    private Transform playerController;

    [SerializeField]
    private float speed;

    private int index;


    /// <summary>
    /// Set only by the trigger and never cleared, so once started the saw keeps moving.
    /// </summary>
    private bool activeSaw;
    void Start()
    {
        activeSaw = false;

        playerController = GameObject.FindGameObjectWithTag("PlayerController").transform;

        index = Random.Range(0, pointMove.Length);

        saw.transform.position = pointMove[Random.Range(0, pointMove.Length)].transform.position;
    }
    void Update()
    {
        if (playerController != null && activeSaw)
        {
            saw.transform.position = Vector2.MoveTowards(saw.transform.position, pointMove[index].transform.position, speed * Time.deltaTime);

            // Within 0.1 units a new random waypoint is chosen, which may repeat the current one.
            if (Vector2.Distance(saw.transform.position, pointMove[index].transform.position) < 0.1f)
            {
                index = Random.Range(0, pointMove.Length);
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "PlayerController")
        {
            activeSaw = true;

            // Turning the box trigger off stops this from firing again. The saw object's own
            // collider is separate and keeps working.
            GetComponent<BoxCollider2D>().enabled = false;
        }
    }
}
