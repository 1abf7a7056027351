using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Base of the GUI buttons: the Button and its Image on the same object.
/// </summary>
[RequireComponent(typeof(Button))]
public abstract class GUI_ButtonAbstract : GUIBehaviour
{
    private Button _Button;
    private Image _ButtonImage;

    public Button Button
    {
        get
        {
            if ( null == _Button )
            {
                _Button = GetComponent<Button>();
            }
            return _Button;
        }
    }

    public Image ButtonImage
    {
        get
        {
            if ( null == _ButtonImage )
            {
                _ButtonImage = GetComponent<Image>();
            }
            return _ButtonImage;
        }
    }
}
