/*
 * Shows the ad-consent menu a second after the scene starts and passes the player's answer to the
 * Advertisements service. Start hides the menu and initializes ads at once when consent was
 * already recorded. Personalized or Random records consent as true or false, initializes ads,
 * saves the choice under "PA#1" plus Hash (0 or 1) and hides the menu. Openit decides after the
 * delay whether the menu appears, then marks it as opened.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GdprShowing : MonoBehaviour {
    public GdprShowing gdpr;
    /// <summary>
    /// If true, will show the menu even if it has already been shown
    /// </summary>
    bool gdpractive;
    string Hash;
    /// <summary>
    /// Assign the random button that appears on the menu
    /// </summary>
    public GameObject RandomBtn;
    /// <summary>
    /// Assign the personalized button that appears on the menu
    /// </summary>
    public GameObject PersonalizedBtn;
    /// <summary>
    /// The main menu object that is displayed
    /// </summary>
    public GameObject GdprMenu;
    /// <summary>
    /// How long until the menu appears after the game is opened
    /// </summary>
    private float Timer = 1;
    void Start() {
        StartCoroutine(Openit());
        GdprMenu.SetActive(false);//Hides the menu
        if (Advertisements.Instance.UserConsentWasSet()) {//If player has selected an option, then it will not show the prompt
            Advertisements.Instance.Initialize();
        }

    }

    public void Personalized()//CALL this method when the Yes button is pressed
    {
        // Does nothing once consent is recorded or when the button reference is not assigned, so
        // the first answer stands.
        if (!Advertisements.Instance.UserConsentWasSet() && PersonalizedBtn)//remembers the option selected
        {
            Advertisements.Instance.SetUserConsent(true);
            Advertisements.Instance.Initialize();
            PlayerPrefs.SetInt("PA#1" + Hash, 0);
            GdprMenu.SetActive(false);
        }
    }
    public void Random()//Call this method when the No button is pressed
        {
        if (!Advertisements.Instance.UserConsentWasSet() && RandomBtn)//remembers the option selected
                {
                    Advertisements.Instance.SetUserConsent(false);
                    Advertisements.Instance.Initialize();
                    PlayerPrefs.SetInt("PA#1" + Hash, 1);
                    GdprMenu.SetActive(false);
                }
    }
    IEnumerator Openit()
    {
        yield return new WaitForSeconds(Timer);//refers to the timer before it appears
        if (gdpractive)//if True, then it will show regardless
        {
            // A never-saved choice reads as 0 here, as does Personalized's saved 0, so this branch
            // shows the menu unless Random stored 1.
            GdprMenu.SetActive(PlayerPrefs.GetInt("PA#1" + Hash) == 0);
        }
        else//otherwise, it will be shown one time
        {
            // Shown only while the "Opened" key is unset, so the next launch skips the menu even
            // if no answer was given.
            GdprMenu.SetActive(PlayerPrefs.GetInt("Opened" + Hash) == 0);
        }
        PlayerPrefs.SetInt("Opened" + Hash, 1);

    }
}
