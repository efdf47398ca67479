/*
 * Shows a 3D item preview inside a UI object. Initialize places and scales the root, then builds a
 * preview mesh with ten child slots under it. UpdateAppearance copies an item's transform settings
 * and meshes into that tree, and Reset clears it, so Initialize must run first.
 */
using UnityEngine;

public class ItemObjectPreview : UIObject
{
	[Tooltip("Root of the preview object"), HideInInspector, SerializeField]
	private Transform previewRoot;

	private ItemObjectPreviewMesh previewObject;

	[HideInInspector, SerializeField, Tooltip("Position of the preview object")]
	private Vector3 position = new Vector3(0f, 24f, -50f);

	[Tooltip("Scale of the preview object"), SerializeField, HideInInspector]
	private float scale = 110f;

	public override void Initialize()
	{
		base.Initialize();
		this.CreateAppearance();
	}

	private void CreateAppearance()
	{
		this.previewRoot.localPosition = this.position;
		this.previewRoot.localScale = Vector3.one * this.scale;
		this.previewObject = ItemObjectPreviewMesh.CreateObject(this.previewRoot, 10);
	}

	public void UpdateAppearance(ItemObject itemObject)
	{
		if (itemObject.IsNullOrEmpty())
		{
			return;
		}
		itemObject.ItemObjectSettings.TransformSettings.SetTransform(this.previewObject.transform);
		// Passing false keeps the transform just applied from the item's settings instead of
		// copying the source's local transform.
		this.previewObject.UpdateMeshSettings(itemObject.transform, false);
	}

	public void Reset()
	{
		this.previewObject.Reset(true);
	}
}
