/*
 * Empty base component shared by the Player and NPC character types.
 */
using UnityEngine;

public class Character : RENVEVIAMonoBehaviour
{
	
}
