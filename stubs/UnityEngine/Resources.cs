// Stand-in for UnityEngine's Resources, TextAsset and Texture/Texture2D (Unity engine). Assets are files
// under EngineHost.ResourcesPath: .bytes/.txt are TextAssets, .png a blank texture of the image's size,
// .prefab and .asset this stand-in's JSON form of a prefab / a ScriptableObject (see DESIGN.md).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		public byte[] bytes { get; internal set; }
	}

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }

		// A placeholder of the image's size read from a PNG header; 8x8 when the bytes are no PNG.
		internal static Texture2D FromBytes(byte[] data)
		{
			bool png = data != null && data.Length >= 24 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G';
			return png ? new Texture2D(BigEndian(data, 16), BigEndian(data, 20)) : new Texture2D(8, 8);
		}

		static int BigEndian(byte[] d, int i) { return d[i] << 24 | d[i + 1] << 16 | d[i + 2] << 8 | d[i + 3]; }
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
		static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

		public static Object Load(string path, Type type)
		{
			Object asset;
			if (!cache.TryGetValue(path, out asset))
			{
				asset = Read(path);
				if (asset != null) cache[path] = asset;
			}
			if (asset is GameObject go && typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
			return type.IsInstanceOfType(asset) ? asset : null;
		}

		public static void UnloadUnusedAssets() { }

		static Object Read(string path)
		{
			string full = Path.Combine(EngineHost.ResourcesPath, path);
			string dir = Path.GetDirectoryName(full), baseName = Path.GetFileName(full);
			if (!Directory.Exists(dir)) return null;
			string file = Directory.GetFiles(dir, baseName + ".*").FirstOrDefault(f => Path.GetFileName(f) == baseName + Path.GetExtension(f));
			if (file == null) return null;
			switch (Path.GetExtension(file))
			{
				case ".bytes":
				case ".txt":
					return new TextAsset { name = baseName, bytes = File.ReadAllBytes(file) };
				case ".png":
					Texture2D texture = Texture2D.FromBytes(File.ReadAllBytes(file));
					texture.name = baseName;
					return texture;
				case ".prefab":
					return LoadPrefab(file);
				case ".asset":
					using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file)))
					{
						string typeName = doc.RootElement.GetProperty("type").GetString();
						if (FindType(typeName) == null) { Debug.LogError("Unknown asset type " + typeName); return null; }
						ScriptableObject so = ScriptableObject.CreateInstance(FindType(typeName));
						so.name = baseName;
						SetFields(so, doc.RootElement, null);
						return so;
					}
			}
			return null;
		}

		// The tree is built first, then the fields are set, so that paths can point anywhere in it.
		static GameObject LoadPrefab(string file)
		{
			using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file)))
			{
				var fields = new List<KeyValuePair<Component, JsonElement>>();
				GameObject root = Build(doc.RootElement, null, fields);
				foreach (var pair in fields) SetFields(pair.Key, pair.Value, root);
				return root;
			}
		}

		static GameObject Build(JsonElement e, Transform parent, List<KeyValuePair<Component, JsonElement>> fields)
		{
			JsonElement v;
			GameObject go = new GameObject(e.TryGetProperty("name", out v) ? v.GetString() : "GameObject", true);
			if (e.TryGetProperty("active", out v)) go.activeSelf = v.GetBoolean();
			if (e.TryGetProperty("tag", out v)) go.tag = v.GetString();
			if (parent != null) go.transform.SetParentRaw(parent);
			if (e.TryGetProperty("components", out v))
				foreach (JsonElement c in v.EnumerateArray())
				{
					Type type = FindType(c.GetProperty("type").GetString());
					if (type == null) Debug.LogError("Unknown component type " + c.GetProperty("type").GetString());
					else fields.Add(new KeyValuePair<Component, JsonElement>(go.AddComponent(type), c));
				}
			if (e.TryGetProperty("children", out v))
				foreach (JsonElement child in v.EnumerateArray()) Build(child, go.transform, fields);
			return go;
		}

		internal static Type FindType(string name)
		{
			Type found;
			if (types.TryGetValue(name, out found)) return found;
			foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] all;
				try { all = asm.GetTypes(); }
				catch (ReflectionTypeLoadException e) { all = e.Types.Where(t => t != null).ToArray(); }
				found = all.FirstOrDefault(t => typeof(Object).IsAssignableFrom(t) && (t.Name == name || t.FullName == name));
				if (found != null) break;
			}
			return types[name] = found;
		}

		// Sets fields (or, failing a field, a settable property) from a JSON object's members.
		static void SetFields(object target, JsonElement e, GameObject root)
		{
			foreach (JsonProperty p in e.EnumerateObject())
			{
				if (p.Name == "type" && target is Object) continue;
				FieldInfo f = Serializer.Field(target.GetType(), p.Name);
				PropertyInfo prop = f == null ? target.GetType().GetProperty(p.Name) : null;
				if (f != null) f.SetValue(target, Convert(p.Value, f.FieldType, root));
				else if (prop != null && prop.CanWrite) prop.SetValue(target, Convert(p.Value, prop.PropertyType, root));
				else Debug.LogError("No field " + p.Name + " in " + target.GetType().Name);
			}
		}

		static object Convert(JsonElement v, Type t, GameObject root)
		{
			if (v.ValueKind == JsonValueKind.Null) return null;
			if (t == typeof(string)) return v.GetString();
			if (t == typeof(bool)) return v.GetBoolean();
			if (t.IsEnum) return v.ValueKind == JsonValueKind.String ? Enum.Parse(t, v.GetString(), true) : Enum.ToObject(t, v.GetInt32());
			if (t.IsPrimitive) return System.Convert.ChangeType(v.GetDouble(), t);
			if (typeof(Object).IsAssignableFrom(t)) return Reference(v.GetString(), t, root);
			Type element = Serializer.ElementType(t);
			if (element != null)
			{
				IList list = t.IsArray ? Array.CreateInstance(element, v.GetArrayLength()) : (IList)Activator.CreateInstance(t);
				int i = 0;
				foreach (JsonElement item in v.EnumerateArray())
				{
					object value = Convert(item, element, root);
					if (t.IsArray) list[i++] = value; else list.Add(value);
				}
				return list;
			}
			object obj = Serializer.NewInstance(t);
			SetFields(obj, v, root);
			return obj;
		}

		// In a prefab, "path" or "path#Type" inside it ("" is the root); otherwise a Resources path.
		static Object Reference(string value, Type t, GameObject root)
		{
			string[] parts = value.Split('#');
			Transform found = root != null ? root.transform.Find(parts[0]) : null;
			if (found == null) return Load(value, t);
			if (parts.Length > 1) return found.gameObject.GetComponent(FindType(parts[1]) ?? t);
			if (t == typeof(GameObject)) return found.gameObject;
			return found.gameObject.GetComponent(t);
		}
	}
}
