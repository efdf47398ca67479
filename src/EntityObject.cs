/*
 * A placed world object whose facing and state flags are mirrored into a Hashtable of saveable
 * data. The static factories find a prefab through ResourceManager by the "id" in the data and
 * instantiate it at (column, 0, row) plus an offset. They then attach its settings with
 * Initialize(settings) and apply the saved states and direction through HandleGameData. Setting
 * ObjectStates or Direction writes the value into Data and asks for a world-map save, so SetState
 * and Rotate also persist their changes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EntityObject : RENVEVIAMonoBehaviour
{
	#region Public Enums
	/// <summary>
	/// Values are yaw angles in degrees and are written straight into the transform's Y euler
	/// angle, so Left turns the object 90 degrees.
	/// </summary>
	public enum Directions
	{
		Down = 0,
		Left = 90,
		Up = 180,
		Right = 270
	}

	/// <summary>
	/// Values are powers of two so states can combine; for example, IsStatic together with
	/// IsStorable is stored as 5.
	/// </summary>
	[Flags]
	public enum States
	{
		IsStatic = 1,
		IsDestroyable = 2,
		IsStorable = 4
	}

	public enum ObjectTypes
	{
		Entity,
		Item,
		Plot,
		Structure
	}
	#endregion

	#region SerializeFields
	protected ObjectTypes objectType;

	protected EntityObjectSettings objectSettings;

	protected States objectStates;

	protected Directions direction;

	protected Hashtable data;
	#endregion

	#region Public Properties
	public EntityObjectSettings ObjectSettings
	{
		get
		{
			return objectSettings;
		}
	}

	public States ObjectStates
	{
		get
		{
			return objectStates;
		}
		set
		{
			objectStates = value;
			Data.Set("object_states", (int)objectStates);
			GameData.SaveGameData(GameData.GameDataTypes.WorldMapData, 0.5f);
		}
	}

	public bool IsStatic
	{
		get
		{
			return ObjectStates.HasFlag(States.IsStatic);
		}
		set
		{
			SetState(States.IsStatic, value);
		}
	}

	public bool IsDestroyable
	{
		get
		{
			return ObjectStates.HasFlag(States.IsDestroyable);
		}
		set
		{
			SetState(States.IsDestroyable, value);
		}
	}

	public bool IsStorable
	{
		get
		{
			return ObjectStates.HasFlag(States.IsStorable);
		}
		set
		{
			SetState(States.IsStorable, value);
		}
	}

	public Directions Direction
	{
		get
		{
			return direction;
		}
		set
		{
			direction = value;
			transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, (int)direction, transform.localEulerAngles.z);
			Data.Set("direction", (int)direction);
			GameData.SaveGameData(GameData.GameDataTypes.WorldMapData, 0.5f);
		}
	}

	/// <summary>
	/// When the table is empty, it is seeded with direction 0 and object_states 0, so reads made
	/// before any load still find both keys.
	/// </summary>
	public virtual Hashtable Data
	{
		get
		{
			if (data.IsNullOrEmpty())
			{
				data = new Hashtable();
				data.Set("direction", 0);
				data.Set("object_states", 0);
			}
			return data;
		}
	}
	#endregion

	#region Public Methods
	/// <summary>
	/// isAsync.Equals(false) becomes the initialize argument: synchronous loads pass true and async
	/// loads pass false.
	/// </summary>
	public virtual void HandleGameData(Hashtable entityData, Transform objectHolder, int row, int column, UIObject previewUI = null, bool isAsync = false)
	{
		Initialize((States)entityData.Get("object_states").ToInt(), (Directions)entityData.Get("direction").ToInt(), isAsync.Equals(false));
	}

	public virtual void Initialize(States objectStates, Directions direction, bool initialize = true)
	{
		ObjectStates = objectStates;
		Direction = direction;
	}

	/// <summary>
	/// Returns null when the data is empty or no resource matches the id. Row maps to Z and column
	/// to X, so row 2, column 3 lands at (3, 0, 2) before the offset. Settings are attached before
	/// HandleGameData, so "id" is already in Data when states and direction are applied.
	/// </summary>
	public static T1 CreateObjectFromData<T1, T2>(Hashtable data, ObjectTypes objectType, Transform objectHolder, int row, int column, Vector3 positionOffset = default(Vector3)) where T1 : EntityObject where T2 : EntityObjectSettings
	{
		if (data.IsNullOrEmpty())
		{
			return null;
		}

		T1 resourceObject = ResourceManager.Instance.GetObject<T1, T2>(objectType, data.Get("id"));
		if (resourceObject.IsNullOrEmpty())
		{
			return null;
		}

		T1 entityObject;
		string entityName = resourceObject.name;
		entityObject = resourceObject.InstantiateObject(objectHolder, new Vector3(column, 0, row) + positionOffset, 0, 1F, entityName);
		entityObject.Initialize(resourceObject.ObjectSettings);
		entityObject.HandleGameData(data, objectHolder, row, column);
		return entityObject;
	}

	/// <summary>
	/// This coroutine version loads the prefab through previewUI's coroutine and hands the instance
	/// to createdAction instead of returning it; if any lookup fails it stops without calling
	/// createdAction.
	/// </summary>
	public static IEnumerator CreateObjectFromDataAsync<T1, T2>(Hashtable data, ObjectTypes objectType, Transform objectHolder, int row, int column, UIObject previewUI, Action<T1> createdAction, Vector3 positionOffset = default(Vector3)) where T1 : EntityObject where T2 : EntityObjectSettings
	{
		if (data.IsNullOrEmpty())
		{
			yield break;
		}

		ResourceData resourceData = ResourceManager.Instance.GetObject(objectType, data.Get("id"));
		if (resourceData.IsNullOrEmpty())
		{
			yield break;
		}

		T2 entityObjectSettings = resourceData.GetObject<T2>();
		T1 resourceObject = null;

		// Waits for the async load; the lambda stores the loaded object in resourceObject so it
		// can be checked afterwards.
		yield return previewUI.StartCoroutine(resourceData.GetObjectAsync<T1, T2>(entityObjectSettings, (T1 i) => { resourceObject = i; }));
		if (resourceObject.IsNullOrEmpty())
		{
			yield break;
		}

		T1 entityObject;
		string entityName = resourceObject.name;
		entityObject = resourceObject.InstantiateObject(objectHolder, new Vector3(column, 0, row) + positionOffset, 0, 1F, entityName);
		entityObject.Initialize(resourceObject.ObjectSettings);
		entityObject.HandleGameData(data, objectHolder, row, column, previewUI, true);
		createdAction(entityObject);
	}

	public void Initialize(EntityObjectSettings objectSettings)
	{
		this.objectSettings = objectSettings;
		Data.Set("id", this.objectSettings.Id);
	}

	/// <summary>
	/// Each toggle goes through the ObjectStates setter, so every flag change is written to Data
	/// and triggers a save.
	/// </summary>
	private void SetState(States state, bool isToggled)
	{
		if (isToggled)
		{
			ObjectStates |= state;
		}
		else
		{
			ObjectStates &= ~state;
		}
	}

	/// <summary>
	/// Steps 90 degrees through the Directions values and wraps from Right (270) back to Down (0).
	/// With a filled list, directions not in the list are skipped; with a null or empty list,
	/// exactly one step is taken.
	/// </summary>
	public virtual void Rotate(List<Directions> availableDirections = null)
	{
		Directions direction = (int)Direction + 90 <= 270 ? Direction + 90 : 0;
		while (availableDirections.IsFilled() && !availableDirections.Contains(direction))
		{
			direction = (int)direction + 90 <= 360 ? direction + 90 : 0;
		}
		Direction = direction;
	}

	/// <summary>
	/// DestroyImmediate removes the GameObject at once instead of at the end of the frame.
	/// </summary>
	public virtual void Destroy()
	{
		DestroyImmediate(gameObject);
	}
	#endregion
}
