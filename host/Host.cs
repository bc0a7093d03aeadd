// host/: does Unity's part for the game's scripts. Builds the scenes (Scenes.cs), runs frames of 1/30 s on the
// stand-in's clock, and reads typed commands from standard input, one a line, until the input ends:
//   click OBJECT METHOD [ARG...]   set TYPE.MEMBER VALUE   call TYPE.METHOD [ARG...]   wait SECONDS   show [OBJECT]
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Host
{
    const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

    public static void Main()
    {
        Start();
        string line;
        while ((line = Console.ReadLine()) != null) Console.Write(Run(line));
    }

    // Registers the scenes in build order and loads the first.
    public static void Start()
    {
        if (SceneManager.scenes.Count == 0)
        {
            SceneManager.Register("startScene", Scenes.StartScene);
            SceneManager.Register("battleScene", Scenes.BattleScene);
        }
        SceneManager.LoadScene(0);
        Engine.Frame();
        Engine.Frame();
    }

    // Runs one command, then one frame; returns what it prints.
    public static string Run(string line)
    {
        string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return string.Empty;
        string output = string.Empty;
        try
        {
            output = Do(words[0], words.Skip(1).ToArray());
        }
        catch (Exception e)
        {
            if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            output = e.GetType().Name + ": " + e.Message + "\n";
        }
        Engine.Frame();
        return output;
    }

    static string Do(string command, string[] args)
    {
        switch (command)
        {
            case "click":
                GameObject go = Find(args[0]);
                object target = new object[] { go }.Concat(go.components).First(o => o.GetType().GetMethods(All).Any(m => m.Name == args[1]));
                Invoke(target.GetType(), target, args[1], args.Skip(2).ToArray());
                return string.Empty;
            case "set":
                SetMember(args[0], args[1]);
                return string.Empty;
            case "call":
                Type type = TypeOf(args[0]);
                Invoke(type, InstanceOf(type), args[0].Split('.')[1], args.Skip(1).ToArray());
                return string.Empty;
            case "wait":
                int frames = (int)Math.Round(double.Parse(args[0], CultureInfo.InvariantCulture) / Engine.frameTime);
                for (int i = 0; i < frames; i++) Engine.Frame();
                return string.Empty;
            case "show":
                StringBuilder text = new StringBuilder();
                foreach (GameObject root in args.Length > 0 ? new List<GameObject> { Find(args[0]) } : Engine.roots.ToList()) Show(root, 0, text);
                return text.ToString();
            default:
                throw new ArgumentException("unknown command " + command);
        }
    }

    // NAME, or NAME#N for the Nth object of that name in show's order; active or not.
    public static GameObject Find(string name)
    {
        string[] parts = name.Split('#');
        int n = parts.Length > 1 ? int.Parse(parts[1]) : 1;
        GameObject go = Engine.All().Where(g => g.name == parts[0]).Skip(n - 1).FirstOrDefault();
        if (go == null) throw new ArgumentException("no object " + name);
        return go;
    }

    static Type TypeOf(string path)
    {
        string name = path.Split('.')[0];
        return typeof(Host).Assembly.GetTypes().First(t => t.Name == name);
    }

    static object InstanceOf(Type type)
    {
        FieldInfo field = type.GetField("Instance", All);
        PropertyInfo property = type.GetProperty("Instance", All);
        return field != null ? field.GetValue(null) : property != null ? property.GetValue(null) : null;
    }

    static void SetMember(string path, string value)
    {
        Type type = TypeOf(path);
        string name = path.Split('.')[1];
        FieldInfo field = type.GetField(name, All);
        if (field != null)
        {
            field.SetValue(field.IsStatic ? null : InstanceOf(type), Convert(value, field.FieldType));
            return;
        }
        PropertyInfo property = type.GetProperty(name, All);
        property.SetValue(property.GetMethod.IsStatic ? null : InstanceOf(type), Convert(value, property.PropertyType));
    }

    // Tries the overloads with as many parameters as there are arguments, those taking text last.
    static void Invoke(Type type, object target, string name, string[] args)
    {
        IEnumerable<MethodInfo> methods = type.GetMethods(All).Where(m => m.Name == name && m.GetParameters().Length == args.Length)
            .OrderBy(m => m.GetParameters().Count(p => p.ParameterType == typeof(string)));
        foreach (MethodInfo method in methods)
        {
            object[] values;
            try
            {
                values = method.GetParameters().Select((p, i) => Convert(args[i], p.ParameterType)).ToArray();
            }
            catch (Exception)
            {
                continue;
            }
            method.Invoke(method.IsStatic ? null : target, values);
            return;
        }
        throw new ArgumentException("no method " + name + " with " + args.Length + " arguments on " + type.Name);
    }

    // A number, true/false, text, an enum member, or the name of an object whose component of that type is passed.
    static object Convert(string value, Type type)
    {
        if (type == typeof(string)) return value;
        if (type.IsEnum) return Enum.Parse(type, value);
        if (type == typeof(GameObject)) return Find(value);
        if (typeof(Component).IsAssignableFrom(type))
        {
            Component c = Find(value).GetComponent(type);
            if (c == null) throw new ArgumentException(value + " has no " + type.Name);
            return c;
        }
        return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
    }

    // The active objects, two spaces a level: the name, a label's text in quotes, a sprite's name in
    // [brackets], a texture's name in <angles>.
    static void Show(GameObject go, int level, StringBuilder text)
    {
        if (!go.activeInHierarchy) return;
        text.Append(new string(' ', level * 2)).Append(go.name);
        UILabel label = go.GetComponent<UILabel>();
        if (label) text.Append(" \"").Append((label.text ?? string.Empty).Replace("\n", "\\n")).Append('"');
        UISprite sprite = go.GetComponent<UISprite>();
        if (sprite) text.Append(" [").Append(sprite.spriteName).Append(']');
        UITexture texture = go.GetComponent<UITexture>();
        if (texture) text.Append(" <").Append(texture.mainTexture ? texture.mainTexture.name : string.Empty).Append('>');
        text.Append('\n');
        for (int i = 0; i < go.transform.childCount; i++) Show(go.transform.GetChild(i).gameObject, level + 1, text);
    }
}
