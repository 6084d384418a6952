// The typed commands: what a player's touch and the engine do (frames, buttons, pointer input,
// the back key, typing, the app going to the background, showing an object's state, the language).
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Commands
{
    /// <summary>
    /// Position of the previous Pointer call, kept between commands so that a drag's delta is the
    /// move since the last pointer command; it starts at (0,0).
    /// </summary>
    static Vector2 _lastPointer;

    /// <summary>Runs one command line; false on quit.</summary>
    public static bool Run(string line)
    {
        // At most four words, and the last one keeps the rest of the line with its spaces: "call
        // Box SetName big box" gives w[3] = "big box". Blank lines and lines starting with # do
        // nothing.
        string[] w = line.Trim().Split(new[] { ' ' }, 4, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0 || w[0].StartsWith("#")) return true;
        try
        {
            switch (w[0])
            {
                case "quit": return false;
                case "frames":
                    // A count of zero or less steps nothing. A missing or non-numeric count
                    // throws, and the catch below prints it.
                    for (int i = int.Parse(w[1]); i > 0; i--) Engine.Step();
                    break;
                case "call": Call(Find(w[1]), w[2], w.Length > 3 ? w[3] : null); break;
                case "pointer":
                    // The line is split again without the limit, because a limit of four would
                    // leave "10 20" in "pointer Box drag 10 20" as one word.
                    string[] p = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    Pointer(Find(p[1]), p[2], new Vector2(Number(p[3]), Number(p[4])));
                    break;
                // Any word after "key" is ignored, so the key pressed is always Escape.
                case "key": Input.PressKey(KeyCode.Escape); break;
                case "text":
                    GameObject go = Find(w[1]);
                    // The text is the whole rest of the line after the path. An InputField takes
                    // precedence over a Text; with neither, the null Text throws and the catch
                    // prints the error.
                    string text = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries)[2];
                    if (go.GetComponent<InputField>() != null) go.GetComponent<InputField>().text = text;
                    else go.GetComponent<Text>().text = text;
                    break;
                case "show": Console.WriteLine(Show(w[1])); break;
                // Only "pause" pauses; any other word resumes.
                case "app": Engine.ApplicationPause(w[1] == "pause"); break;
                case "lang":
                    // Only "cn" picks Chinese; any other word picks English.
                    Application.systemLanguage = w[1] == "cn" ? SystemLanguage.ChineseSimplified : SystemLanguage.English;
                    break;
                default: Console.WriteLine("unknown command: " + w[0]); break;
            }
        }
        catch (Exception e)
        {
            // A failing command is printed and the session goes on. A method run through
            // MethodInfo.Invoke throws TargetInvocationException around its own exception, so the
            // inner exception's message is shown.
            Console.WriteLine("error: " + (e is TargetInvocationException ? e.InnerException : e).Message);
        }
        return true;
    }

    /// <summary>
    /// Invariant culture, so "1.5" parses the same whatever the machine's locale.
    /// </summary>
    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    static GameObject Find(string path)
    {
        GameObject go = Engine.Find(path, true);
        // An absent object becomes an error naming its path, which Run prints.
        if (go == null) throw new ArgumentException("no object " + path);
        return go;
    }

    /// <summary>Calls a method of a script on the object, as a button does.</summary>
    public static void Call(GameObject go, string method, string arg)
    {
        // Tries each MonoBehaviour in component order, and within each its classes from the most
        // derived up to MonoBehaviour. Only the first method that fits is invoked.
        foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
            for (Type t = mb.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    ParameterInfo[] ps = m.GetParameters();
                    // A method fits when its name matches and it takes no parameter with no
                    // argument, one optional parameter with no argument, or exactly one parameter
                    // with an argument. Methods with two or more parameters are passed over.
                    if (m.Name != method || ps.Length > 1 || (arg == null && ps.Length == 1 && !ps[0].IsOptional) || (arg != null && ps.Length == 0)) continue;
                    // With no argument, the optional parameter's default value is passed.
                    object[] args = ps.Length == 0 ? null : new[] { arg == null ? ps[0].DefaultValue : Convert(arg, ps[0].ParameterType) };
                    m.Invoke(mb, args);
                    return;
                }
        throw new ArgumentException("no method " + method + " on " + go.name);
    }

    static object Convert(string arg, Type type)
    {
        // int, float and bool are parsed. For an Animator the argument is an object path. Any
        // other type receives the raw string.
        if (type == typeof(int)) return int.Parse(arg);
        if (type == typeof(float)) return Number(arg);
        if (type == typeof(bool)) return bool.Parse(arg);
        if (type == typeof(Animator)) return Find(arg).GetComponent<Animator>();
        return arg;
    }

    /// <summary>A touch at screen pixels: sets the mouse and calls the object's pointer handlers.</summary>
    public static void Pointer(GameObject go, string kind, Vector2 pos)
    {
        // The delta is zero on "down", and otherwise the move from the last pointer: down at
        // (10,10) then drag at (15,12) gives (5,2).
        var data = new PointerEventData { position = pos, delta = kind == "down" ? Vector2.zero : pos - _lastPointer };
        _lastPointer = pos;
        // The mouse counts as held for down and drag, and as released for up and click.
        Input.SetMouse(pos, kind == "down" || kind == "drag");
        // Each component that implements the handler for this kind gets the same data. An unknown
        // kind reaches no handler but still moves the mouse.
        foreach (Component c in go.GetComponents<Component>())
        {
            if (kind == "down" && c is IPointerDownHandler d) d.OnPointerDown(data);
            if (kind == "drag" && c is IDragHandler g) g.OnDrag(data);
            if (kind == "up" && c is IPointerUpHandler u) u.OnPointerUp(data);
            if (kind == "click" && c is IPointerClickHandler k) k.OnPointerClick(data);
        }
    }

    /// <summary>An object's text, image fill, alpha, animator state, active flag and position.</summary>
    public static string Show(string path)
    {
        GameObject go = Find(path);
        // The active flag and position are always shown. Then one part is added for each component
        // the object has, in this fixed order.
        string s = path + ": active=" + go.activeInHierarchy + " position=" + go.transform.position;
        if (go.GetComponent<Text>() != null) s += " text=\"" + go.GetComponent<Text>().text + "\"";
        if (go.GetComponent<InputField>() != null) s += " input=\"" + go.GetComponent<InputField>().text + "\"";
        if (go.GetComponent<Image>() != null) s += " fill=" + go.GetComponent<Image>().fillAmount + " image=" + go.GetComponent<Image>().enabled;
        if (go.GetComponent<CanvasGroup>() != null) s += " alpha=" + go.GetComponent<CanvasGroup>().alpha;
        if (go.GetComponent<Animator>() != null) s += " state=" + go.GetComponent<Animator>().currentState;
        if (go.GetComponent<SpriteRenderer>() != null) s += " sprite=" + go.GetComponent<SpriteRenderer>().sprite + " shown=" + go.GetComponent<SpriteRenderer>().enabled;
        return s;
    }
}
