/**
 * The kinds of haptic feedback.
 */
public enum Vibration
{
    Failure,
    Success,
    Light,
    Warning,
    Micro,
    Medium
}
