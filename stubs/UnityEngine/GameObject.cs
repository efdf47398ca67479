// Stands in for the Unity engine: GameObject (components, activation, layers, tags, Find, SendMessage).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		private bool active = true;
		/// A prefab loaded from Resources: an asset, outside the scene, that gets no messages.
		internal bool isAsset;

		/// <summary>
		/// Any int is kept here; Unity accepts layers only from 0 to 31.
		/// </summary>
		public int layer;
		/// <summary>
		/// Any string is accepted here; Unity throws when a tag that is not defined in the
		/// project's tag list is set.
		/// </summary>
		public string tag = "Untagged";

		public GameObject(string name) : this(name, false) { }

		internal GameObject(string name, bool asset)
		{
			this.name = name;
			isAsset = asset;
			Transform t = new Transform();
			t.gameObject = this;
			components.Add(t);
			if (!asset) EngineLoop.AddRoot(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy
		{
			get
			{
				if (destroyed) return false;
				Transform parent = transform.parent;
				return active && (parent == null || parent.gameObject.activeInHierarchy);
			}
		}
		/// Active in the scene: what receives messages.
		internal bool Live { get { return activeInHierarchy && !transform.root.gameObject.isAsset; } }

		public void SetActive(bool value)
		{
			if (active == value) return;
			active = value;
			RefreshActivation();
		}

		/// Sends Awake/OnEnable/OnDisable to this object and its children after a change of activation.
		internal void RefreshActivation()
		{
			if (destroyed) return;
			bool live = Live;
			foreach (Component component in components.ToArray())
				if (component is Behaviour behaviour) behaviour.Refresh(live);
			foreach (Transform child in transform.children.ToArray()) child.gameObject.RefreshActivation();
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			Component component = (Component)Activator.CreateInstance(type, true);
			Serializer.Normalize(component);
			component.gameObject = this;
			components.Add(component);
			if (component is Behaviour behaviour) behaviour.Refresh(Live);
			return component;
		}

		internal void AttachComponent(Component component)
		{
			component.gameObject = this;
			components.Add(component);
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		public Component GetComponent(Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c)); }

		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			foreach (GameObject g in transform.Descendants(true))
				if (includeInactive || g.activeInHierarchy)
				{
					T c = g.GetComponent<T>();
					if (c != null) return c;
				}
			return default(T);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			return transform.Descendants(true).Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
		}

		/// Calls the named method on every MonoBehaviour of this object.
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			foreach (Component component in components.ToArray())
				if (component is MonoBehaviour behaviour && !component.destroyed)
					received |= Messages.Send(behaviour, methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError(string.Format("SendMessage {0} has no receiver!", methodName));
		}

		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

		/// Finds an active object by name, or by a path from a root ("Interior/InteriorObjects").
		public static GameObject Find(string name)
		{
			string[] parts = name.TrimStart('/').Split('/');
			foreach (GameObject root in EngineLoop.Roots())
			{
				if (!root.activeInHierarchy) continue;
				if (parts.Length == 1)
				{
					GameObject found = root.transform.Descendants(true).FirstOrDefault(g => g.name == name && g.activeInHierarchy);
					if (found != null) return found;
				}
				else if (root.name == parts[0])
				{
					Transform t = root.transform.Find(string.Join("/", parts.Skip(1)));
					if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
				}
			}
			return null;
		}

		internal override void DestroyNow()
		{
			if (destroyed) return;
			foreach (Transform child in transform.children.ToArray()) child.gameObject.DestroyNow();
			foreach (Component component in components.ToArray())
				if (component is Behaviour behaviour) behaviour.Refresh(false);
			foreach (Component component in components.Skip(1).ToArray())
				component.DestroyNow();
			transform.destroyed = true;
			destroyed = true;
			Transform parent = transform.parent;
			if (parent != null && !parent.destroyed) parent.children.Remove(transform);
			EngineLoop.RemoveRoot(this);
		}
	}
}
