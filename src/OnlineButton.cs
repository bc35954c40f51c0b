using UnityEngine;
using UnityEngine.UI;

/**
 * A button that needs the internet.
 */
public abstract class OnlineButton<T> : Singleton<T> where T : OnlineButton<T>
{
    private Button button;

    protected override void Awake()
    {
        base.Awake();
        button = GetComponent<Button>();
        button.onClick.AddListener(OnClick);
    }

    protected abstract void OnClick();

    /**
     * Usable only while the internet is reachable.
     */
    protected void SetEnabled()
    {
        button.interactable = Application.internetReachability != NetworkReachability.NotReachable;
    }
}
