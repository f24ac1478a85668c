// Stands in for UnityEngine.Resources: Load reads the plain view files under RootFolder
// (src/Assets/Resources): views (prefabs) in the text format below, pictures, sounds and text.
//
// Resources.Load("A/B") reads the file A/B.<ext> under Resources.RootFolder (names match
// without regard to case, as in Unity):
//   A/B.prefab              a view: a GameObject template, in the format below
//   A/B.png, A/B.jpg        a Texture2D (placeholder art: a small or empty image file)
//   A/B.wav, .ogg, .mp3     a silent AudioClip (placeholder sound)
//   any other extension     a TextAsset (.txt, .bytes, .csv, .json, ...)
//
// View format (UTF-8 text, one item a line; nesting by indentation, 4 spaces a level):
//   # comment
//   object NAME               an object; the first one is the root, an indented object line
//                             is a child of the object line above it
//       active = false        a setting of the object above: active or tag
//       + TYPE                adds a component (type name with its namespace, if any);
//                             "+ Transform" names the object's own transform
//           FIELD = VALUE     sets a field or property of that component (public or not)
// VALUE is one of:
//   12   -0.5               a number
//   "text"                  a string (\" \\ \n escapes)
//   true   false   null
//   Left   Left|Right       an enum member by name, or flags
//   (0, 10, 0)              a struct from the numbers given to its constructor: Vector2/3/4,
//                           Quaternion, Color, Rect, ...
//   [V, V, ...]             an array or a List<T>
//   {F = V, F = V}          a new plain object of the field's type (e.g. an NGUI EventDelegate)
//   &PATH   &PATH:TYPE      an object of this view by its path from the root ("." is the root),
//                           or the component TYPE on it; a component-typed field takes the
//                           component of the field's type. &"PATH" if the path holds , ( ) [ ] { }
//   @RES    @RES:TYPE       another resource by its Resources path (e.g. a view), or the
//                           component TYPE on that view's root
// A loaded view is a template outside the scene: never active, no script of it runs.
// Object.Instantiate copies it into the scene. Example, Prefab/UIDemo.prefab:
//   object UIDemo
//       + UIDemo
//           lbTitle = &Panel/Title
//           m_Count = 3
//           lstItems = [&Panel/Item, &Panel/Item2]
//           goCell = @Prefab/UIDemoCell
//       object Panel
//           + Transform
//               localPosition = (0, 100, 0)
//           object Title
//               + UILabel
//                   text = "Hello"
//           object Item
//               active = false
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    public static class Resources
    {
        private static string s_RootFolder;
        private static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();
        private static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();

        // Default: the first src/Assets/Resources found walking up from the program's folder.
        public static string RootFolder
        {
            get
            {
                if (s_RootFolder == null)
                {
                    for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); d != null && s_RootFolder == null; d = d.Parent)
                    {
                        string p = Path.Combine(d.FullName, "src", "Assets", "Resources");
                        if (Directory.Exists(p))
                        {
                            s_RootFolder = p;
                        }
                    }
                }
                return s_RootFolder;
            }
            set
            {
                s_RootFolder = value;
                s_Cache.Clear();
            }
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        internal static void Clear()
        {
            s_Cache.Clear();
        }

        // The asset at path whose kind fits type (GameObject, Texture2D, AudioClip, TextAsset).
        private static Object Load(string path, Type type)
        {
            string file = FindFile(path, type);
            if (file == null)
            {
                return null;
            }
            Object asset;
            if (!s_Cache.TryGetValue(file, out asset))
            {
                if (Path.GetExtension(file).ToLowerInvariant() == ".prefab")
                {
                    ViewReader reader = new ViewReader(file);
                    asset = reader.BuildTree();
                    s_Cache[file] = asset;
                    reader.ApplyValues();
                }
                else
                {
                    asset = MakeAsset(Path.GetFileNameWithoutExtension(file), Path.GetExtension(file), File.ReadAllBytes(file));
                    s_Cache[file] = asset;
                }
            }
            return asset;
        }

        // The asset kind of a file extension: Texture2D, AudioClip or TextAsset (.prefab: GameObject).
        private static Type KindOf(string extension)
        {
            switch (extension.ToLowerInvariant())
            {
                case ".prefab":
                    return typeof(GameObject);
                case ".png":
                case ".jpg":
                    return typeof(Texture2D);
                case ".wav":
                case ".ogg":
                case ".mp3":
                    return typeof(AudioClip);
                default:
                    return typeof(TextAsset);
            }
        }

        internal static Object MakeAsset(string name, string extension, byte[] bytes)
        {
            Type kind = KindOf(extension);
            if (kind == typeof(Texture2D))
            {
                Texture2D texture = new Texture2D(0, 0);
                texture.name = name;
                texture.LoadImage(bytes);
                return texture;
            }
            if (kind == typeof(AudioClip))
            {
                return AudioClip.Create(name, 0, 1, 44100, false, false);
            }
            return new TextAsset(name, bytes);
        }

        // Finds root/path.<ext> of a kind that fits type, matching names without regard to case.
        private static string FindFile(string path, Type type)
        {
            string dir = RootFolder;
            if (dir == null)
            {
                return null;
            }
            string[] parts = path.Replace('\\', '/').Split('/');
            for (int i = 0; i < parts.Length - 1; i++)
            {
                dir = Match(Directory.Exists(dir) ? Directory.GetDirectories(dir) : new string[0], parts[i]);
                if (dir == null)
                {
                    return null;
                }
            }
            List<string> files = new List<string>(Directory.Exists(dir) ? Directory.GetFiles(dir) : new string[0]);
            files.Sort(StringComparer.Ordinal);
            foreach (string f in files)
            {
                if (string.Equals(Path.GetFileNameWithoutExtension(f), parts[parts.Length - 1], StringComparison.OrdinalIgnoreCase)
                    && type.IsAssignableFrom(KindOf(Path.GetExtension(f))))
                {
                    return f;
                }
            }
            return null;
        }

        private static string Match(string[] entries, string name)
        {
            foreach (string e in entries)
            {
                if (string.Equals(Path.GetFileName(e), name, StringComparison.OrdinalIgnoreCase))
                {
                    return e;
                }
            }
            return null;
        }

        // A type by its full name (the game's scripts are in the global namespace) in any assembly
        // loaded beside the engine; engine types also by their short name.
        internal static Type FindType(string name)
        {
            Type t;
            if (s_Types.TryGetValue(name, out t))
            {
                return t;
            }
            foreach (Assembly a in System.Runtime.Loader.AssemblyLoadContext.GetLoadContext(typeof(Resources).Assembly).Assemblies)
            {
                t = a.GetType(name) ?? a.GetType("UnityEngine." + name);
                if (t != null)
                {
                    s_Types[name] = t;
                    return t;
                }
            }
            return null;
        }

        // Reads one view file: first the object tree and components, then the values (which may
        // point anywhere in the tree, or at other resources).
        private sealed class ViewReader
        {
            private sealed class Assignment
            {
                public object Target;
                public string Member;
                public string Value;
                public int Line;
            }

            private readonly string m_File;
            private readonly List<Assignment> m_Assignments = new List<Assignment>();
            private GameObject m_Root;
            private string m_Text;
            private int m_Pos;
            private int m_Line;

            public ViewReader(string file)
            {
                m_File = file;
            }

            private FormatException Error(string message)
            {
                return new FormatException(m_File + ":" + m_Line + ": " + message);
            }

            public GameObject BuildTree()
            {
                string[] lines = File.ReadAllLines(m_File);
                Stack<KeyValuePair<int, GameObject>> objects = new Stack<KeyValuePair<int, GameObject>>();
                object component = null;
                int componentIndent = -1;
                for (int n = 0; n < lines.Length; n++)
                {
                    m_Line = n + 1;
                    string text = lines[n].Trim();
                    if (text.Length == 0 || text.StartsWith("#"))
                    {
                        continue;
                    }
                    int indent = lines[n].Length - lines[n].TrimStart().Length;
                    if (component != null && indent > componentIndent)
                    {
                        AddAssignment(component, text);
                        continue;
                    }
                    component = null;
                    while (objects.Count > 0 && objects.Peek().Key >= indent)
                    {
                        objects.Pop();
                    }
                    GameObject owner = objects.Count > 0 ? objects.Peek().Value : null;
                    if (text.StartsWith("object "))
                    {
                        GameObject go = new GameObject(text.Substring(7).Trim(), true);
                        if (owner != null)
                        {
                            go.m_Transform.m_Parent = owner.m_Transform;
                            owner.m_Transform.m_Children.Add(go.m_Transform);
                        }
                        else if (m_Root != null)
                        {
                            throw Error("a view has one root object");
                        }
                        else
                        {
                            m_Root = go;
                        }
                        objects.Push(new KeyValuePair<int, GameObject>(indent, go));
                    }
                    else if (owner == null)
                    {
                        throw Error("expected 'object NAME'");
                    }
                    else if (text.StartsWith("+ "))
                    {
                        string typeName = text.Substring(2).Trim();
                        Type type = FindType(typeName);
                        if (type == null || !typeof(Component).IsAssignableFrom(type))
                        {
                            throw Error("no component type " + typeName);
                        }
                        if (type == typeof(Transform))
                        {
                            component = owner.m_Transform;
                        }
                        else
                        {
                            Component c = (Component)Activator.CreateInstance(type, true);
                            owner.Attach(c);
                            component = c;
                        }
                        componentIndent = indent;
                    }
                    else
                    {
                        AddAssignment(owner, text);
                    }
                }
                if (m_Root == null)
                {
                    throw Error("no object in the view");
                }
                return m_Root;
            }

            private void AddAssignment(object target, string text)
            {
                int eq = text.IndexOf('=');
                if (eq <= 0)
                {
                    throw Error("expected 'NAME = VALUE'");
                }
                m_Assignments.Add(new Assignment { Target = target, Member = text.Substring(0, eq).Trim(), Value = text.Substring(eq + 1).Trim(), Line = m_Line });
            }

            public void ApplyValues()
            {
                foreach (Assignment a in m_Assignments)
                {
                    m_Line = a.Line;
                    m_Text = a.Value;
                    m_Pos = 0;
                    GameObject go = a.Target as GameObject;
                    if (go != null)
                    {
                        switch (a.Member)
                        {
                            case "active":
                                go.m_ActiveSelf = (bool)ReadValue(typeof(bool));
                                break;
                            case "tag":
                                go.tag = (string)ReadValue(typeof(string));
                                break;
                            default:
                                throw Error("an object has only the settings active and tag");
                        }
                    }
                    else
                    {
                        SetMember(a.Target, a.Member);
                    }
                    SkipSpaces();
                    if (m_Pos < m_Text.Length)
                    {
                        throw Error("unexpected text after the value: " + m_Text.Substring(m_Pos));
                    }
                }
            }

            // Reads a value for the named field or property of target and sets it.
            private void SetMember(object target, string member)
            {
                for (Type t = target.GetType(); t != null; t = t.BaseType)
                {
                    const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                    FieldInfo f = t.GetField(member, flags);
                    if (f != null)
                    {
                        f.SetValue(target, ReadValue(f.FieldType));
                        return;
                    }
                    PropertyInfo p = t.GetProperty(member, flags);
                    if (p != null && p.CanWrite)
                    {
                        p.SetValue(target, ReadValue(p.PropertyType));
                        return;
                    }
                }
                throw Error(target.GetType().Name + " has no field or property " + member);
            }

            private void SkipSpaces()
            {
                while (m_Pos < m_Text.Length && char.IsWhiteSpace(m_Text[m_Pos]))
                {
                    m_Pos++;
                }
            }

            private char Peek()
            {
                SkipSpaces();
                return m_Pos < m_Text.Length ? m_Text[m_Pos] : '\0';
            }

            private void Expect(char c)
            {
                if (Peek() != c)
                {
                    throw Error("expected '" + c + "' in " + m_Text);
                }
                m_Pos++;
            }

            private object ReadValue(Type type)
            {
                char c = Peek();
                if (c == '"')
                {
                    return ReadString();
                }
                if (c == '[')
                {
                    return ReadList(type);
                }
                if (c == '(')
                {
                    return ReadStruct(type);
                }
                if (c == '{')
                {
                    return ReadObject(type);
                }
                if (c == '&' || c == '@')
                {
                    m_Pos++;
                    string path = Peek() == '"' ? ReadString() : ReadToken(":");
                    string typeName = null;
                    if (Peek() == ':')
                    {
                        m_Pos++;
                        typeName = ReadToken("");
                    }
                    return c == '&' ? Reference(path, typeName, type) : Resource(path, typeName, type);
                }
                return Scalar(ReadToken(""), type);
            }

            private string ReadToken(string stops)
            {
                SkipSpaces();
                int start = m_Pos;
                while (m_Pos < m_Text.Length && ",)]}".IndexOf(m_Text[m_Pos]) < 0 && stops.IndexOf(m_Text[m_Pos]) < 0)
                {
                    m_Pos++;
                }
                return m_Text.Substring(start, m_Pos - start).Trim();
            }

            private string ReadString()
            {
                Expect('"');
                StringBuilder sb = new StringBuilder();
                while (m_Pos < m_Text.Length && m_Text[m_Pos] != '"')
                {
                    char ch = m_Text[m_Pos++];
                    if (ch == '\\' && m_Pos < m_Text.Length)
                    {
                        ch = m_Text[m_Pos++];
                        ch = ch == 'n' ? '\n' : ch;
                    }
                    sb.Append(ch);
                }
                Expect('"');
                return sb.ToString();
            }

            private object Scalar(string token, Type type)
            {
                if (token == "null")
                {
                    return null;
                }
                try
                {
                    if (type == typeof(string))
                    {
                        return token;
                    }
                    if (type.IsEnum)
                    {
                        return Enum.Parse(type, token.Replace('|', ','));
                    }
                    return Convert.ChangeType(token, type, CultureInfo.InvariantCulture);
                }
                catch (Exception e) when (e is FormatException || e is ArgumentException || e is InvalidCastException || e is OverflowException)
                {
                    throw Error("'" + token + "' is not a " + type.Name);
                }
            }

            private object ReadList(Type type)
            {
                Type element = type.IsArray ? type.GetElementType() : (type.IsGenericType ? type.GetGenericArguments()[0] : null);
                if (element == null)
                {
                    throw Error(type.Name + " is not an array or a list");
                }
                List<object> items = new List<object>();
                Expect('[');
                while (Peek() != ']')
                {
                    items.Add(ReadValue(element));
                    if (Peek() != ',')
                    {
                        break;
                    }
                    m_Pos++;
                }
                Expect(']');
                if (type.IsArray)
                {
                    Array array = Array.CreateInstance(element, items.Count);
                    for (int i = 0; i < items.Count; i++)
                    {
                        array.SetValue(items[i], i);
                    }
                    return array;
                }
                IList list = (IList)Activator.CreateInstance(type);
                foreach (object item in items)
                {
                    list.Add(item);
                }
                return list;
            }

            private object ReadStruct(Type type)
            {
                List<string> numbers = new List<string>();
                Expect('(');
                while (Peek() != ')')
                {
                    numbers.Add(ReadToken(""));
                    if (Peek() != ',')
                    {
                        break;
                    }
                    m_Pos++;
                }
                Expect(')');
                foreach (ConstructorInfo ctor in type.GetConstructors())
                {
                    ParameterInfo[] ps = ctor.GetParameters();
                    if (ps.Length == numbers.Count)
                    {
                        object[] args = new object[ps.Length];
                        for (int i = 0; i < ps.Length; i++)
                        {
                            args[i] = Scalar(numbers[i], ps[i].ParameterType);
                        }
                        return ctor.Invoke(args);
                    }
                }
                throw Error(type.Name + " has no constructor of " + numbers.Count + " numbers");
            }

            private object ReadObject(Type type)
            {
                ConstructorInfo ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                object obj = ctor != null ? ctor.Invoke(null) : Activator.CreateInstance(type);
                Expect('{');
                while (Peek() != '}')
                {
                    string member = ReadToken("=");
                    Expect('=');
                    SetMember(obj, member);
                    if (Peek() != ',')
                    {
                        break;
                    }
                    m_Pos++;
                }
                Expect('}');
                return obj;
            }

            private object Reference(string path, string typeName, Type type)
            {
                Transform t = path == "." || path.Length == 0 ? m_Root.m_Transform : m_Root.m_Transform.Find(path);
                if (t == null)
                {
                    throw Error("no object " + path + " in the view");
                }
                return Part(t.gameObject, typeName, type, path);
            }

            private object Resource(string path, string typeName, Type type)
            {
                bool wantsObject = typeName != null || typeof(Component).IsAssignableFrom(type) || type == typeof(GameObject);
                Object asset = Load(path, wantsObject ? typeof(GameObject) : (typeof(Object).IsAssignableFrom(type) ? type : typeof(Object)));
                if (asset == null)
                {
                    throw Error("no resource " + path);
                }
                return asset is GameObject ? Part((GameObject)asset, typeName, type, path) : asset;
            }

            // The object itself, or its component named by typeName or by the field's type.
            private object Part(GameObject go, string typeName, Type type, string path)
            {
                Type wanted = typeName != null ? FindType(typeName) : (typeof(Component).IsAssignableFrom(type) ? type : null);
                if (typeName != null && wanted == null)
                {
                    throw Error("no component type " + typeName);
                }
                if (wanted == null)
                {
                    return go;
                }
                Component c = go.GetComponent(wanted);
                if (c == null)
                {
                    throw Error(path + " has no " + wanted.Name);
                }
                return c;
            }
        }
    }
}
