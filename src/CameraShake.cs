/*
 * Starts a camera shake by firing the "ShakeCam" trigger on this object's Animator.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour
{

    Animator anim;

    void Start()
    {
        anim = GetComponent<Animator>();
    }

    public void Shake()
    {
        anim.SetTrigger("ShakeCam");
    }
}
