/*
 * Empty component, marked ExecuteInEditMode so Unity also runs it in the editor.
 */
using UnityEngine;

[ExecuteInEditMode]
public class InteriorCreator : RENVEVIAMonoBehaviour
{

}
