/*
 * Empty component, marked ExecuteInEditMode so Unity also runs it while editing.
 */
using UnityEngine;

[ExecuteInEditMode]
public class InteriorLevelCreator : RENVEVIAMonoBehaviour
{

}
