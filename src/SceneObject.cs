/*
 * Empty component deriving from RENVEVIAMonoBehaviour, with no members of its own.
 */
using UnityEngine;

public class SceneObject : RENVEVIAMonoBehaviour
{

}
