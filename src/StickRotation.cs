/*
 * Spins this object around the Z axis at speed degrees per second, but only while an object tagged
 * "Player" exists.
 */
using UnityEngine;

public class StickRotation : MonoBehaviour
{
    [SerializeField]
    private float speed;

    private Player player;

    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
    }

    void Update()
    {
        // A destroyed Player compares equal to null, so the spinning stops once the player is
        // gone.
        if (player != null)
        {
            transform.Rotate(Vector3.forward * speed * Time.deltaTime);
        }
    }
}
