// Stand-in for the phone's native bridge (Umeng/Firebase analytics, login report), written for this
// project: it records the events it is sent. Compiled into the game (src/Game.csproj).
using System.Collections.Generic;

public class Android2Unity
{
    public static Android2Unity instance = new Android2Unity();

    public List<string> Events = new List<string>();

    public void AppLog_UmengReport(string _event)
    {
        Events.Add(_event);
    }

    public void AppLog_UmengReport(string _event, Dictionary<string, string> _data, int _value)
    {
        Events.Add(_event + " " + _value);
    }

    public void FirebaseLogEvent(string _event)
    {
        Events.Add(_event);
    }

    public void LoginReport()
    {
        Events.Add("Login");
    }

    public void AppLog_UpdateLevel(int _level)
    {
        Events.Add("Level " + _level);
    }
}
