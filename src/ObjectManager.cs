/*
 * Base class for managers whose type parameter is the derived class itself.
 */
using UnityEngine;

public class ObjectManager<T> : RENVEVIAManagerInstance<T> where T : ObjectManager<T>
{
}
