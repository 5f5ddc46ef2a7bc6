// Stand-in for the analytics event reporter, written for this project (the analytics service is not
// rebuilt): it records the events it is sent. Compiled into the game (src/Game.csproj).
using System.Collections.Generic;

public class EventReportManager
{
    public static EventReportManager Ins = new EventReportManager();

    public List<string> Events = new List<string>();

    public void Report(ReportEvent _event, GH_JSON.JSONObject _data)
    {
        Events.Add(_event + " " + _data);
    }
}
