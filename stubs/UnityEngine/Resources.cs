// Stands in for the Unity engine: Resources, reading the game's data from JSON files under Resources/ (see README.md, "Resources").
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
	public class ResourceRequest : AsyncOperation
	{
		public Object asset { get; internal set; }
	}

	public static class Resources
	{
		private static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

		/// The folder that holds the data, beside the program.
		public static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

		internal static void ClearCache() { cache.Clear(); }

		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		/// The asset at the path as the type asked for: a prefab gives its GameObject or the component of that type on its root.
		public static Object Load(string path, Type type)
		{
			Object asset = LoadAsset(path);
			if (asset == null) return null;
			if (type.IsInstanceOfType(asset)) return asset;
			if (asset is GameObject gameObject && typeof(Component).IsAssignableFrom(type)) return gameObject.GetComponent(type);
			return null;
		}

		public static T[] LoadAll<T>(string path) where T : Object
		{
			string folder = Path.Combine(Root, path);
			if (!Directory.Exists(folder)) return new T[0];
			return Directory.GetFiles(folder, "*.*", SearchOption.AllDirectories)
				.Where(f => f.EndsWith(".json") || f.EndsWith(".txt"))
				.OrderBy(f => f, StringComparer.Ordinal)
				.Select(f => Path.GetRelativePath(Root, f).Replace('\\', '/'))
				.Select(f => Load<T>(f.Substring(0, f.LastIndexOf('.'))))
				.Where(a => a != null).ToArray();
		}

		public static ResourceRequest LoadAsync<T>(string path) where T : Object
		{
			// Loads at once and returns a request that is already done, unlike Unity, where the
			// load runs in the background and isDone turns true in a later frame.
			return new ResourceRequest { asset = Load<T>(path), isDone = true };
		}

		/// <summary>
		/// Unloads nothing and is done at once, unlike Unity, which frees the assets nothing refers
		/// to.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }

		private static Object LoadAsset(string path)
		{
			path = path.Replace('\\', '/').Trim('/');
			if (cache.TryGetValue(path, out Object cached)) return cached;
			string file = Path.Combine(Root, path);
			string name = Path.GetFileName(path);
			Object asset = null;
			if (File.Exists(file + ".txt"))
			{
				asset = new TextAsset(File.ReadAllText(file + ".txt")) { name = name };
				cache[path] = asset;
			}
			else if (File.Exists(file + ".json"))
			{
				JObject json;
				try
				{
					json = JObject.Parse(File.ReadAllText(file + ".json"));
				}
				catch (Exception exception)
				{
					throw new FormatException(string.Format("Resources/{0}.json: {1}", path, exception.Message), exception);
				}
				if (json["$type"] != null && json["components"] == null) asset = Serializer.LoadScriptableObject(json, name, a => cache[path] = a, path);
				else asset = Serializer.LoadPrefab(json, name, a => cache[path] = a, path);
			}
			return asset;
		}
	}
}
