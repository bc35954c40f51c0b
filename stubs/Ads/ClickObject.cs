/**
 * Stands in for the ad service's player: plays no video and hands the result back to the game.
 */
public sealed class ClickObject
{
    private static readonly ClickObject instance = new ClickObject();

    public bool CanShowAd;

    public static ClickObject GetInstance()
    {
        return instance;
    }

    /**
     * A ready video ends in success, none in failure.
     */
    public void OnshowVideo()
    {
        if (MarReceive.GetInstance().getVideoFlag())
            Shooter.i.VideoBackSuccess();
        else
            Shooter.i.VideoBackFail();
    }
}
