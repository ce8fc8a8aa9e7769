// The host's part: starts the first scene, then takes one typed command a line on standard input,
// runs it and prints its result.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Commands are: call, get or set, then an object name or -, then Type.Member, then the arguments;
/// touch a b; key KeyCode; wait seconds.
/// </summary>
public static class Program
{
    public static void Main()
    {
        // Register must run before LoadScene, so the sceneLoaded handler is in place to build
        // MainMenu's objects.
        Scenes.Register();
        SceneManager.LoadScene("MainMenu");
        Engine.Run(2 * Engine.FrameTime);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Only a # in the first column marks a comment; an indented # is run as a command and
            // fails as unknown.
            if (line.Trim().Length == 0 || line.StartsWith("#")) continue;
            Console.WriteLine("> " + line);
            try
            {
                // RemoveEmptyEntries keeps repeated spaces from producing empty words.
                Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
            }
            catch (Exception e)
            {
                // Reflection wraps exceptions thrown inside the invoked member in
                // TargetInvocationException, so the inner message is printed; catching here keeps
                // one bad command from ending the loop.
                Console.WriteLine("failed: " + (e is TargetInvocationException ? e.InnerException : e).Message);
            }
        }
    }

    static void Run(string[] words)
    {
        switch (words[0])
        {
            case "call":
            case "get":
            case "set":
                string[] member = words[2].Split('.');
                Type type = FindType(member[0]);
                // A - means a static member with a null target; otherwise the target is the named
                // object's own component whose type name is the part before the dot, or the object
                // itself for GameObject.
                object target = words[1] == "-" ? null : Target(Find(words[1]), member[0]);
                if (words[0] == "call")
                {
                    // Takes the first public method with that name and argument count, so
                    // overloads with the same count resolve to whichever GetMethods lists first.
                    MethodInfo m = type.GetMethods().FirstOrDefault(x => x.Name == member[1] && x.GetParameters().Length == words.Length - 3);
                    if (m == null) throw new ArgumentException(member[0] + " has no method " + member[1] + " with " + (words.Length - 3) + " arguments");
                    object[] args = m.GetParameters().Select((p, i) => Convert(words[i + 3], p.ParameterType)).ToArray();
                    object result = m.Invoke(target, args);
                    Engine.Frame();
                    Console.WriteLine(m.ReturnType == typeof(void) ? "done" : Show(result));
                }
                else
                {
                    // Both lookups see public members only; a field wins over a property.
                    FieldInfo f = type.GetField(member[1]);
                    PropertyInfo p = type.GetProperty(member[1]);
                    if (f == null && p == null) throw new ArgumentException(member[0] + " has no member " + member[1]);
                    if (words[0] == "set")
                    {
                        if (f != null) f.SetValue(target, Convert(words[3], f.FieldType));
                        else p.SetValue(target, Convert(words[3], p.PropertyType));
                    }
                    // After set, the value is read back, so the output shows what was stored after
                    // conversion.
                    Console.WriteLine(Show(f != null ? f.GetValue(target) : p.GetValue(target)));
                }
                break;
            case "touch":
                Console.WriteLine(Touch(Find(words[1]), Find(words[2])) ? "touched" : "no contact");
                Engine.Frame();
                break;
            case "key":
                // The name must match a KeyCode member exactly; the key is held for one frame,
                // then released.
                Engine.Held.Add((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
                Engine.Frame();
                Engine.Held.Clear();
                Console.WriteLine("done");
                break;
            case "wait":
                // Parsed with the current culture, unlike Convert, which uses the invariant one.
                Engine.Run(float.Parse(words[1]));
                Console.WriteLine("done");
                break;
            default:
                throw new ArgumentException("unknown command " + words[0]);
        }
    }

    /// <summary>OnTriggerEnter both ways, as the physics would: both objects active, each with an enabled collider, one a trigger.</summary>
    public static bool Touch(GameObject a, GameObject b)
    {
        Collider ca = a.GetComponentsInChildren<Collider>().FirstOrDefault(c => c.enabled && c.gameObject == a);
        Collider cb = b.GetComponentsInChildren<Collider>().FirstOrDefault(c => c.enabled && c.gameObject == b);
        // Both objects active, a's collider a trigger and b's solid: contact. If neither collider
        // is a trigger, or either object is inactive or lacks an enabled collider on itself, the
        // result is false and no message is sent.
        if (!a.activeInHierarchy || !b.activeInHierarchy || !ca || !cb || !ca.isTrigger && !cb.isTrigger) return false;
        a.SendMessage("OnTriggerEnter", cb);
        b.SendMessage("OnTriggerEnter", ca);
        return true;
    }

    static GameObject Find(string name)
    {
        GameObject go = Scenes.Find(name);
        // The ! test uses Unity's overload, so a destroyed object counts as missing.
        if (!go) throw new ArgumentException("no object " + name);
        return go;
    }

    static Type FindType(string name)
    {
        // Game types come first, so a game type shadows an engine type with the same simple name.
        Type[] types = typeof(QuestManager).Assembly.GetTypes().Concat(typeof(GameObject).Assembly.GetTypes()).ToArray();
        Type type = types.FirstOrDefault(t => t.Name == name);
        if (type == null) throw new ArgumentException("no type " + name);
        return type;
    }

    static object Target(GameObject go, string component)
    {
        if (component == "GameObject") return go;
        // Components on children are excluded, and the match is on the exact runtime type name, so
        // a base class name does not find a subclass.
        Component c = go.GetComponentsInChildren<Component>().FirstOrDefault(x => x.gameObject == go && x.GetType().Name == component);
        if (!c) throw new ArgumentException(go.name + " has no " + component);
        return c;
    }

    static object Convert(string text, Type type)
    {
        if (text == "null") return null;
        if (type == typeof(string[])) return text.Split(',');
        if (type == typeof(Vector2) || type == typeof(Vector3))
        {
            float[] v = text.Split(',').Select(x => float.Parse(x, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
            // Two numbers give a Vector2 and three a Vector3, so "1,2,3" gives (1, 2, 3); parsing
            // is invariant, so the decimal mark is a dot.
            return v.Length == 2 ? (object)new Vector2(v[0], v[1]) : new Vector3(v[0], v[1], v[2]);
        }
        if (type.IsEnum) return Enum.Parse(type, text);
        // Everything else goes through ChangeType, so "3" becomes an int and "true" a bool.
        return System.Convert.ChangeType(text, type, System.Globalization.CultureInfo.InvariantCulture);
    }

    static string Show(object value)
    {
        // Arrays print their elements joined by ", ", so an int[] of 1 and 2 prints "1, 2";
        // concatenating with "" turns null into an empty string.
        return value is Array ? string.Join(", ", ((Array)value).Cast<object>()) : value + "";
    }
}
