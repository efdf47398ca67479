/*
 * Empty NPC manager built on the shared manager-instance base class.
 */
using UnityEngine;

public class NPCManager : RENVEVIAManagerInstance<NPCManager>
{
	
}
