/*
 * Empty subclass of Quest that adds no members of its own.
 */
using UnityEngine;

public class DynamicQuest : Quest
{
	
}
