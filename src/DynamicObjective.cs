/*
 * Empty subclass of Objective that adds no members of its own.
 */
using UnityEngine;

public class DynamicObjective : Objective
{
	
}
