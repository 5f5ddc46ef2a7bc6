/// <summary>
/// One instance of each reference table, made on first use.
/// </summary>
public class BaseRefDataSingleton<T> : BaseMgrSingleton<T> where T : RefBase, new()
{
}
