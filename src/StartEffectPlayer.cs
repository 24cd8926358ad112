/*
 * Keeps this effect for 30 seconds only when "LevelId" and "startGame" are both 0; otherwise it is
 * removed at once.
 */
using UnityEngine;

public class StartEffectPlayer : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        if (PlayerPrefs.GetInt("LevelId") == 0 && PlayerPrefs.GetInt("startGame")==0)
        {
            Destroy(gameObject, 30f);
        }
        else {
            Destroy(gameObject);
        }
    }
}
