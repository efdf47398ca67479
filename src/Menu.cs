/*
 * A UI object of the Menu type that starts disabled once initialized.
 */
using UnityEngine;

public class Menu : UIObject {
	public override UIObject.ObjectTypes ObjectType{
		get{
			return UIObject.ObjectTypes.Menu;
		}
	}

	public override void Initialize(){
		base.Initialize();
		this.Disable();
	}
}
