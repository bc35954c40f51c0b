using UnityEngine;

/**
 * Base implementation for recyclable neuron objects.
 */
public abstract class Recyclable<T> : Neuron, IRecyclable where T : Recyclable<T>
{
    /// <summary>
    /// Static fields of a generic class are per closed type, so each T has its own pool.
    /// </summary>
    private static readonly Pool<T> pool = new Pool<T>();

    private bool alive;

    protected Recyclable()
    {

    }

    /**
     * Wall-e correct
     */
    protected override void Awake()
    {
        base.Awake();
        // Survives scene loads, so pooled instances stay usable.
        DontDestroyOnLoad(this);
    }

    /**
     * Returns and spawn a recyclable, newly activated (enabled).
     */
    public static T Get()
    {
        T recyclable;
        if (pool.IsEmpty())
            recyclable = ((GameObject) Instantiate(Resources.Load(typeof(T).Name))).GetComponent<T>();
        else
            recyclable = pool.Pop();
        recyclable.alive = true;
        // alive is set first, so Kill called from OnEnabled takes effect.
        recyclable.OnEnabled();
        return recyclable;
    }

    /**
     * Disables and adds this recyclable to the pool for reusability.
     */
    public void Kill()
    {
        // Stops a second Kill from adding the same instance to the pool twice.
        if (!alive) return;
        alive = false;
        pool.Add((T) this);
        OnDisabled();
    }

    /**
     * Callback from the constructor (get).
     */
    protected virtual void OnEnabled()
    {

    }

    /**
     * Callback from the origin (kill).
     */
    protected virtual void OnDisabled()
    {

    }

    /**
     * Caches the number of specific recyclable defined by its implementation.
     */
    protected abstract int GetCacheCount();

    /**
     * Preferably to be invoked at launch.
     */
    private static void Cache()
    {
        // All instances are taken before any is killed, so new ones are instantiated instead of
        // recycled. GetCacheCount must be at least 1.
        T item = Get();
        var size = item.GetCacheCount();
        T[] items = new T[size];
        items[0] = item;
        for (int index = 1; index < size; index++)
            items[index] = Get();
        for (int index = 0; index < size; index++)
            items[index].Kill();
    }
}
