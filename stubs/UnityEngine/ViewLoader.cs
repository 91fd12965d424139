// Stand-in for the Unity engine's prefabs and scenes: builds object trees from a plain text view.
// One object a line, tabs give the parent; then the object's name, its component type names,
// and key=value settings: pos and scale of the transform, or a public field or property of a
// component (a vector "x,y,z", a number, a word, a "quoted text", object paths from the root
// separated by commas, or the count of blank meshes or materials for an array of them).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	static class ViewLoader
	{
		static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

		internal static List<GameObject> Build(string text, bool inScene)
		{
			List<GameObject> roots = new List<GameObject>();
			List<GameObject> stack = new List<GameObject>();
			List<KeyValuePair<GameObject, string[]>> settings = new List<KeyValuePair<GameObject, string[]>>();
			foreach (string line in text.Split('\n')) {
				string trimmed = line.Trim();
				if (trimmed.Length == 0 || trimmed.StartsWith("#")) {
					continue;
				}
				int depth = line.Length - line.TrimStart('\t').Length;
				string[] tokens = Tokens(trimmed);
				GameObject go = new GameObject(tokens[0], inScene);
				stack.RemoveRange(depth, stack.Count - depth);
				if (depth > 0) {
					go.transform.parent = stack[depth - 1].transform;
				} else {
					roots.Add(go);
				}
				stack.Add(go);
				foreach (string token in tokens.Skip(1).Where(t => !t.Contains("="))) {
					Component c = go.AddComponent(FindType(token), false);
					if (c is MeshFilter) {
						((MeshFilter)c).mesh = new Mesh { name = go.name };
					}
				}
				settings.Add(new KeyValuePair<GameObject, string[]>(go, tokens.Skip(1).Where(t => t.Contains("=")).ToArray()));
			}
			foreach (KeyValuePair<GameObject, string[]> entry in settings) {
				foreach (string setting in entry.Value) {
					int split = setting.IndexOf('=');
					Set(entry.Key, setting.Substring(0, split), setting.Substring(split + 1), roots);
				}
			}
			if (inScene) {
				foreach (GameObject go in settings.Select(s => s.Key)) {
					foreach (Component c in go.components.ToArray()) {
						EngineHost.Send(c, "Awake");
					}
				}
			} else {
				roots[0].view = text;
			}
			return roots;
		}

		static string[] Tokens(string line)
		{
			List<string> tokens = new List<string>();
			string current = string.Empty;
			bool quoted = false;
			foreach (char ch in line) {
				if (ch == '"') {
					quoted = !quoted;
				} else if (ch == ' ' && !quoted) {
					if (current.Length > 0) {
						tokens.Add(current);
					}
					current = string.Empty;
				} else {
					current += ch;
				}
			}
			if (current.Length > 0) {
				tokens.Add(current);
			}
			return tokens.ToArray();
		}

		static Type FindType(string name)
		{
			Type type;
			if (!types.TryGetValue(name, out type)) {
				IEnumerable<Assembly> loaded = AppDomain.CurrentDomain.GetAssemblies();
				IEnumerable<Assembly> referenced = loaded.SelectMany(a => a.GetReferencedAssemblies()).Select(n => Assembly.Load(n));
				type = loaded.Concat(referenced).SelectMany(a => a.GetTypes()).First(t => t.Name == name && typeof(Component).IsAssignableFrom(t));
				types[name] = type;
			}
			return type;
		}

		static void Set(GameObject go, string key, string value, List<GameObject> roots)
		{
			if (key == "pos") {
				go.transform.localPosition = (Vector3)Convert(typeof(Vector3), value, roots);
				return;
			}
			if (key == "scale") {
				go.transform.localScale = (Vector3)Convert(typeof(Vector3), value, roots);
				return;
			}
			foreach (Component c in go.components) {
				FieldInfo field = c.GetType().GetField(key);
				PropertyInfo property = c.GetType().GetProperty(key);
				if (field != null) {
					field.SetValue(c, Convert(field.FieldType, value, roots));
					return;
				}
				if (property != null && property.CanWrite) {
					property.SetValue(c, Convert(property.PropertyType, value, roots));
					return;
				}
			}
			throw new ArgumentException("No component of " + go.name + " has " + key);
		}

		static object Convert(Type type, string value, List<GameObject> roots)
		{
			if (type == typeof(Vector3)) {
				float[] v = value.Split(',').Select(f => float.Parse(f, CultureInfo.InvariantCulture)).ToArray();
				return new Vector3(v[0], v[1], v[2]);
			}
			if (type.IsEnum) {
				return Enum.Parse(type, value);
			}
			if (type == typeof(Mesh[]) || type == typeof(Material[])) {
				Array blank = Array.CreateInstance(type.GetElementType(), int.Parse(value));
				for (int i = 0; i < blank.Length; i++) {
					Object item = (Object)Activator.CreateInstance(type.GetElementType());
					item.name = type.GetElementType().Name + i;
					blank.SetValue(item, i);
				}
				return blank;
			}
			if (type.IsArray) {
				string[] paths = value.Split(',');
				Array items = Array.CreateInstance(type.GetElementType(), paths.Length);
				for (int i = 0; i < paths.Length; i++) {
					items.SetValue(Convert(type.GetElementType(), paths[i], roots), i);
				}
				return items;
			}
			if (typeof(Object).IsAssignableFrom(type)) {
				string[] names = value.Split('/');
				Transform found = roots.First(r => r.name == names[0]).transform;
				foreach (string name in names.Skip(1)) {
					found = found.FindChild(name);
				}
				return type == typeof(GameObject) ? (object)found.gameObject : found.GetComponent(type);
			}
			return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
		}
	}
}
