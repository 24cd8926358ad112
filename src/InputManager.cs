/*
 * Merges four on-screen touch buttons with the Input axes into one direction vector. Start finds
 * the buttons by object name. Each read of CurrentInput evaluates both axes afresh: a held or
 * just-pressed touch button gives a full -1 or +1, and otherwise the Input axis value is used.
 * PlayerController reads CurrentInput every frame to move and to choose its facing.
 */
using UnityEngine;

public class InputManager : MonoBehaviour
{
    [SerializeField] private TouchButton upButton;

    [SerializeField] private TouchButton downButton;

    [SerializeField] private TouchButton leftButton;

    [SerializeField] private TouchButton rightButton;
    // Start is called before the first frame update
    void Start()
    {
        // These lookups overwrite the inspector references, and each named object must exist with
        // a TouchButton component for Start to succeed.
        upButton = GameObject.Find("ButtonUP").GetComponent<TouchButton>();
        downButton = GameObject.Find("ButtonDown").GetComponent<TouchButton>();
        leftButton = GameObject.Find("ButtonL").GetComponent<TouchButton>();
        rightButton = GameObject.Find("ButtonR").GetComponent<TouchButton>();
    }


    public Vector2 CurrentInput
    {
        get
        {
            return new Vector2(HorizontalInput, VerticalInput);
        }
    }
    private float HorizontalInput
    {
        get
        {
            // Left is checked first, so holding both left and right gives -1.
            if (leftButton.CurrentState == ButtonState.Held
                    || leftButton.CurrentState == ButtonState.PressedDown)
            {
                return -1;
            }
            else if (rightButton.CurrentState == ButtonState.Held
                   || rightButton.CurrentState == ButtonState.PressedDown)
            {
                return +1;
            }

            // With no touch button active, the value can lie anywhere from -1 to 1 and follows the
            // axis smoothing settings.
            return Input.GetAxis("Horizontal");
        }
    }


    private float VerticalInput
    {
        get
        {
            // Up is checked first, so holding both up and down gives +1.
            if (upButton.CurrentState == ButtonState.Held
                    || upButton.CurrentState == ButtonState.PressedDown)
            {
                return +1;
            }
            else if (downButton.CurrentState == ButtonState.Held
                    || downButton.CurrentState == ButtonState.PressedDown)
            {
                return -1;
            }

            return Input.GetAxis("Vertical");
        }
    }

    public enum ButtonState
    {
        None, PressedDown, Released, Held
    };

}
