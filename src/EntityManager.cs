/*
 * Entity manager with no members of its own; everything comes from ObjectManager.
 */
using UnityEngine;

public class EntityManager : ObjectManager<EntityManager> 
{
}
