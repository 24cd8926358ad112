/*
 * Two-step level change: FadeToNextLevel fires the animator's "FadeOut" trigger, and
 * OnFadeComplete, which must be called when the fade ends, loads the next scene by build index.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelChanger : MonoBehaviour
{
   public Animator animator;
    private int levelToLoad;
    
    public void FadeToNextLevel ()
    {
        animator.SetTrigger("FadeOut");
    }

    public void OnFadeComplete ()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);

    }
}
