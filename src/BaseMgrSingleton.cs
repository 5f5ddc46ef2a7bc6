/// <summary>
/// Plain singleton base of the managers: one instance made on first use.
/// </summary>
public class BaseMgrSingleton<T> where T : class, new()
{
    private static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new T();
            }
            return _instance;
        }
    }
}
