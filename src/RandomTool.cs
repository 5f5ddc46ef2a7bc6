/// <summary>
/// Random numbers for the game: the int range excludes its maximum.
/// </summary>
public static class RandomTool
{
    public static int Range(int _min, int _max)
    {
        return UnityEngine.Random.Range(_min, _max);
    }

    public static float Range(float _min, float _max)
    {
        return UnityEngine.Random.Range(_min, _max);
    }

    /// <summary>
    /// A name from RefRandomNameList for a robot.
    /// </summary>
    public static string GetRandomName()
    {
        return BaseRefDataSingleton<RefRandomNameList>.Instance.GetRandomNewName();
    }
}
