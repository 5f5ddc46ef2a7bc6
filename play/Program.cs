// The start: does the engine host's part and no more. It registers the scenes and prefabs, runs the frame
// loop, and reads typed commands that stand for the touch screen and the display (README.md lists them).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Play
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            // Both the default for new threads and the current thread are set, so int.Parse,
            // float.Parse and the "0.00" time format read and write a decimal point whatever the
            // machine's locale is.
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            // Looks at each argument together with the one after it; the bound i + 1 < args.Length
            // ignores a trailing "--prefs" that has no value, and if the flag is given twice the
            // later path wins.
            for (int i = 0; i + 1 < args.Length; i++)
                if (args[i] == "--prefs") PlayerPrefs.FilePath = args[i + 1];
            Debug.EchoLevel = LogType.Exception;
            Scenes.Register();
            Console.WriteLine("play: the main menu is up; type 'help' for the commands.");
            // The menu goes through the same command path as typed input, so it is loaded and
            // given one frame exactly as "scene NAME" would be; the console is read only after
            // that. Both calls always return 0, so Main returns 0.
            return Run(new StringReader("scene " + Scenes.Menu), Console.Out) + Run(Console.In, Console.Out);
        }

        /// <summary>
        /// Reads until the input ends or a quit/exit command; blank lines and lines starting with
        /// '#' are skipped. A failing command prints one "!" line and the loop goes on with the
        /// next line.
        /// </summary>
        public static int Run(TextReader input, TextWriter output)
        {
            string line;
            while ((line = input.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                // Marks how many game-code exceptions were recorded before this command, so the
                // loop at the end prints only the ones this command caused.
                int errors = Host.Exceptions.Count;
                try
                {
                    if (!Execute(line, output)) return 0;
                }
                catch (Exception ex)
                {
                    // Game code reached through Call runs under MethodInfo.Invoke, which wraps its
                    // exception; unwrapping shows the game's own exception type and message.
                    if (ex is TargetInvocationException && ex.InnerException != null) ex = ex.InnerException;
                    // Only the first stack frame is kept, so each failure stays on a single output
                    // line.
                    output.WriteLine("! " + ex.GetType().Name + ": " + ex.Message + (ex.StackTrace == null ? "" : " " + ex.StackTrace.Split('\n')[0].Trim()));
                }
                for (int i = errors; i < Host.Exceptions.Count; i++)
                    output.WriteLine("! exception in game code: " + Host.Exceptions[i].GetType().Name + ": " + Host.Exceptions[i].Message);
            }
            return 0;
        }

        /// <summary>
        /// Returns false only for quit or exit, which ends Run. A command that lacks an argument
        /// throws IndexOutOfRangeException, and Run prints it.
        /// </summary>
        static bool Execute(string line, TextWriter output)
        {
            // Empty entries are dropped, so "frames   3" works. Run has already trimmed the line
            // and skipped it if empty, so parts[0] always exists.
            string[] parts = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            // rest is everything after the command word: "type Name hello world" gives "Name hello
            // world". Substring by parts[0].Length is valid because the trimmed line starts with
            // that word.
            string rest = line.Length > parts[0].Length ? line.Substring(parts[0].Length).Trim() : "";
            switch (parts[0])
            {
                case "quit":
                case "exit":
                    output.WriteLine("bye after " + Time.frameCount + " frames");
                    return false;
                case "help":
                    output.WriteLine("frames N | wait SECONDS | scene NAME | touch NAME | drag NAME X1 Y1 X2 Y2 [STEPS] | press NAME X Y | move X Y | release | type NAME TEXT | call Type.Member[.Member] [ARGS] | show | tree [NAME] | quit");
                    break;
                case "frames":
                    // Without a count, one frame runs.
                    Host.Frames(parts.Length > 1 ? int.Parse(parts[1]) : 1);
                    output.WriteLine("frame " + Time.frameCount + ", time " + Time.time.ToString("0.00"));
                    break;
                case "wait":
                    Host.RunFor(float.Parse(parts[1]));
                    output.WriteLine("frame " + Time.frameCount + ", time " + Time.time.ToString("0.00"));
                    break;
                case "scene":
                    // After the load one frame runs, so the next command sees the new scene only
                    // after a frame has passed.
                    UnityEngine.SceneManagement.SceneManager.LoadNow(parts[1]);
                    Host.Frame();
                    break;
                case "touch":
                    // touch takes the whole rest as the name, so object names with spaces work
                    // here; the other commands take the name from parts[1] and so need names
                    // without spaces.
                    HostInput.Click(Need(rest));
                    Host.Frame();
                    break;
                case "drag":
                    // STEPS defaults to 5; the four coordinates go through F.
                    HostInput.Drag(Need(parts[1]), new Vector2(F(parts[2]), F(parts[3])), new Vector2(F(parts[4]), F(parts[5])), parts.Length > 6 ? int.Parse(parts[6]) : 5);
                    Host.Frame();
                    break;
                case "press":
                    HostInput.PointerDown(Need(parts[1]), new Vector2(F(parts[2]), F(parts[3])));
                    Host.Frame();
                    break;
                case "move":
                    HostInput.DragTo(new Vector2(F(parts[1]), F(parts[2])));
                    Host.Frame();
                    break;
                case "release":
                    HostInput.PointerUp();
                    Host.Frame();
                    break;
                case "type":
                    // The text is rest with the object name cut off its front, so inner spaces are
                    // kept: "type Input hello there" types "hello there".
                    HostInput.Type(Need(parts[1]), rest.Substring(parts[1].Length).Trim());
                    Host.Frame();
                    break;
                case "call":
                    // Arguments come from splitting the text after the chain on single spaces, so
                    // no single argument can contain a space.
                    object result = Call(parts[1], parts.Length > 2 ? rest.Substring(parts[1].Length).Trim().Split(' ') : new string[0]);
                    Host.Frame();
                    // A null result, which is what a void method gives, prints nothing.
                    if (result != null) output.WriteLine("= " + result);
                    break;
                case "show":
                    Show(output);
                    break;
                // With a name, only that active object's subtree is printed; without one, every
                // root in Host.Roots is.
                case "tree":
                    foreach (GameObject root in parts.Length > 1 ? new List<GameObject> { Need(parts[1]) } : new List<GameObject>(Host.Roots))
                        Tree(root.transform, 0, output);
                    break;
                default:
                    output.WriteLine("? unknown command '" + parts[0] + "' (help lists them)");
                    break;
            }
            return true;
        }

        /// <summary>
        /// Passes the invariant culture itself instead of relying on the culture set in Main.
        /// </summary>
        static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

        /// <summary>
        /// GameObject.Find returns only active objects. The thrown message names the object, and
        /// Run prints it.
        /// </summary>
        static GameObject Need(string name)
        {
            GameObject go = GameObject.Find(name);
            if (go == null) throw new ArgumentException("no active object named '" + name + "'");
            return go;
        }

        /// <summary>Calls a public static member chain, e.g. WndNewShop.Instance.Open, with text arguments converted to the parameter types.</summary>
        static object Call(string chain, string[] args)
        {
            string[] names = chain.Split('.');
            Type type = FindType(names[0]);
            if (type == null) throw new ArgumentException("no type named '" + names[0] + "'");
            object target = null;
            for (int i = 1; i < names.Length; i++)
            {
                Type t = target == null ? type : target.GetType();
                BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy | (target == null ? BindingFlags.Static : BindingFlags.Instance);
                bool last = i == names.Length - 1;
                PropertyInfo p = t.GetProperty(names[i], flags);
                FieldInfo f = p == null ? t.GetField(names[i], flags) : null;
                if (p != null) { target = p.GetValue(target); continue; }
                if (f != null) { target = f.GetValue(target); continue; }
                foreach (MethodInfo m in t.GetMethods(flags))
                {
                    // A method in the middle of the chain must take no parameters; the one at the
                    // end must take exactly as many as were given.
                    if (m.Name != names[i] || m.GetParameters().Length != (last ? args.Length : 0)) continue;
                    ParameterInfo[] ps = m.GetParameters();
                    object[] values = new object[ps.Length];
                    for (int k = 0; k < ps.Length; k++)
                        values[k] = ps[k].ParameterType.IsEnum ? Enum.Parse(ps[k].ParameterType, args[k])
                            : typeof(IConvertible).IsAssignableFrom(ps[k].ParameterType) ? Convert.ChangeType(args[k], ps[k].ParameterType, CultureInfo.InvariantCulture)
                            : Call(args[k], new string[0]); // an object argument names a static chain, e.g. PlayerCtrl.LocalPlayerInstance
                    return last ? m.Invoke(target, values) : (target = m.Invoke(target, values));
                }
                // Reached when no property, field or method with a matching parameter count has
                // that name.
                throw new ArgumentException("no member '" + names[i] + "' on " + t.Name);
            }
            // A chain ending in a property or field returns its value; a bare type name with no
            // member returns null.
            return target;
        }

        /// <summary>
        /// Searches every loaded assembly in order and returns the first type whose simple or full
        /// name matches, so when two types share a simple name, assembly order decides which one is
        /// found.
        /// </summary>
        static Type FindType(string name)
        {
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                foreach (Type t in a.GetTypes())
                    if (t.Name == name || t.FullName == name) return t;
            return null;
        }

        /// <summary>Prints what the screen shows: every active object that carries a text, with its path.</summary>
        static void Show(TextWriter output)
        {
            // A header line, then the texts. GetComponentsInChildren without includeInactive skips
            // inactive objects, and empty texts are left out.
            output.WriteLine("frame " + Time.frameCount + ", time " + Time.time.ToString("0.00") + ", scene " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
            foreach (GameObject root in Host.Roots)
                foreach (Text text in root.GetComponentsInChildren<Text>())
                    if (!string.IsNullOrEmpty(text.text)) output.WriteLine("  " + PathOf(text.transform) + ": " + text.text);
            // Unless both managers exist, only the texts are printed.
            if (RoomDataManager.instance == null || MyGameManager.Instance == null) return;
            output.WriteLine("battle: " + GameModeManager.Instance.GameMode.ModeState1 + ", alive " + MyGameManager.Instance.GetAliveCountText().text);
            foreach (PlayerCtrl pc in Host.All<PlayerCtrl>())
                output.WriteLine("  " + (pc.isRobot ? "robot " : "player ") + pc.ppData.NickName + " (" + pc.OwnerID + ") at " + pc.transform.position + ", hp " + pc.Health + "/" + pc.maxHealth
                    + (pc.HasDead ? ", dead" : ", alive") + (pc.ppData.Rank > 0 ? ", rank " + pc.ppData.Rank : ""));
        }

        /// <summary>
        /// Puts each parent's name and a slash in front of the name, walking up to the root: a Text
        /// under Ui_Offline under Canvas gives "Canvas/Ui_Offline/Text".
        /// </summary>
        static string PathOf(Transform t)
        {
            StringBuilder sb = new StringBuilder(t.name);
            for (Transform p = t.parent; p != null; p = p.parent) sb.Insert(0, p.name + "/");
            return sb.ToString();
        }

        /// <summary>
        /// Depth-first, indenting two spaces per level and listing every component type except
        /// Transform; RectTransform is a Transform, so it is left out too. An inactive object and
        /// its whole subtree are skipped.
        /// </summary>
        static void Tree(Transform t, int depth, TextWriter output)
        {
            if (!t.gameObject.activeInHierarchy) return;
            List<string> parts = new List<string>();
            foreach (Component c in t.GetComponents<Component>())
                if (!(c is Transform)) parts.Add(c.GetType().Name);
            output.WriteLine(new string(' ', depth * 2) + t.name + (parts.Count > 0 ? " [" + string.Join(", ", parts) + "]" : ""));
            for (int i = 0; i < t.childCount; i++) Tree(t.GetChild(i), depth + 1, output);
        }
    }
}
