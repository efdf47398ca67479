/*
 * A UI object of the Message type that starts disabled once initialized and closes itself by
 * asking the UIManager singleton to unset the Message slot.
 */
using UnityEngine;

public class Message : UIObject {
	public override UIObject.ObjectTypes ObjectType{
		get{
			return UIObject.ObjectTypes.Message;
		}
	}

	public override void Initialize(){
		base.Initialize();
		this.Disable();
	}

	public virtual void Close(){
		RENVEVIAManagerInstance<UIManager>.Instance.Unset(UIObject.ObjectTypes.Message, UIManager.DisableTypes.Disable);
	}
}
