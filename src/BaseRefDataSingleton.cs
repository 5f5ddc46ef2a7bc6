/// <summary>
/// One instance of each reference table, made on first use.
/// </summary>
public class BaseRefDataSingleton<T> where T : RefBase, new()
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
