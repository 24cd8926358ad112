/*
 * Gun that sits under the player. Each frame it turns to match the player's facing index. Fire
 * requests spawn one projectile from each shot point, limited by a cooldown.
 */
using UnityEngine;

public class Weapon : MonoBehaviour
{

    [SerializeField] private GameObject projectile;
    [SerializeField] private Transform[] pointShot;
    [SerializeField] private float timeBetweenShots;

    [SerializeField] private string soundShot;

    private float shotTime;

    private SpriteRenderer sprite;
    private PlayerController player;


    // Start is called before the first frame update
    void Start()
    {
        // Found on a parent, so the gun must sit under the PlayerController; without one, Update
        // skips rotation.
        player = GetComponentInParent<PlayerController>();
        //получаем доступ к компоненту
        sprite = GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        if (player != null)
        {
            GunRotation();
        }
    }


    void GunRotation()
    {
        // Facing indexes 0 to 3 map to -90, 90, 0 and -180 degrees. Only index 3 raises the
        // sorting order to 100, so the gun draws in front; the others draw it behind at -1. Any
        // other index leaves the gun as it was.
        if (player.Index == 0)
        {   //направление вверх
            sprite.sortingOrder = -1;
            // поворот дало
            transform.rotation = Quaternion.Euler(0f, 0f, -90f);
        }
        else if (player.Index == 1)
        {//направление вниз
            sprite.sortingOrder = -1;
            transform.rotation = Quaternion.Euler(0f, 0f, 90f);
        }
        else if (player.Index == 2)
        {//направление вправо
            sprite.sortingOrder = -1;
            transform.rotation = Quaternion.Euler(0f, 0f, 0);
        }
        //левый поворот
        else if (player.Index == 3)
        {
            sprite.sortingOrder = 100;
            transform.rotation = Quaternion.Euler(0f, 0f, -180f);
        }
    }


    public void ShotButton()
    {

        // Cooldown: with timeBetweenShots 0.25, a shot at 10.0 s blocks further shots until after
        // 10.25 s. Every shot point fires in the same call, and the sound plays once per point.
        if (Time.time > shotTime)
        {
            for (int i = 0; i < pointShot.Length; i++)
            {
                Instantiate(projectile, pointShot[i].position, pointShot[i].rotation);
                AudioManager.instance.PlayerShot(soundShot);
                shotTime = Time.time + timeBetweenShots;
            }
        }
    }



    public void ShotRocketButton()
    {

        if (Time.time > shotTime)
        {
            for (int i = 0; i < pointShot.Length; i++)
            {
                Instantiate(projectile, pointShot[i].position, pointShot[i].rotation);
                AudioManager.instance.PlayerShot(soundShot);
                shotTime = Time.time + timeBetweenShots;
            }
        }
    }



}
