/*
 * Keeps the camera centred on the object tagged "Player", clamped so the view never shows past the
 * edges of the "Wall" tilemap. The limits are computed once in Start from the tilemap's cell
 * bounds and the main camera's size, and FixedUpdate applies them each physics step.
 */
using UnityEngine;
using UnityEngine.Tilemaps;
public class CameraFollow : MonoBehaviour
{
    private GameObject target;
    private float minX, maxX, minY, maxY;

    [SerializeField]
    private Tilemap tilemap;


    void Start()
    {
        target = GameObject.FindGameObjectWithTag("Player");

        tilemap = GameObject.FindGameObjectWithTag("Wall").GetComponent<Tilemap>();

        // cellBounds.max is exclusive, so converting it gives the outer corner of the last cells,
        // which is the level's far edge.
        Vector2 minWallTile = tilemap.CellToWorld(tilemap.cellBounds.min);
        Vector2 maxWallTile = tilemap.CellToWorld(tilemap.cellBounds.max);

        LimitCamera(minWallTile, maxWallTile);


    }

    void FixedUpdate()
    {
        if (target != null)
        {
            // Z is fixed at -13 so the camera stays in front of the 2D scene.
            transform.position = new Vector3(Mathf.Clamp(target.transform.position.x, minX, maxX), Mathf.Clamp(target.transform.position.y, minY, maxY), -13);

        }
        else
        {
            // Searches again for the player when none is found, so the camera picks up a respawned
            // player.
            target = GameObject.FindGameObjectWithTag("Player");
        }
    }
    void LimitCamera(Vector2 minLimit, Vector2 maxLimit)
    {
        Camera cam = Camera.main;

        // Limits are shrunk by half the view on each side. Example: orthographicSize 5 and aspect
        // 16/9 give a 10 by 17.78 view, so walls spanning x 0 to 40 give minX 8.89 and maxX 31.11.
        float heigth = 2f * cam.orthographicSize;
        float width = heigth * cam.aspect;

        minX = minLimit.x + width / 2;
        maxX = maxLimit.x - width / 2;

        minY = minLimit.y + heigth / 2;
        maxY = maxLimit.y - heigth / 2;
    }
}
