/*
 * Moves a saw between randomly picked waypoints while the parent IronBar reports the saw as
 * active, and removes itself once the bar asks for it.
 */
using UnityEngine;

public class SawIronBar : MonoBehaviour
{
    [SerializeField]
    private GameObject saw;

    [SerializeField]
    private GameObject[] pointMove;

    private Transform playerController;

    [SerializeField]
    private float speed;

    private int index;

    private IronBar ironBar;
    void Start()
    {
        playerController = GameObject.FindGameObjectWithTag("PlayerController").transform;

        ironBar = transform.parent.GetComponent<IronBar>();

        // The first target and the starting waypoint are drawn separately, so the saw may begin on
        // one point and head for another, or for the same one.
        index = Random.Range(0, pointMove.Length);

        saw.transform.position = pointMove[Random.Range(0, pointMove.Length)].transform.position;
    }
    void Update()
    {
        if (ironBar.ActiveSaw && playerController != null)
        {
            saw.transform.position = Vector2.MoveTowards(saw.transform.position, pointMove[index].transform.position, speed * Time.deltaTime);

            // A new random target is drawn within 0.1 units of the current one. It can be the same
            // point, in which case the saw simply waits there for a frame.
            if (Vector2.Distance(saw.transform.position, pointMove[index].transform.position) < 0.1f)
            {
                index = Random.Range(0, pointMove.Length);
            }
        }

        if (ironBar.DestroySaw)
        {
            // This runs every frame while DestroySaw stays true, and each call schedules removal 8
            // seconds out.
            Destroy(gameObject, 8);
        }
    }


}
