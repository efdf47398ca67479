/*
 * Base for the popup's tabs. It keeps the shared preview camera given at Initialize and the
 * interior given at UpdateInterior, and Clear forgets the interior so that subclasses comparing
 * against it treat the next one as new.
 */
using UnityEngine;


public class InteriorLevelTab : UIObject
{
	protected Interior interior;
	protected Camera previewCamera;

	public virtual void Initialize(Camera previewCamera)
	{
		this.previewCamera = previewCamera;

		base.Initialize();
	}

	public virtual void UpdateInterior(Interior interior)
	{
		this.interior = interior;
	}

	public virtual void Refresh()
	{
		
	}

	public override void Clear()
	{
		interior = null;
	}
}
