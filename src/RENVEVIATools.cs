using System;
using System.Diagnostics;
using UnityEngine;
using Debug = UnityEngine.Debug;
using Object = UnityEngine.Object;

/// <summary>
/// Tools of the framework: instantiating objects, rays from the screen into the scene, layers and logging.
/// The instantiation and ray methods are also extensions of the prefab and of the screen position.
/// </summary>
public static class RENVEVIATools {

	#region Fields
	private const int groundLayerMask = int.MinValue;
	#endregion

	#region Methods
	/// <summary>
	/// Instantiates the prefab's object under the parent and returns its component T.
	/// </summary>
	/// <param name="rotationY">Local rotation around the y-axis.</param>
	/// <param name="scale">Local scale; with <paramref name="isScaleable"/> it multiplies the prefab's own scale.</param>
	/// <param name="name">Name of the new object; the clone's name when null.</param>
	/// <param name="updateLayer">Puts the new object and its children on the parent's layer.</param>
	public static T InstantiateObject<T>(this T prefab, Transform parent, Vector3 position = default(Vector3), float rotationY = 0f, float scale = 1f, string name = null, bool updateLayer = false, bool isScaleable = false) where T : Component {
		T instance = Object.Instantiate(prefab);
		PlaceObject(instance.gameObject, parent, position, new Vector3(0f, rotationY, 0f), isScaleable ? prefab.transform.localScale * scale : Vector3.one * scale, name, updateLayer);
		return instance;
	}
	/// <summary>
	/// Instantiates the prefab under the parent.
	/// </summary>
	public static GameObject InstantiateGameObject(this GameObject prefab, Transform parent, Vector3 position = default(Vector3), float rotationY = 0f, float scale = 1f, string name = null, bool updateLayer = false) {
		return InstantiateGameObject(prefab, parent, position, new Vector3(0f, rotationY, 0f), scale, name, updateLayer);
	}
	/// <summary>
	/// Instantiates the prefab under the parent with the given local rotation.
	/// </summary>
	public static GameObject InstantiateGameObject(this GameObject prefab, Transform parent, Vector3 position, Vector3 eulerAngles, float scale = 1f, string name = null, bool updateLayer = false) {
		GameObject instance = Object.Instantiate(prefab);
		PlaceObject(instance, parent, position, eulerAngles, Vector3.one * scale, name, updateLayer);
		return instance;
	}
	/// <summary>
	/// Creates an empty object under the parent, on the layer.
	/// </summary>
	public static GameObject CreateGameObject(string name, Transform parent, int layer) {
		GameObject gameObject = new GameObject(name);
		gameObject.transform.SetParent(parent, false);
		gameObject.transform.ResetLocal();
		gameObject.layer = layer;
		return gameObject;
	}
	/// <summary>
	/// The point where the ray through the screen position hits the layers; zero when nothing is hit.
	/// </summary>
	public static Vector3 GetPointFromRay(this Vector3 screenPosition, int layerMask = groundLayerMask) {
		RaycastHit hit;
		return Raycast(screenPosition, layerMask, out hit) ? hit.point : Vector3.zero;
	}
	/// <summary>
	/// The object whose collider the ray through the screen position hits on the layers; null when nothing is hit.
	/// </summary>
	public static GameObject GetObjectFromRay(this Vector3 screenPosition, int layerMask = groundLayerMask) {
		RaycastHit hit;
		return Raycast(screenPosition, layerMask, out hit) ? hit.collider.gameObject : null;
	}
	/// <summary>
	/// The distance from the camera to where the ray through the screen position hits the layers; infinite when nothing is hit.
	/// </summary>
	public static float GetDistanceFromRay(this Vector3 screenPosition, int layerMask = groundLayerMask) {
		RaycastHit hit;
		return Raycast(screenPosition, layerMask, out hit) ? hit.distance : float.PositiveInfinity;
	}
	/// <summary>
	/// The index of the material of the surface that the ray through the screen position hits on the layers: a surface's
	/// material areas are its colliders, in the order of its materials. Returns <paramref name="defaultIndex"/> when nothing is hit.
	/// </summary>
	public static int GetMaterialIndexFromRay(Vector3 screenPosition, int layerMask, int defaultIndex) {
		RaycastHit hit;
		return Raycast(screenPosition, layerMask, out hit) ? Array.IndexOf(hit.collider.GetComponents<Collider>(), hit.collider) : defaultIndex;
	}
	/// <summary>
	/// Puts the object and all its children on the layer.
	/// </summary>
	public static void SetLayer(GameObject gameObject, int layer) {
		gameObject.layer = layer;
		foreach (Transform child in gameObject.transform) {
			SetLayer(child.gameObject, layer);
		}
	}
	/// <summary>
	/// Activates or deactivates the object when its state differs.
	/// </summary>
	public static void UpdateObject(GameObject gameObject, bool isActive) {
		if (gameObject.activeSelf != isActive) gameObject.SetActive(isActive);
	}
	/// <summary>
	/// The renderer settings of the game's meshes: no shadows received.
	/// </summary>
	public static void SetDefaultMeshRendererSettings(MeshRenderer meshRenderer) {
		meshRenderer.receiveShadows = false;
	}
	/// <summary>
	/// Logs the formatted message.
	/// </summary>
	/// <param name="showCaller">Prefixes the message with the calling class, as in "[Class] Method".</param>
	public static void Log(string format, bool showCaller = false, params object[] args) {
		Debug.Log(FormatMessage(format, showCaller, args));
	}
	/// <summary>
	/// Logs the formatted message as a warning.
	/// </summary>
	/// <param name="showCaller">Prefixes the message with the calling class, as in "[Class] Method".</param>
	public static void LogWarning(string format, bool showCaller = false, params object[] args) {
		Debug.LogWarning(FormatMessage(format, showCaller, args));
	}
	/// <summary>
	/// Logs the formatted message as an error.
	/// </summary>
	/// <param name="showCaller">Prefixes the message with the calling class, as in "[Class] Method".</param>
	public static void LogError(string format, bool showCaller = false, params object[] args) {
		Debug.LogError(FormatMessage(format, showCaller, args));
	}

	private static void PlaceObject(GameObject gameObject, Transform parent, Vector3 position, Vector3 eulerAngles, Vector3 scale, string name, bool updateLayer) {
		gameObject.transform.SetParent(parent, false);
		gameObject.transform.localPosition = position;
		gameObject.transform.localEulerAngles = eulerAngles;
		gameObject.transform.localScale = scale;
		if (name != null) gameObject.name = name;
		if (updateLayer) SetLayer(gameObject, parent.gameObject.layer);
	}
	private static bool Raycast(Vector3 screenPosition, int layerMask, out RaycastHit hit) {
		return Physics.Raycast(Camera.main.ScreenPointToRay(screenPosition), out hit, float.PositiveInfinity, layerMask);
	}
	private static string FormatMessage(string format, bool showCaller, object[] args) {
		string message = args.IsFilled() ? string.Format(format, args) : format;
		if (!showCaller) return message;
		foreach (StackFrame frame in new StackTrace().GetFrames()) {
			Type callerType = frame.GetMethod().DeclaringType;
			if (callerType != typeof(RENVEVIATools)) return string.Format("[{0}] {1}", callerType.Name, message);
		}
		return message;
	}
	#endregion

	#region Nested Classes and Enums
	/// <summary>
	/// Whether a setting takes the build profile's global value or the object's own.
	/// </summary>
	public enum VariableModes {
		Global,
		Local
	}
	#endregion
}
