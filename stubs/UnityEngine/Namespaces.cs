// Stands in for the Unity engine: the namespaces the game's scripts import without using a member of them.
// A namespace exists in an assembly only through a type, so each holds a marker.
namespace UnityEngine.SceneManagement { internal static class NamespaceMarker { } }
namespace UnityEngine.EventSystems { internal static class NamespaceMarker { } }
namespace UnityEngine.UI { internal static class NamespaceMarker { } }
