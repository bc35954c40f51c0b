/**
 * Anything that can be handed back to its pool.
 */
public interface IRecyclable
{
    void Kill();
}
