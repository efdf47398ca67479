/*
 * Shows a price on a button. The amount is written into the currency label, which is sized to its
 * text. A second label is placed just after it, and the root holding both is shifted left by half
 * their total width so the row is centred.
 */
using System;
using UnityEngine;

[ExecuteInEditMode]
public class CurrencyButton : Button
{
	[Tooltip("")]
	[SerializeField]
	private UISprite currencyIcon;

	[SerializeField]
	[Tooltip("")]
	protected UILabel currencyLabel;

	[SerializeField]
	[Tooltip("")]
	private UILabel buttonLabel;

	[Tooltip("")]
	[SerializeField]
	private Transform currencyRoot;

	[Tooltip("")]
	[SerializeField]
	private PlayerCurrency.CurrencyTypes currencyType;

	public void UpdateGraphics(double amount, bool isActive = true)
	{
		// With no currency label, this overload returns before changing the state; the string
		// overload sets the state first.
		if (this.currencyLabel.IsNullOrEmpty())
		{
			return;
		}
		// Gem amounts go through FormatAmount; other currencies use plain ToString.
		this.UpdateGraphics((!this.currencyType.Equals(PlayerCurrency.CurrencyTypes.Gems)) ? amount.ToString() : amount.FormatAmount("{0}"), isActive);
	}

	public void UpdateGraphics(string text, bool isActive = true)
	{
		this.UpdateState((!isActive) ? Button.States.Inactive : Button.States.Active);
		if (this.currencyLabel.IsNullOrEmpty())
		{
			return;
		}
		this.currencyLabel.text = text;
		this.currencyLabel.AssumeNaturalSize();
		if (this.currencyIcon.IsNullOrEmpty())
		{
			return;
		}
		// Adds 30 units of padding. E.g. a printed width of 50.2 gives width 81; with the label at
		// x 40 the button label moves to 121, and if it prints 60 wide the total is 181, so the
		// root moves to x -90.5.
		this.currencyLabel.width = Mathf.CeilToInt(this.currencyLabel.printedSize.x) + 30;
		float totalWidth = 0f;
		if (this.buttonLabel.IsNullOrEmpty())
		{
			totalWidth = this.currencyLabel.transform.localPosition.x + this.currencyLabel.printedSize.x;
		}
		else
		{
			this.buttonLabel.transform.localPosition = new Vector3(this.currencyLabel.transform.localPosition.x + (float)this.currencyLabel.width, this.buttonLabel.transform.localPosition.y, this.buttonLabel.transform.localPosition.z);
			totalWidth = this.buttonLabel.transform.localPosition.x + this.buttonLabel.printedSize.x;
		}
		this.currencyRoot.localPosition = new Vector3(totalWidth * -0.5f, this.currencyRoot.localPosition.y, this.currencyRoot.localPosition.z);
	}
}
