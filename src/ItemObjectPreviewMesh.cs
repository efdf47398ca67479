/*
 * Mirrors the mesh and materials of a source transform hierarchy onto a tree of preview renderers.
 * CreateObject adds a child object on the parent's layer with a filter, a renderer and optionally
 * a fixed number of child previews, all starting disabled. UpdateMeshSettings copies the source
 * mesh, then walks the source's children by index into the matching child previews, which also
 * copy local transforms. Reset clears meshes, optionally down the tree.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ItemObjectPreviewMesh : UIObject
{
	private MeshFilter meshFilter;

	private MeshRenderer meshRenderer;

	private List<ItemObjectPreviewMesh> subMeshes;

	public static ItemObjectPreviewMesh CreateObject(Transform parentTransform, int subMeshes = 0)
	{
		ItemObjectPreviewMesh previewMesh = RENVEVIATools.CreateGameObject("mesh_preview", parentTransform, parentTransform.gameObject.layer).AddComponent<ItemObjectPreviewMesh>();
		previewMesh.Initialize(subMeshes);
		return previewMesh;
	}

	public void Initialize(int subMeshes = 0)
	{
		base.Initialize();
		this.meshFilter = base.gameObject.AddComponent<MeshFilter>();
		this.meshRenderer = base.gameObject.AddComponent<MeshRenderer>();
		RENVEVIATools.SetDefaultMeshRendererSettings(this.meshRenderer);
		if (subMeshes.IsPositive())
		{
			this.subMeshes = new List<ItemObjectPreviewMesh>();
			while (this.subMeshes.Count < subMeshes)
			{
				// Each slot is created with zero slots of its own, so the tree is only two levels
				// deep.
				this.subMeshes.Add(ItemObjectPreviewMesh.CreateObject(base.transform, 0));
			}
		}
		this.Disable();
	}

	public void UpdateMeshSettings(Transform transform, bool updateTransformSettings = false)
	{
		MeshFilter sourceFilter = transform.GetComponent<MeshFilter>();
		if (sourceFilter.Exists() && !transform.tag.Equals("IgnoreForUI"))
		{
			this.Set(sourceFilter, transform.GetComponent<MeshRenderer>());
		}
		else
		{
			this.Reset(false);
		}
		if (updateTransformSettings)
		{
			base.transform.localPosition = transform.localPosition;
			base.transform.localEulerAngles = transform.localEulerAngles;
			base.transform.localScale = transform.localScale;
		}
		if (this.subMeshes.IsNullOrEmpty())
		{
			return;
		}
		if (!base.gameObject.activeSelf)
		{
			this.Enable();
		}
		// Source children past the slot count are not shown, and slots past the source's child
		// count are disabled; for example, three children and ten slots leave seven slots
		// disabled.
		for (int i = 0; i < this.subMeshes.Count; i++)
		{
			Transform child = (i >= transform.childCount) ? null : transform.GetChild(i);
			if (child.Exists())
			{
				this.subMeshes[i].UpdateMeshSettings(child, true);
			}
			else
			{
				this.subMeshes[i].Disable();
			}
		}
	}

	private void Set(MeshFilter sourceFilter, MeshRenderer sourceRenderer)
	{
		this.meshFilter.sharedMesh = sourceFilter.sharedMesh;
		// Materials whose name contains "shadow" are dropped, and a new array is built rather than
		// the source renderer's list being changed.
		this.meshRenderer.sharedMaterials = new List<Material>(sourceRenderer.sharedMaterials).FindAll((Material m) => !m.name.Contains("shadow")).ToArray();
		this.Enable();
	}

	public void Reset(bool handleSubMeshes = false)
	{
		this.meshFilter.sharedMesh = null;
		this.meshRenderer.sharedMaterials = new Material[0];
		if (!handleSubMeshes || this.subMeshes.IsNullOrEmpty())
		{
			return;
		}
		for (int i = 0; i < this.subMeshes.Count; i++)
		{
			Transform child = (i >= base.transform.childCount) ? null : base.transform.GetChild(i);
			if (child.Exists())
			{
				this.subMeshes[i].Reset(true);
			}
		}
	}
}
