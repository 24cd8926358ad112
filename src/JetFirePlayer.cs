/*
 * Orients the jet flame from the parent PlayerController's facing index on every frame. All four
 * indices rotate the flame -180 degrees about Z. Only the draw order differs: 1000 for indices 0
 * to 2 (right, left, up) and 1 for index 3 (down).
 */
using UnityEngine;

public class JetFirePlayer : MonoBehaviour
{
    private SpriteRenderer sprite;
    private PlayerController player;
    // Start is called before the first frame update
    void Start()
    {
        player = GetComponentInParent<PlayerController>();
        sprite = GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        // Without a parent PlayerController, the flame keeps its current rotation and order.
        if(player != null)
        GunRotation();
    }


    private void GunRotation()
    {
       if(player.Index == 0)
        {
            sprite.sortingOrder = 1000;
            transform.rotation = Quaternion.Euler(0f, 0f, -180f);
        }
       else if(player.Index == 1)
        {
            sprite.sortingOrder = 1000;
            transform.rotation = Quaternion.Euler(0f, 0f, -180f);

        }
       else if (player.Index == 2)
        {
            sprite.sortingOrder = 1000;
            transform.rotation = Quaternion.Euler(0f, 0f, -180f);


        }
        else if (player.Index == 3)
        {
            // Order 1 draws the flame beneath sprites with a higher order, while 1000 keeps it
            // above most of them.
            sprite.sortingOrder = 1;          
            transform.rotation = Quaternion.Euler(0f, 0f, -180f);
        }






    }



}
