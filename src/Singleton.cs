/**
 * Single point of truth. It's a singleton.
 */
public abstract class Singleton<T> : Neuron where T : Singleton<T>
{
    public static T i { get; private set; }

    public Singleton()
    {
        // Assigned in the constructor, so the most recently built instance wins. Each T has its
        // own i.
        i = (T) this;
    }
}
