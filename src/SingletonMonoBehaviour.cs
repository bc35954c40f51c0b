using UnityEngine;

/**
 * A plain MonoBehaviour with one static instance.
 */
public abstract class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
    public static T instance;

    protected virtual void Awake()
    {
        instance = this as T;
    }
}
