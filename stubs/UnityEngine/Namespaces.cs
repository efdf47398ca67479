// Stands in for the Unity engine: the namespaces the game's scripts import without using a member of them.
namespace UnityEngine.SceneManagement { }
namespace UnityEngine.EventSystems { }
namespace UnityEngine.UI { }
