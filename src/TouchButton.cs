/*
 * Turns press and release events from a UI button into a per-frame state (PressedDown, Held,
 * Released or None) that other code reads from CurrentState.
 */
using UnityEngine;

public class TouchButton : MonoBehaviour
{
    bool pressedDown;
    bool pressedLastFrame;
    public InputManager.ButtonState CurrentState;


    public void PressDown()
    {
        pressedDown = true;
    }



    public void Release()
    {
        pressedDown = false;
    }
    // Update is called once per frame
    void Update()
    {
        if (pressedDown)
        {
            if (pressedLastFrame)
            {
                CurrentState = InputManager.ButtonState.Held;
            }
            else
            {
                CurrentState = InputManager.ButtonState.PressedDown;
            }

        }
        else if (pressedLastFrame)
        {
            //Released on this frame
            CurrentState = InputManager.ButtonState.Released;
        }
        else
        {
            //Not pressed on this frame or last frames
            CurrentState = InputManager.ButtonState.None;
        }

    }


    /// <summary>
    /// Runs after every Update and keeps the press that this frame's Update saw, so a press or
    /// release that arrives after Update is still seen next frame. Pressing then holding gives
    /// PressedDown once, then Held; letting go gives Released for one frame, then None.
    /// </summary>
    private void LateUpdate()
    {
        pressedLastFrame = CurrentState == InputManager.ButtonState.PressedDown || CurrentState == InputManager.ButtonState.Held;
    }

}
