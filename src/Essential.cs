/**
 * Base of the always-present services.
 */
public abstract class Essential<T> : Singleton<T> where T : Essential<T>
{
}
