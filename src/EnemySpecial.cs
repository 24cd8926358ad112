/*
 * Enemy that acts only while SpecialActive on the object named "Hit" reports ActiveSpecial, a flag
 * checked every frame. While active, Update wanders between random pointMove targets and
 * FixedUpdate fires a volley from pointShot every timeBetweenShot seconds. Bullet contact calls
 * the base TakeDamage with this enemy's own damage value. On destroy it removes each blockSpecial
 * object, drops boxGem only if it died by health during special mode, and destroys its parent.
 */
using UnityEngine;

public class EnemySpecial : Enemy
{
    private SpecialActive specialActive;
    [SerializeField]
    private GameObject[] pointMove;
    [SerializeField]
    private GameObject[] pointShot;
    private int randomPoint;
    [SerializeField]
    private GameObject bulletPrefabs;
    [SerializeField]
    private float timeBetweenShot;
    private float timeShot;
    [SerializeField]
    private float speedBullet;
    [SerializeField]
    private GameObject[] blockSpecial;
    [SerializeField]
    private GameObject boxGem;
    protected override void Start()
    {
        base.Start();
        specialActive = GameObject.Find("Hit").GetComponent<SpecialActive>();
        // If special mode is off at start, randomPoint stays 0, and movement later resumes toward
        // pointMove[0] once the flag turns on.
        if(!specialActive.ActiveSpecial)
        {
            return;
        }

        randomPoint = Random.Range(0, pointMove.Length);
        
    }

   
    void Update()
    {

        if (!specialActive.ActiveSpecial || playerController==null)
        {
            return;
        }
        
         transform.position = Vector2.MoveTowards(transform.position, pointMove[randomPoint].transform.position, moveSpeed * Time.deltaTime);

        // A new target is picked within 0.1 units of the current one, and it may be the same index
        // again.
        if(Vector2.Distance(transform.position,pointMove[randomPoint].transform.position) <= 0.1f)
        {
            randomPoint = Random.Range(0, pointMove.Length);
        }

        

    }
    private void FixedUpdate()
    {

        if (!specialActive.ActiveSpecial || playerController == null)
        {
            return;
        }
        // timeShot starts at 0, so the first volley fires on the first active physics step.
        if (Time.time > timeShot)
        {
            ShotBullet();
            timeShot = Time.time + timeBetweenShot;
        }
       
    }

    private void ShotBullet()
    {
        
        // Direction depends on the index: 0 fires up, 1 down, 2 right, 3 left; shot points from
        // index 4 on get no velocity here.
        for (int i =0; i < pointShot.Length; i++)
        {            
            GameObject bullet = Instantiate(bulletPrefabs, pointShot[i].transform.position, transform.rotation);
            if (i == 0)
            {
                bullet.GetComponent<Rigidbody2D>().velocity = Vector2.up * speedBullet;
            }
            if (i == 1)
            {
                bullet.GetComponent<Rigidbody2D>().velocity = Vector2.down * speedBullet;
            }
            if (i == 2)
            {
                bullet.GetComponent<Rigidbody2D>().velocity = Vector2.right * speedBullet;
            }
            if (i == 3)
            {
                bullet.GetComponent<Rigidbody2D>().velocity = Vector2.left * speedBullet;
            }
            // Every bullet is removed after 2 seconds whether or not it hits anything.
            Destroy(bullet.gameObject, 2f);
           
        }

    }

    private  void OnTriggerEnter2D(Collider2D other)
    {

        if (other.tag == "PlayerController")
        {
            other.GetComponent<PlayerController>().TakeDamage(damage);
        }
        if(other.tag == "Bullet")
        {
            // The amount taken is this enemy's own damage field, the same amount it deals the
            // player.
            GetComponent<Enemy>().TakeDamage(damage);
        }         
        
    }

    private void OnDestroy()
    {
        foreach (var item in blockSpecial)
        {
            Destroy(item);
        }
        // The health check keeps other destroys, such as removal along with its parent, from
        // dropping boxGem.
        if (playerController != null && specialActive.ActiveSpecial && health <= 0)
        {
            Instantiate(boxGem, this.transform.position, Quaternion.identity);
            

        }
        // Destroying the parent also removes this object's siblings.
        Destroy(transform.parent.gameObject);
    }

}
