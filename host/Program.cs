// The start: plays Unity's part and no more. It builds the first scene, calls InitAldeniaManager, shows the
// main menu, runs the first frame, then reads commands from standard input, one a line (see README).
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Includes non-public members, so call and the member paths of call and set can reach private
    /// methods, fields and properties.
    /// </summary>
    const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

    public static void Main(string[] args)
    {
        // An optional first argument picks the store case-insensitively, so "baidu" gives
        // SDKType.Baidu and no argument gives Aldenia; a name outside the enum makes Enum.Parse
        // throw before any scene exists.
        BuildScene(args.Length > 0 ? (SDKType)Enum.Parse(typeof(SDKType), args[0], true) : SDKType.Aldenia);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                Run(line.Trim());
            }
            catch (Exception e)
            {
                // Methods run through MethodInfo.Invoke come back wrapped in
                // TargetInvocationException, so the game's own exception message is printed
                // instead. The loop then goes on with the next line until standard input ends.
                Console.WriteLine("error: " + (e is TargetInvocationException ? e.InnerException : e).Message);
            }
        }
    }

    /// <summary>The first scene, as the game's scene file holds it.</summary>
    public static void BuildScene(SDKType type)
    {
        GameObject manager = new GameObject("AldeniaManager");
        AldeniaManager aldeniaManager = manager.AddComponent<AldeniaManager>();
        manager.AddComponent<RankManager>();
        manager.AddComponent<SDKManager>().type = type;
        manager.AddComponent<PaymentManager>();
        manager.AddComponent<ActivityCenterManager>();
        manager.AddComponent<ActivityCenterTest>();
        manager.AddComponent<MusicManager>();
        manager.AddComponent<UILoopMusicManager>();
        new GameObject("UIRoot").AddComponent<LTUIManager>();
        GameObject game = new GameObject("Game");
        game.AddComponent<Game>();
        GameObject world = new GameObject("World");
        // World stays inactive under Game until Game.Visible activates Game's children.
        world.transform.parent = game.transform;
        world.SetActive(false);
        foreach (string bar in new[] { "enemyBlood", "enemyBloodPlane" })
            ((GameObject)UnityEngine.Object.Instantiate(Resources.Load("UI/" + bar, typeof(GameObject)))).name = bar;

        // Runs only after every manager component above is attached, so it can read any of them.
        aldeniaManager.InitAldeniaManager();
        LTUIManager.instance.ShowPanel("MainMenuPanel");
        Engine.Frame();
    }

    static void Run(string line)
    {
        string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        // The key is the first word plus the word count capped at 4. For example, "frame" gives
        // "frame/1", and "call A B m x y" (six words) gives "call/4", so long argument lists still
        // land in one case.
        switch (words[0] + "/" + Math.Min(words.Length, 4))
        {
            case "frame/1":
            case "frame/2":
                // "frame 3" runs three frames, and a bare "frame" runs one.
                for (int i = words.Length > 1 ? int.Parse(words[1]) : 1; i > 0; i--) Engine.Frame();
                break;
            case "key/2":
                Engine.Frame((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true));
                break;
            case "send/3":
            case "send/4":
                // The split keeps at most four parts, so the message argument keeps its spaces:
                // "send UIRoot Show a b" passes "a b". A name of an existing object is passed as
                // that GameObject, and a missing argument is passed as null.
                string[] send = line.Split(new[] { ' ' }, 4, StringSplitOptions.RemoveEmptyEntries);
                object text = send.Length > 3 ? (object)GameObject.Find(send[3]) ?? send[3] : null;
                Find(send[1]).SendMessage(send[2], text);
                break;
            case "call/4":
                object target = Member(words[1], words[2]);
                // Takes the first method with that name whose required parameter count is at most
                // the given count and whose total parameter count is at least it. For example,
                // ShowPanel(name, depth = 0) matches with one or two arguments. Missing arguments
                // take their default values.
                MethodInfo method = target.GetType().GetMethods(All)
                    .FirstOrDefault(m => m.Name == words[3] && m.GetParameters().Count(p => !p.IsOptional) <= words.Length - 4 && m.GetParameters().Length >= words.Length - 4);
                if (method == null) throw new ArgumentException("no method " + words[3] + " taking " + (words.Length - 4) + " arguments");
                object[] args = method.GetParameters().Select((p, i) => i + 4 < words.Length ? Value(words[i + 4], p.ParameterType) : p.DefaultValue).ToArray();
                object result = method.Invoke(target, args);
                if (method.ReturnType != typeof(void)) Console.WriteLine("= " + result);
                break;
            case "set/4":
                // The line is split into five parts, so the value keeps its spaces, and a missing
                // value becomes "". GetField gets no flags here, so only public fields are found.
                string[] set = line.Split(new[] { ' ' }, 5, StringSplitOptions.RemoveEmptyEntries);
                object owner = Member(set[1], set[2]);
                FieldInfo field = owner.GetType().GetField(set[3]);
                if (field == null) throw new ArgumentException("no field " + set[3]);
                field.SetValue(owner, Value(set.Length > 4 ? set[4] : "", field.FieldType));
                break;
            case "java/3":
            case "java/4":
                // The answer is keyed by Java method name only, so it serves every Java class. It
                // is the rest of the line with its spaces kept, which is why java/4 shares this
                // case.
                AndroidJavaObject.answers[words[1]] = line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries)[2];
                break;
            case "show/1":
            case "show/2":
                // With no name, every root object is printed with its tree.
                foreach (GameObject go in words.Length > 1 ? new[] { Find(words[1]) } : Engine.objects.Where(o => o.transform.parent == null).ToArray())
                    Show(go.transform, "");
                break;
            default:
                Console.WriteLine("unknown command: " + line);
                break;
        }
    }

    static GameObject Find(string name)
    {
        // If GameObject.Find misses, the first object in Engine.objects with that name is taken.
        GameObject go = GameObject.Find(name) ?? Engine.objects.FirstOrDefault(o => o.name == name);
        if (go == null) throw new ArgumentException("no object " + name);
        return go;
    }

    /// <summary>"Component" or "Component.field…" on the named object; for a class that is no component,
    /// "Class.member…" starts from its static member and the object is not read.</summary>
    static object Member(string objectName, string path)
    {
        string[] parts = path.Split('.');
        Type type = Engine.FindType(parts[0]);
        // A component type is read from the named object. Any other type starts from a static
        // member, so "x LTUIInterface.instance" gives the singleton, while a bare "LTUIInterface"
        // throws.
        object member = type != null && typeof(Component).IsAssignableFrom(type) ? Find(objectName).GetComponent(type) : null;
        if (type == null || member == null && (parts.Length == 1 || typeof(Component).IsAssignableFrom(type)))
            throw new ArgumentException("no " + parts[0] + " on " + objectName);
        foreach (string name in parts.Skip(1))
        {
            // After the first step, lookups use the runtime type of the value reached so far. The
            // first member with that name is taken, and a missing name throws on the empty array.
            MemberInfo info = (member != null ? member.GetType() : type).GetMember(name, All)[0];
            member = info is FieldInfo ? ((FieldInfo)info).GetValue(member) : ((PropertyInfo)info).GetValue(member);
        }
        return member;
    }

    static object Value(string text, Type type)
    {
        // Delegate parameters get a printing callback: Called for a delegate with no arguments,
        // and Given for one with a single string argument, such as OnGotGameRankCallback.
        if (typeof(Delegate).IsAssignableFrom(type))
            return Delegate.CreateDelegate(type, typeof(Program).GetMethod(type.GetMethod("Invoke").GetParameters().Length == 0 ? "Called" : "Given", BindingFlags.Static | BindingFlags.NonPublic));
        if (type == typeof(GameObject)) return Find(text);
        if (type.IsEnum) return Enum.Parse(type, text, true);
        // The invariant culture makes "1.5" parse the same on every locale.
        return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
    }

    static void Called()
    {
        Console.WriteLine("callback called");
    }

    static void Given(string text)
    {
        Console.WriteLine("callback: " + text);
    }

    static void Show(Transform transform, string indent)
    {
        // Inactive objects and all their children are left out.
        if (!transform.gameObject.activeInHierarchy) return;
        string line = indent + transform.gameObject.name;
        foreach (Component component in transform.gameObject.components)
        {
            if (component is UILabel) line += " \"" + ((UILabel)component).text + "\"";
            if (component is TextMesh) line += " \"" + ((TextMesh)component).text + "\"";
            UISprite sprite = component as UISprite;
            if (sprite != null) line += (sprite.spriteName != "" ? " sprite=" + sprite.spriteName : "") + " width=" + sprite.width;
        }
        // The scale is compared through Vector3.ToString, so a scale such as (1.001, 1, 1) prints
        // as "(1, 1, 1)" and is not shown.
        if (transform.localScale.ToString() != Vector3.one.ToString()) line += " scale=" + transform.localScale;
        Console.WriteLine(line);
        foreach (Transform child in transform.children) Show(child, indent + "  ");
    }
}
