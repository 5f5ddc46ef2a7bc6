/*
 * Draws a console window with IMGUI. DrawConsoleWindow draws the stored log entries in a scroll
 * view, then a toolbar, then makes the title bar draggable. Each entry is coloured by its type,
 * and errors and exceptions also show their stack trace. The logs list is the shared state: the
 * toolbar can empty it, and TrimExcessLogs drops the oldest entries when restrictLogCount is set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

internal class MyConsole : MonoBehaviour
{
    struct Log
    {
        public string message;
        public string stackTrace;
        public LogType type;
    }

    #region Options

    public bool restrictLogCount = false;

    public KeyCode toggleKey = KeyCode.A;
    public bool pressKeyToOpen = true;
    public bool shakeToOpen = true;
    public float shakeAcceleration = 10f;

    public int maxLogs = 10000;
    public int smallButtonSize = 20;

    public GUIStyle TextStyle; public GUIStyle openButtonStyle; public GUIStyle ButtonTextStyle;
    public GUISkin UI_Skin;

    #endregion

    float showOpenButtonTime;
    Vector2 scrollPosition;
    string ipAddress = string.Empty;

    readonly List<Log> logs = new List<Log>();

    bool visible;
    bool collapse;

    // ReSharper disable once InconsistentNaming
    static readonly Dictionary<LogType, Color> logTypeColors = new Dictionary<LogType, Color>
    {
        { LogType.Assert, Color.white },
        { LogType.Error, Color.red },
        { LogType.Exception, Color.red },
        { LogType.Log, Color.white },
        { LogType.Warning, Color.yellow },
    };


    const string windowTitle = "Console";

    const int margin = 20;

    readonly Rect titleBarRect = new Rect(0, 0, 10000, 20);

    /// <summary>
    /// The size comes from Screen once, when the component is created, leaving a 20-pixel margin on
    /// each side. On a 1920×1080 screen that gives 1880×1040 at (20, 20), and later resolution
    /// changes are not picked up.
    /// </summary>
    Rect windowRect = new Rect(margin, margin, Screen.width - (margin * 2), Screen.height - (margin * 2));

    static readonly GUIContent Confirm = new GUIContent("Confirm", ".");
    static readonly GUIContent clearLabel = new GUIContent("Clear", "Clear the contents of the console.");
    static readonly GUIContent closeConsole = new GUIContent("CloseConsole", "close the console.");
    static readonly GUIContent collapseLabel = new GUIContent("Collapse", "Hide repeated messages.");

    public static string NowMinute
    {
        // Built from the local clock with no zero padding, so 9:05 shows 9 and 5 in its hour and
        // minute parts.
        get { return $"{DateTime.Now.Year}年{DateTime.Now.Month}月{DateTime.Now.Day}日{DateTime.Now.Hour}时{DateTime.Now.Minute}分"; }
    }

    void DrawConsoleWindow(int windowID)
    {
        DrawLogsList();
        DrawToolbar();

        GUI.DragWindow(titleBarRect);
    }

    void DrawLogsList()
    {
        scrollPosition = GUILayout.BeginScrollView(scrollPosition, UI_Skin.horizontalScrollbar, UI_Skin.verticalScrollbar);
        for (var i = 0; i < logs.Count; i++)
        {
            var log = logs[i];

            // Combine identical messages if collapse option is chosen.
            if (collapse && i > 0)
            {
                var previousMessage = logs[i - 1].message;

                if (log.message == previousMessage)
                {
                    continue;
                }
            }

            // The shared TextStyle colour is overwritten before each label. The dictionary holds
            // all five LogType values, so the lookup always finds a colour.
            TextStyle.normal.textColor = logTypeColors[log.type];
            string logmessage = log.message;
            if (log.type == LogType.Exception || log.type == LogType.Error)
            {
                logmessage += "\n" + log.stackTrace;
            }
            GUILayout.Label(logmessage, TextStyle);
        }

        GUILayout.EndScrollView();

        GUI.contentColor = Color.white;
    }

    void DrawToolbar()
    {
        GUILayout.BeginHorizontal();

        // Confirm only resets ipAddress to empty and leaves the logs and visibility as they are.
        if (GUILayout.Button(Confirm, ButtonTextStyle, GUILayout.MinHeight(60)))
        {
            ipAddress = string.Empty;
        }
        if (GUILayout.Button(clearLabel, ButtonTextStyle, GUILayout.MinHeight(60)))
        {
            logs.Clear();
        }

        if (GUILayout.Button(closeConsole, ButtonTextStyle, GUILayout.MinHeight(60)))
        {
            // This button flips visible rather than setting it to false.
            visible = !visible;
        }

        GUILayout.EndHorizontal();
    }

    void HandleLog(string message, string stackTrace, LogType type)
    {
    }

    public GameObject logUI_Obj;
    public LogUI logUI;

    void TrimExcessLogs()
    {
        if (!restrictLogCount)
        {
            return;
        }

        // With maxLogs at 10000 and 10250 entries stored, the first 250 are removed and the newest
        // are kept. Below the limit, Mathf.Max clamps the count to zero and nothing is removed.
        var amountToRemove = Mathf.Max(logs.Count - maxLogs, 0);

        if (amountToRemove == 0)
        {
            return;
        }

        logs.RemoveRange(0, amountToRemove);
    }

    readonly Queue<Text> logTextPool = new Queue<Text>();
    readonly List<Text> logTextList = new List<Text>();
}
