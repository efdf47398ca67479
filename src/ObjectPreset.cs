/// <summary>
/// A preset asset of objects, found by its id (e.g. a structure preset).
/// </summary>
public class ObjectPreset : RENVEVIAScriptableObject {
}
