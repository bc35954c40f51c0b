/**
 * One level being played: its number, the balls left and whether it was won.
 */
public sealed class Level
{
    private readonly int number;
    public int ballsLeft;
    public bool success;

    public Level()
    {
        number    = (int) Controller.GetLevelFloat();
        ballsLeft = (int) Parameters.START_BALL_COUNT.Sample();
    }

    public static explicit operator int(Level level)
    {
        return level.number;
    }
}
