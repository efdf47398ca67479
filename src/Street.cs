using UnityEngine;
using UnityEngine.EventSystems;
using RENVEVIA;

/// <summary>
/// The street MonoBehaviour class.
/// </summary>
public class Street : MonoBehaviour
{
	/// <summary>
	/// Both Unity callbacks have empty bodies, so this component does nothing per frame.
	/// </summary>
	void Start ()
    {
	
	}

	void Update ()
    {
	}
}
