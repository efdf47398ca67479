/*
 * Tab header button for one popup tab type that toggles between active and inactive child objects.
 * A click calls UpdateTab, which asks the popup to switch to this button's type. UpdateGraphics is
 * an empty hook that subclasses override to reflect the interior.
 */
using UnityEngine;


public class InteriorLevelPopupTabButton : UIObject
{
	InteriorLevelPopup.InteriorLevelPopupTypes interiorLevelPopupType;
	protected GameObject activeObject;
	protected GameObject inactiveObject;

	public virtual void Initialize(InteriorLevelPopup.InteriorLevelPopupTypes interiorLevelPopupType)
	{
		// The type is stored before base initialization.
		this.interiorLevelPopupType = interiorLevelPopupType;

		base.Initialize();

		activeObject = transform.FindChild("Active").gameObject;
		inactiveObject = transform.FindChild("Inactive").gameObject;
	}

	public void UpdateState(bool isActive, Interior interior)
	{
		activeObject.SetActive(isActive);
		inactiveObject.SetActive(!isActive);

		// Graphics are redrawn on every state change.
		UpdateGraphics(interior);
	}

	public void UpdateTab()
	{
		RENVEVIAManagerInstance<UIManager>.Instance.HandleAction<InteriorLevelPopup>(delegate (InteriorLevelPopup p) {
			p.UpdateTabButton(this, interiorLevelPopupType); 
		});
	}

	public virtual void UpdateGraphics(Interior interior)
	{
		
	}
}
