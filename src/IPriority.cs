/**
 * Anything ordered in a PriorityChain: the lower the value, the earlier.
 */
public interface IPriority
{
    int GetPriority();
}
