/*
 * Moves the object back and forth between its own starting position and pointB. Mathf.PingPong
 * turns elapsed time into a 0 to 1 fraction that feeds Lerp.
 */
using UnityEngine;

public class BoxMove : MonoBehaviour
{
    [SerializeField]
    private Transform pointA;
    [SerializeField]
    private Transform pointB;
    private Vector3 pos1,pos2;
    public float speed = 1f;
   

    void Start()
    {
        
        pos1 = pointA.position;
        pos2 = pointB.position;
        // The start point becomes the object's own position, replacing pointA's.
        pos1 = gameObject.transform.position;
    }

    
    void Update()
    {

        transform.position = Vector3.Lerp(pos1, pos2, Mathf.PingPong(Time.time * speed, 1.0f));
    }
    private void OnDisable()
    {
        // Disabling this object destroys its parent, and with it this object.
        Destroy(transform.parent.gameObject);
    }
}
