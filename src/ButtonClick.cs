/*
 * Opens the privacy policy page through Application.OpenURL when wired to a UI button.
 */
using UnityEngine;

public class ButtonClick : MonoBehaviour
{
    public void PrivacyPolicy()
    {
        Application.OpenURL("https://policy.example/privacy");
    }
}
