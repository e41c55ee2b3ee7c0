/// <summary>
/// Lazily creates one shared T per closed generic type on the first read of Instance. It uses
/// double-checked locking on m_lock, so concurrent first reads build only one object.
/// </summary>
public class Single<T> where T : class, new()
{
    private static readonly object m_lock = new object();
    private static T m_instance;
    public static T Instance
    {
        get
        {
            if (m_instance == null)
            {
                lock (m_lock)
                {
                    if (m_instance == null)
                        m_instance = new T();
                }

            }
            return m_instance;
        }
    }
}
