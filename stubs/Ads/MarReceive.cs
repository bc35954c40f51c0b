/**
 * Stands in for the ad service's receiver: reports whether a rewarded video is ready.
 */
public sealed class MarReceive
{
    private static readonly MarReceive instance = new MarReceive();

    /**
     * A setting of the stand-in: whether a video is ready, true by default.
     */
    public bool videoReady = true;

    public static MarReceive GetInstance()
    {
        return instance;
    }

    public bool getVideoFlag()
    {
        return videoReady;
    }
}
