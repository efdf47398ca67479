/*
 * Edit-mode behaviour with no members of its own.
 */
using UnityEngine;

[ExecuteInEditMode()]
public class StructurePresetCreator : RENVEVIAMonoBehaviour
{
}
