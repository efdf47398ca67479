// Stand-in for NGUI's UIToggle, written from the game's callers: a checkbox that flips on a click,
// shows its state with its active sprite and runs its onChange delegates when its state changes.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A checkbox: flips when clicked and runs its onChange delegates on every change.
/// </summary>
public class UIToggle : MonoBehaviour
{
	#region Fields
	/// <summary>
	/// The toggle whose onChange delegates are running, null otherwise.
	/// </summary>
	public static UIToggle current;

	/// <summary>
	/// The widget shown while the toggle is on and hidden while it is off.
	/// </summary>
	public UIWidget activeSprite;

	/// <summary>
	/// Whether the active sprite changes at once instead of fading.
	/// </summary>
	public bool instantTween;

	/// <summary>
	/// The state the toggle starts in.
	/// </summary>
	public bool startsActive;

	/// <summary>
	/// Run when the state changes.
	/// </summary>
	public List<EventDelegate> onChange = new List<EventDelegate>();

	private bool isActive;
	private bool started;
	#endregion

	#region Properties
	/// <summary>
	/// Gets or sets the state; a change after the start runs the onChange delegates.
	/// </summary>
	public bool value
	{
		get { return this.started ? this.isActive : this.startsActive; }
		set
		{
			if (!this.started)
			{
				this.startsActive = value;
			}
			else if (this.isActive != value)
			{
				this.isActive = value;
				this.UpdateActiveSprite();
				UIToggle previous = UIToggle.current;
				UIToggle.current = this;
				EventDelegate.Execute(this.onChange);
				UIToggle.current = previous;
			}
		}
	}
	#endregion

	#region Methods
	private void Start()
	{
		this.started = true;
		this.isActive = this.startsActive;
		this.UpdateActiveSprite();
	}

	private void OnClick()
	{
		if (base.enabled)
		{
			this.value = !this.value;
		}
	}

	private void UpdateActiveSprite()
	{
		if (this.activeSprite != null)
		{
			this.activeSprite.alpha = this.isActive ? 1f : 0f;
		}
	}
	#endregion
}
