using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

// The start: boots scene 0, then reads typed lines until end of input, each standing for a tap or
// for what a scene's FSM graph would do:
//   <object> <method> [args]   calls a public method of one of the object's components (object by
//                              name, else by component type), of gameData or userData (DataClass's),
//                              or a static one of a game class; args parsed to the parameters
//   wait <seconds>             runs frames          load <scene>         loads a scene
//   fsm <object> [event <E> | state <S>]   sends an event, sets a state, or prints the state
//   press x y / drag x y / release         a finger at screen coordinates
//   stage <mode> <season> <stage>          the next round, as a stage button sets it
//   db <path> [value]          prints, or writes (null deletes; "..." is text), a value of the database
//                              stand-in, as another device's client would write it
//   back                       the device back key     background / foreground   the app leaves, comes back
//   click <object>             a tap on the object's Button (every listener runs)
//   texts                      prints every active Text: object path and text;  # a comment
public static class Program
{
    static Vector2 finger;

    public static int Main(string[] args)
    {
        string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
        if (string.IsNullOrEmpty(dir)) dir = Path.Combine(Path.GetTempPath(), "shooting-game-data");
        Boot(dir);
        Execute("texts", Console.Out);
        string line;
        while ((line = Console.In.ReadLine()) != null && !EngineHost.QuitRequested) Execute(line, Console.Out);
        EngineHost.Reset(dir);
        return 0;
    }

    // A fresh run: data in dir, the scenes registered, scene 0 loaded and its title up.
    public static void Boot(string dir)
    {
        Directory.CreateDirectory(dir);
        EngineHost.Reset(dir);
        Firebase.Database.FirebaseDatabase.StandInReset();
        TapjoyUnity.Tapjoy.StandInReset();
        GooglePlayGames.PlayGamesPlatform.StandInReset();
        // The statics the game keeps for the process (registries, store controller, ad counters) start as in a new process.
        foreach (Type t in new[] { typeof(SeasonStatic), typeof(ItemStatic), typeof(BoostStatic), typeof(ItemOptionStatic), typeof(DCResourceProvider), typeof(PurchaseHandler), typeof(ADSController) })
        {
            foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)) f.SetValue(null, null);
            t.TypeInitializer?.Invoke(null, null);
        }
        Scenes.RegisterAll();
        EngineHost.LoadScene(0);
        EngineHost.Run(1.5f);
    }

    // One typed line; what it prints goes to output.
    public static void Execute(string line, TextWriter output)
    {
        string[] w = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0 || w[0].StartsWith("#")) return;
        try
        {
            switch (w[0])
            {
                case "wait": EngineHost.Run(F(w[1])); return;
                case "load": EngineHost.LoadScene(w[1]); EngineHost.Frame(); return;
                case "texts": Texts(output); return;
                case "press": Touch(TouchPhase.Began, new Vector2(F(w[1]), F(w[2]))); return;
                case "drag": Touch(TouchPhase.Moved, new Vector2(F(w[1]), F(w[2]))); return;
                case "release": Touch(TouchPhase.Ended, finger); return;
                case "click": EngineHost.RunOnLoop(() => Need(w[1]).GetComponent<Button>().onClick.Invoke()); EngineHost.Frame(); return;
                case "back": EngineHost.SetKey(KeyCode.Escape, true); EngineHost.Frame(); EngineHost.SetKey(KeyCode.Escape, false); EngineHost.Frame(); return;
                case "background": case "foreground": EngineHost.ApplicationPause(w[0] == "background"); EngineHost.Frame(); return;
                case "db":
                    var db = Firebase.Database.FirebaseDatabase.DefaultInstance.RootReference;
                    if (w.Length < 3) { output.WriteLine("= " + Show(db.Child(w[1]).GetValueAsync().Result.Value)); return; }
                    EngineHost.RunOnLoop(() => db.UpdateChildrenAsync(new Dictionary<string, object> { { w[1], Value(string.Join(" ", w.Skip(2))) } }));
                    EngineHost.Frame();
                    return;
                case "stage": SelectStage((DCGameMode)Enum.Parse(typeof(DCGameMode), w[1], true), int.Parse(w[2]), int.Parse(w[3])); EngineHost.Frame(); return;
                case "fsm":
                    PlayMakerFSM fsm = Need(w[1]).GetComponent<PlayMakerFSM>();
                    if (w.Length < 3) { output.WriteLine("= " + fsm.ActiveStateName); return; }
                    if (w[2] == "event") fsm.SendEvent(w[3]); else fsm.SetState(w[3]);
                    EngineHost.Frame();
                    return;
            }
            object result = null;
            EngineHost.RunOnLoop(() => result = Call(Targets(w[0]), w[1], w.Skip(2).ToArray()));
            if (result != null) output.WriteLine("= " + result);
            EngineHost.Frame();
        }
        catch (Exception e)
        {
            if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            output.WriteLine("! " + line.Trim() + ": " + e.Message);
        }
    }

    // What a stage button does: the mode, season and stage of the next round.
    static void SelectStage(DCGameMode mode, int season, int stage)
    {
        UserData ud = DataClass.Instance.userData;
        SeasonData seasonData = ud.GetSeasonData(mode)[season];
        StageData stageData = seasonData.stageList[stage];
        DataClass.Instance.SelectGameMode((int)mode);
        GameData gd = DataClass.Instance.gameData;
        gd.selectedSeason = season;
        ud.SetRecentSeasonNum(mode, season);
        ud.SetRecentStageNum(mode, stage);
        gd.currentSeasonStatic = SeasonStatic.GetSeasonStatic(mode, season);
        gd.currentSeasonData = seasonData;
        gd.currentStageData = stageData;
    }

    static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    // A typed database value: null, a whole number, a number, true/false, else text ("..." is text too).
    static object Value(string s)
    {
        if (s.Length > 1 && s[0] == '"' && s[s.Length - 1] == '"') return s.Substring(1, s.Length - 2);
        if (s == "null") return null;
        if (long.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out long l)) return l;
        if (double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out double d)) return d;
        return bool.TryParse(s, out bool b) ? b : (object)s;
    }

    static string Show(object v)
    {
        var map = v as IDictionary<string, object>;
        return map != null ? "{" + string.Join(", ", map.Select(kv => kv.Key + ": " + Show(kv.Value))) + "}" : v == null ? "null" : v.ToString();
    }

    // An object by name, else the object of an active component of that type.
    static GameObject Find(string name)
    {
        GameObject go = Scenes.Find(name);
        return go != null ? go : UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().Where(c => c.GetType().Name == name).Select(c => c.gameObject).FirstOrDefault();
    }

    static GameObject Need(string name)
    {
        GameObject go = Find(name);
        if (go == null) throw new ArgumentException("no object named " + name);
        return go;
    }

    // What a line's first word names: DataClass's gameData or userData, an object's components, or a game class.
    static object[] Targets(string name)
    {
        if (name == "gameData" || name == "userData") return new object[] { typeof(DataClass).GetField(name).GetValue(DataClass.Instance) };
        GameObject go = Find(name);
        if (go != null) return go.GetComponents<Component>();
        Type type = typeof(DataClass).Assembly.GetType(name);
        if (type == null) throw new ArgumentException("no object named " + name);
        return new object[] { type };
    }

    // A finger through the engine's input, then one frame.
    static void Touch(TouchPhase phase, Vector2 pos)
    {
        finger = pos;
        EngineHost.SetTouches(new UnityEngine.Touch { fingerId = 0, position = pos, phase = phase });
        EngineHost.Frame();
    }

    // Calls the first public method of that name, on any of the targets (a type: its static ones), whose
    // parameters take the arguments, each parsed to its parameter's type.
    static object Call(object[] targets, string method, string[] args)
    {
        foreach (object c in targets)
        {
            Type type = c as Type ?? c.GetType();
            foreach (MethodInfo m in type.GetMethods(BindingFlags.Public | BindingFlags.Static | (c is Type ? 0 : BindingFlags.Instance)).Where(x => x.Name == method))
            {
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length < args.Length || ps.Count(p => !p.IsOptional) > args.Length) continue;
                object[] values;
                try { values = ps.Select((p, i) => i < args.Length ? Convert.ChangeType(args[i], p.ParameterType, CultureInfo.InvariantCulture) : p.DefaultValue).ToArray(); }
                catch (Exception) { continue; }
                object r = m.Invoke(c is Type ? null : c, values);
                return m.ReturnType == typeof(void) ? null : r ?? "null";
            }
        }
        throw new ArgumentException("no public method " + method + " for " + args.Length + " argument(s)");
    }

    // Every active Text on screen: its object path and text.
    static void Texts(TextWriter output)
    {
        foreach (Text t in UnityEngine.Object.FindObjectsOfType<Text>())
        {
            if (string.IsNullOrEmpty(t.text)) continue;
            string path = t.name;
            for (Transform p = t.transform.parent; p != null; p = p.parent) path = p.name + "/" + path;
            output.WriteLine(path + ": " + t.text.Replace("\n", "\\n"));
        }
    }
}
