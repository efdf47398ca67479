/*
 * World map plot that shows either a locked placeholder or a purchasable construction object until
 * a structure is built on it. CreateObject instantiates the prefab, stores the plot data and
 * instantiates the two plot objects. When both prefabs are given, it starts a coroutine on the
 * WorldMapManager that, in world map view, shows the object for the plot's current state, plus a
 * particle and scale animation on becoming purchasable. Build swaps in the top and bottom meshes,
 * destroys the plot objects and stops that coroutine.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class StructurePlotObject : RENVEVIAMonoBehaviour
{
	[SerializeField]
	private MeshRenderer topMeshRenderer;
	
	[SerializeField]
	private MeshFilter topMeshFilter;
	
	[SerializeField]
	private MeshRenderer bottomMeshRenderer;
	
	[SerializeField]
	private MeshFilter bottomMeshFilter;
	
	[NonSerialized]
	private GameObject unavailablePlotObject;
	
	[NonSerialized]
	private GameObject availablePlotObject;
	
	[NonSerialized]
	private WorldMapStructurePlot worldMapStructurePlot;
	
	/// <summary>
	/// Handle of the running UpdateHandler, kept so Build can stop it; set to null once the
	/// coroutine ends on its own.
	/// </summary>
	private Coroutine updateHandler;
	private ParticleSystem activePlotParticle;

	public WorldMapStructurePlot WorldMapStructurePlot
	{
		get
		{
			return worldMapStructurePlot;
		}
	}

	public ParticleSystem ActivePlotParticle
	{
		get
		{
			// Created on first use from a Resources prefab and parented to the available plot
			// object, which must therefore exist. It is stopped and cleared so nothing plays until
			// it is asked to.
			if(activePlotParticle.IsNullOrEmpty())
			{
				ParticleSystem tmpPlotParticle = Resources.Load<ParticleSystem>("Prefabs/Particles/ConstructionBoxAppearParticle");
				activePlotParticle = Instantiate(tmpPlotParticle);
				activePlotParticle.transform.parent = availablePlotObject.transform;
				activePlotParticle.transform.ResetLocal();
				// Copies the prefab's world rotation back after the local transform is reset.
				activePlotParticle.transform.eulerAngles = tmpPlotParticle.transform.eulerAngles;
				activePlotParticle.Stop();
				activePlotParticle.Clear();
			}
			return activePlotParticle;
		}
	}

	public static StructurePlotObject CreateObject(string id, GameObject structurePlotObjectResource, Transform objectHolder, GameObject unavailablePlotObject, GameObject availablePlotObject, WorldMapStructurePlot worldMapStructurePlot)
	{
		StructurePlotObject structurePlotObject;
		// The prefab must carry a StructurePlotObject component; the instance is named after id.
		structurePlotObject = structurePlotObjectResource.InstantiateGameObject(objectHolder, name: id).GetComponent<StructurePlotObject>();
		structurePlotObject.Initialize(objectHolder, unavailablePlotObject, availablePlotObject, worldMapStructurePlot);
		
		return structurePlotObject;
	}
	
	private void Initialize(Transform objectHolder, GameObject unavailablePlotObject, GameObject availablePlotObject, WorldMapStructurePlot worldMapStructurePlot)
	{
		this.worldMapStructurePlot = worldMapStructurePlot;
		CreatePlotObjects(objectHolder, unavailablePlotObject, availablePlotObject);
	}
	
	private void CreatePlotObjects(Transform objectHolder, GameObject unavailablePlotObject = null, GameObject availablePlotObject = null)
	{
		// Each plot object is only created when its prefab is given, and both go under
		// objectHolder rather than under this object.
		if(unavailablePlotObject.Exists())
			this.unavailablePlotObject = unavailablePlotObject.InstantiateGameObject(objectHolder, name: "PlotObject");
		
		if(availablePlotObject.Exists())
			this.availablePlotObject = availablePlotObject.InstantiateGameObject(objectHolder, name: "PlotConstructionObject");
		
		// The coroutine runs on the manager, so it is not tied to this component; Build stops it
		// explicitly.
		if(unavailablePlotObject.Exists() && availablePlotObject.Exists())
			updateHandler = RENVEVIAManagerInstance<WorldMapManager>.Instance.StartCoroutine(UpdateHandler());
	}

	public void Build(GameObject topObject, GameObject bottomObject, bool animateObject = false)
	{
		UpdateObject(topObject, topMeshRenderer, topMeshFilter);
		UpdateObject(bottomObject, bottomMeshRenderer, bottomMeshFilter);
		
		// DestroyImmediate removes the plot objects at once, before the animation below plays.
		if(unavailablePlotObject.Exists())
			DestroyImmediate(unavailablePlotObject);
		
		if(availablePlotObject.Exists())
			DestroyImmediate(availablePlotObject);
		
		if(animateObject)
		{
			// The animate path needs an Animation component on this object.
			Animation scaleAnimation = transform.GetComponent<Animation>();
			scaleAnimation.Play(PlayMode.StopAll);
		}
		
		if(updateHandler.Exists())
		{
			RENVEVIAManagerInstance<WorldMapManager>.Instance.StopCoroutine(updateHandler);
			updateHandler = null;
		}
	}
	
	private IEnumerator UpdateHandler()
	{
		// Starting at IsLocked with forceUpdate set makes the first pass apply the real state,
		// even when that state is IsLocked.
		WorldMapStructurePlot.PlotStates currentState = WorldMapStructurePlot.PlotStates.IsLocked;
		bool forceUpdate = true;
		
		// The loop ends once the plot reaches IsUnlocked; the objects keep whatever state was set
		// last.
		while(!currentState.Equals(WorldMapStructurePlot.PlotStates.IsUnlocked))
		{
			// Waits frame by frame while the game is not in world map view.
			while(!RENVEVIAManagerInstance<GameManager>.Instance.CurrentGameState.Equals(GameManager.GameStates.WorldMapView))
				yield return 0;
			
			if(forceUpdate || !currentState.Equals(worldMapStructurePlot.CurrentPlotState))
			{
				currentState = worldMapStructurePlot.CurrentPlotState;
				forceUpdate = false;
				
				// Locked shows only the placeholder and purchasable only the construction object;
				// any other state hides both. For example, a change to IsUnlocked hides both, and
				// then the loop exits.
				unavailablePlotObject.SetActive(currentState.Equals(WorldMapStructurePlot.PlotStates.IsLocked));
				availablePlotObject.SetActive(currentState.Equals(WorldMapStructurePlot.PlotStates.IsPurchasable));
				
				if(availablePlotObject.gameObject.activeSelf)
				{
					ActivePlotParticle.Clear(true);
					ActivePlotParticle.Play(true);
					Animation scaleAnimation = availablePlotObject.transform.GetComponent<Animation>();
					scaleAnimation.Play(PlayMode.StopAll);
				}
			}

			yield return 0;
		}
		updateHandler = null;
		yield break;
	}

	private void UpdateObject(GameObject sourceObject, MeshRenderer targetRenderer, MeshFilter targetFilter)
	{
		// Only the shared mesh is replaced. A null source clears it, and a non-null source must
		// have a MeshFilter.
		targetFilter.sharedMesh = sourceObject.IsNullOrEmpty() ? null : sourceObject.GetComponent<MeshFilter>().sharedMesh;
	}
}
