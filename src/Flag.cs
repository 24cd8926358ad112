/*
 * Level-end trigger: when the player touches it, movement freezes and the saved checkpoint is
 * cleared so the next level starts at its own spawn. It then starts the parent LevelChanger fade,
 * which ends by loading the next scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Flag : MonoBehaviour
{
  
    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.tag == "PlayerController")
        {
            other.GetComponent<PlayerController>().StopMove = true;
            PlayerPrefs.DeleteKey("X");
            PlayerPrefs.DeleteKey("Y");
            gameObject.transform.GetComponentInParent<LevelChanger>().FadeToNextLevel();
            AdsManager.instance.ShowInterstilial();
        }
    }



    private void LoadedScene()
    {

        // Loads the scene after the active one in build order, with no fade.
        SceneManager.LoadSceneAsync(SceneManager.GetActiveScene().buildIndex + 1);

    }

}
