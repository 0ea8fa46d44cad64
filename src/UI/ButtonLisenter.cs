using UnityEngine;

/// <summary>
/// Calls onClick with the object when it is clicked.
/// </summary>
public class ButtonLisenter : MonoBehaviour
{
    public UIEventListener.VoidDelegate onClick;

    void OnClick()
    {
        if (onClick != null)
        {
            onClick(gameObject);
        }
    }
}
