/*
 * Shows or hides the try-again message by enabling or disabling the object's Text.
 */
using UnityEngine.UI;

/**
 * The try-again message.
 */
public sealed class AgainText : SingletonMonoBehaviour<AgainText>
{
    public void Show()
    {
        GetComponent<Text>().enabled = true;
    }

    public void Hide()
    {
        GetComponent<Text>().enabled = false;
    }
}
