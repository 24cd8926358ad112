/*
 * Key flag: the first player contact plays the pickup sound and sets ActiveKey. Later contacts do
 * nothing while the flag stays true, and other code can read or reset it.
 */
using UnityEngine;

public class Key : MonoBehaviour
{

    private bool activeKey;

    public bool ActiveKey { get => activeKey; set => activeKey = value; }
    // Start is called before the first frame update
    void Start()
    {
        ActiveKey = false;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.tag == "PlayerController" && !ActiveKey)
        {
            AudioManager.instance.PickupSound();
            ActiveKey = true;
        }
    }
}
