// Stands in for the Unity engine: its serialization rules, used to fill assets and prefabs from JSON and to copy objects in Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
	internal static class Serializer
	{
		/// <summary>
		/// Nested plain classes stop at seven levels here, where Unity's serializer stops at ten.
		/// </summary>
		private const int MaxDepth = 7;
		private static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
		private static readonly Dictionary<string, Type> typeCache = new Dictionary<string, Type>();
		/// <summary>
		/// Only these five engine structs count as plain values here; Unity also serializes other
		/// built-in types such as Rect, Color32, LayerMask and AnimationCurve.
		/// </summary>
		private static readonly HashSet<Type> engineValues = new HashSet<Type> { typeof(Vector2), typeof(Vector3), typeof(Quaternion), typeof(Color), typeof(Bounds) };
		private static readonly HashSet<Type> engineBases = new HashSet<Type> { typeof(object), typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(ScriptableObject) };

		#region Rules

		/// Whether Unity serializes a field of this type.
		internal static bool IsSerializable(Type type)
		{
			if (type.IsPrimitive || type == typeof(string) || type.IsEnum || engineValues.Contains(type)) return true;
			if (typeof(Object).IsAssignableFrom(type)) return true;
			Type element = ElementType(type);
			if (element != null) return ElementType(element) == null && IsSerializable(element);
			if (type.IsAbstract || type.IsInterface || typeof(Delegate).IsAssignableFrom(type)) return false;
			if (type.Namespace != null && type.Namespace.StartsWith("System")) return false;
			return type.IsDefined(typeof(SerializableAttribute), false);
		}

		private static Type ElementType(Type type)
		{
			if (type.IsArray && type.GetArrayRank() == 1) return type.GetElementType();
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) return type.GetGenericArguments()[0];
			return null;
		}

		/// The fields Unity serializes: public or [SerializeField], not static, const, readonly or [NonSerialized], of a serializable type.
		internal static FieldInfo[] Fields(Type type)
		{
			if (fieldCache.TryGetValue(type, out FieldInfo[] fields)) return fields;
			List<FieldInfo> list = new List<FieldInfo>();
			for (Type t = type; t != null && !engineBases.Contains(t); t = t.BaseType)
			{
				list.InsertRange(0, t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(f => !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && IsSerializable(f.FieldType)));
			}
			fields = list.ToArray();
			fieldCache[type] = fields;
			return fields;
		}

		internal static object Create(Type type)
		{
			if (type.IsValueType || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
				return Activator.CreateInstance(type, true);
			return RuntimeHelpers.GetUninitializedObject(type);
		}

		/// Gives every serialized field the value Unity's serializer would: no null strings, lists or serializable classes.
		internal static void Normalize(object target, int depth = 0)
		{
			foreach (FieldInfo field in Fields(target.GetType()))
			{
				Type type = field.FieldType;
				object value = field.GetValue(target);
				if (value == null)
				{
					if (type == typeof(string)) value = string.Empty;
					else if (type.IsArray) value = Array.CreateInstance(type.GetElementType(), 0);
					else if (ElementType(type) != null) value = Create(type);
					else if (!typeof(Object).IsAssignableFrom(type) && !type.IsValueType && depth < MaxDepth) value = Create(type);
					else continue;
					field.SetValue(target, value);
				}
				if (value is IList list && !(value is Array && type.GetElementType().IsValueType))
				{
					// A null element of a list or array stays null here; Unity's serializer has no
					// null for a plain serializable class and would give that element a fresh
					// instance.
					foreach (object element in list)
						if (element != null && IsPlainClass(element.GetType()) && depth < MaxDepth) Normalize(element, depth + 1);
				}
				else if (IsPlainClass(type) && depth < MaxDepth) Normalize(value, depth + 1);
			}
		}

		private static bool IsPlainClass(Type type)
		{
			return !type.IsValueType && type != typeof(string) && !typeof(Object).IsAssignableFrom(type) && ElementType(type) == null;
		}

		#endregion

		#region Copy

		/// Copies the serialized fields from one object to another, deep, pointing references through remap.
		internal static void CopyFields(object source, object target, Func<Object, Object> remap, int depth = 0)
		{
			foreach (FieldInfo field in Fields(source.GetType()))
				field.SetValue(target, CopyValue(field.GetValue(source), field.FieldType, remap, depth));
		}

		private static object CopyValue(object value, Type type, Func<Object, Object> remap, int depth)
		{
			if (value == null) return null;
			if (value is Object reference) return remap(reference);
			if (type.IsPrimitive || type == typeof(string) || type.IsEnum || engineValues.Contains(type)) return value;
			Type element = ElementType(type);
			if (element != null)
			{
				IList source = (IList)value;
				IList copy = type.IsArray ? Array.CreateInstance(element, source.Count) : (IList)Activator.CreateInstance(type);
				for (int i = 0; i < source.Count; i++)
				{
					object item = CopyValue(source[i], element, remap, depth + 1);
					if (type.IsArray) copy[i] = item;
					else copy.Add(item);
				}
				return copy;
			}
			if (depth >= MaxDepth * 2) return null;
			object result = Create(type);
			CopyFields(value, result, remap, depth + 1);
			return result;
		}

		#endregion

		#region JSON

		internal static Type FindType(string name)
		{
			if (typeCache.TryGetValue(name, out Type type)) return type;
			type = AppDomain.CurrentDomain.GetAssemblies()
				.SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); } })
				.Where(t => t.FullName == name || t.Name == name)
				.OrderBy(t => t.FullName == name ? 0 : 1)
				.FirstOrDefault(t => typeof(Object).IsAssignableFrom(t));
			if (type == null) throw new TypeLoadException(string.Format("No Unity object type named '{0}'.", name));
			typeCache[name] = type;
			return type;
		}

		internal static ScriptableObject LoadScriptableObject(JObject json, string name, Action<Object> register, string path)
		{
			ScriptableObject asset = (ScriptableObject)Create(FindType((string)json["$type"]));
			asset.name = name;
			register(asset);
			Populate(asset, json, null, path);
			Normalize(asset);
			return asset;
		}

		internal static GameObject LoadPrefab(JObject json, string name, Action<Object> register, string path)
		{
			List<(Component, JObject)> fill = new List<(Component, JObject)>();
			GameObject root = BuildObject(json, name, null, fill, path);
			register(root);
			foreach ((Component component, JObject data) in fill)
			{
				Populate(component, data, root, path);
				Normalize(component);
			}
			return root;
		}

		private static GameObject BuildObject(JObject json, string defaultName, Transform parent, List<(Component, JObject)> fill, string path)
		{
			GameObject gameObject = new GameObject((string)json["name"] ?? defaultName, true);
			if (json["layer"] != null) gameObject.layer = (int)json["layer"];
			if (!string.IsNullOrEmpty((string)json["tag"])) gameObject.tag = (string)json["tag"];
			if (parent != null) gameObject.transform.SetParent(parent, false);
			if (json["active"] != null) gameObject.SetActive((bool)json["active"]);
			if (json["transform"] is JObject transform)
			{
				Transform t = gameObject.transform;
				if (transform["localPosition"] != null) t.localPosition = (Vector3)Read(transform["localPosition"], typeof(Vector3), Vector3.zero, null, path);
				if (transform["localEulerAngles"] != null) t.localEulerAngles = (Vector3)Read(transform["localEulerAngles"], typeof(Vector3), Vector3.zero, null, path);
				if (transform["localScale"] != null) t.localScale = (Vector3)Read(transform["localScale"], typeof(Vector3), Vector3.one, null, path);
			}
			if (json["components"] is JArray components)
				foreach (JObject data in components.Cast<JObject>())
				{
					Component component = (Component)Create(FindType((string)data["$type"]));
					gameObject.AttachComponent(component);
					fill.Add((component, data));
				}
			if (json["children"] is JArray children)
				foreach (JObject child in children.Cast<JObject>()) BuildObject(child, "GameObject", gameObject.transform, fill, path);
			return gameObject;
		}

		/// Sets the serialized fields named in the JSON object; a field absent from it keeps its initializer.
		private static void Populate(object target, JObject json, GameObject root, string path)
		{
			FieldInfo[] fields = Fields(target.GetType());
			foreach (JProperty property in json.Properties())
			{
				if (property.Name.StartsWith("$")) continue;
				if (property.Name == "enabled" && target is Behaviour behaviour)
				{
					behaviour.enabled = (bool)property.Value;
					continue;
				}
				FieldInfo field = fields.FirstOrDefault(f => f.Name == property.Name);
				// A JSON key with no matching serialized field throws here, whereas Unity quietly
				// drops serialized data that no field takes.
				if (field == null)
					throw new FormatException(string.Format("Resources/{0}: {1} has no serialized field '{2}'.", path, target.GetType().Name, property.Name));
				field.SetValue(target, Read(property.Value, field.FieldType, field.GetValue(target), root, path));
			}
		}

		private static object Read(JToken token, Type type, object existing, GameObject root, string path)
		{
			if (token == null || token.Type == JTokenType.Null) return type.IsValueType ? Activator.CreateInstance(type) : null;
			if (type == typeof(string)) return (string)token;
			if (type.IsEnum) return token.Type == JTokenType.String ? Enum.Parse(type, (string)token) : Enum.ToObject(type, (long)token);
			if (type.IsPrimitive) return token.ToObject(type);
			if (typeof(Object).IsAssignableFrom(type)) return Reference((JObject)token, type, root, path);
			Type element = ElementType(type);
			if (element != null)
			{
				JArray array = (JArray)token;
				IList list = type.IsArray ? Array.CreateInstance(element, array.Count) : (IList)Activator.CreateInstance(type);
				for (int i = 0; i < array.Count; i++)
				{
					object item = Read(array[i], element, null, root, path);
					if (type.IsArray) list[i] = item;
					else list.Add(item);
				}
				return list;
			}
			object value = existing ?? Create(type);
			if (type.IsValueType)
			{
				foreach (JProperty property in ((JObject)token).Properties())
				{
					FieldInfo field = type.GetField(property.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
					if (field != null) field.SetValue(value, Read(property.Value, field.FieldType, field.GetValue(value), root, path));
					else type.GetProperty(property.Name).SetValue(value, Read(property.Value, type.GetProperty(property.Name).PropertyType, null, root, path));
				}
				return value;
			}
			Populate(value, (JObject)token, root, path);
			return value;
		}

		/// {"$asset": path}, {"$ref": child path in the same prefab} or {"$blank": name}; "$type" names the component wanted when the field's type is a base of it.
		private static Object Reference(JObject token, Type type, GameObject root, string path)
		{
			if (token["$type"] != null) type = FindType((string)token["$type"]);
			if (token["$asset"] != null)
			{
				string assetPath = (string)token["$asset"];
				Object asset = Resources.Load(assetPath, type);
				if (asset == null) throw new FormatException(string.Format("Resources/{0}: no {1} at '{2}'.", path, type.Name, assetPath));
				return asset;
			}
			if (token["$ref"] != null)
			{
				string childPath = (string)token["$ref"];
				Transform target = root == null ? null : childPath.Length == 0 ? root.transform : root.transform.Find(childPath);
				Object found = target == null ? null : type == typeof(GameObject) ? target.gameObject : type == typeof(Object) ? (Object)target.gameObject : target.GetComponent(type);
				if (found == null) throw new FormatException(string.Format("Resources/{0}: no {1} at '{2}'.", path, type.Name, childPath));
				return found;
			}
			if (token["$blank"] != null)
			{
				Type blankType = type.IsAbstract || type == typeof(Object) ? typeof(Texture) : type;
				Object blank = (Object)Create(blankType);
				blank.name = (string)token["$blank"];
				return blank;
			}
			throw new FormatException(string.Format("Resources/{0}: a reference needs $asset, $ref or $blank.", path));
		}

		#endregion
	}

	/// Instantiate: clones a GameObject tree with every component's serialized fields, or an asset.
	internal static class Cloner
	{
		internal static Object Instantiate(Object original, Transform parent)
		{
			if (original is GameObject gameObject) return CloneTree(gameObject, parent, null);
			if (original is Component component)
			{
				Dictionary<Object, Object> map = new Dictionary<Object, Object>();
				CloneTree(component.gameObject, parent, map);
				return map[component];
			}
			if (original is ScriptableObject)
			{
				ScriptableObject copy = (ScriptableObject)Serializer.Create(original.GetType());
				Serializer.CopyFields(original, copy, o => o);
				Serializer.Normalize(copy);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			// MemberwiseClone also copies the readonly instanceId, so the clone gives the same
			// GetHashCode as its original; in Unity every instantiated object gets its own
			// instance ID.
			Object clone = (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
			clone.name = original.name + "(Clone)";
			return clone;
		}

		private static GameObject CloneTree(GameObject original, Transform parent, Dictionary<Object, Object> map)
		{
			map = map ?? new Dictionary<Object, Object>();
			List<(Component, Component)> pairs = new List<(Component, Component)>();
			GameObject root = CloneObject(original, null, map, pairs);
			root.name = original.name + "(Clone)";
			foreach ((Component source, Component target) in pairs)
			{
				Serializer.CopyFields(source, target, o => map.TryGetValue(o, out Object c) ? c : o);
				Serializer.Normalize(target);
				if (source is Behaviour behaviour) ((Behaviour)target).enabled = behaviour.enabled;
			}
			foreach (Object clone in map.Values) if (clone is GameObject g) g.isAsset = false;
			if (parent != null) root.transform.SetParent(parent, false);
			else
			{
				EngineLoop.AddRoot(root);
				root.RefreshActivation();
			}
			return root;
		}

		private static GameObject CloneObject(GameObject source, Transform parent, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
		{
			GameObject clone = new GameObject(source.name, true) { layer = source.layer, tag = source.tag };
			if (parent != null) clone.transform.SetParent(parent, false);
			clone.SetActive(source.activeSelf);
			clone.transform.localPosition = source.transform.localPosition;
			clone.transform.localRotation = source.transform.localRotation;
			if (source.transform.localEulerAngles != clone.transform.localEulerAngles) clone.transform.localEulerAngles = source.transform.localEulerAngles;
			clone.transform.localScale = source.transform.localScale;
			map[source] = clone;
			map[source.transform] = clone.transform;
			foreach (Component component in source.components.Skip(1))
			{
				Component copy = (Component)Serializer.Create(component.GetType());
				clone.AttachComponent(copy);
				map[component] = copy;
				pairs.Add((component, copy));
			}
			foreach (Transform child in source.transform.children) CloneObject(child.gameObject, clone.transform, map, pairs);
			return clone;
		}
	}
}
