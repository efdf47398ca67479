/*
 * Empty level manager built on the shared manager-instance base class.
 */
using UnityEngine;

public class LevelManager : RENVEVIAManagerInstance<LevelManager>
{
	
}
