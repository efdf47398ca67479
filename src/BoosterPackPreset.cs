using UnityEngine;
using System;
using System.Collections.Generic;

#if UNITY_EDITOR
using UnityEditor;
#endif

[Serializable]
public class BoosterPackPreset : RENVEVIAClass
{
	#region Variables
	[SerializeField]
	[HideInInspector]
	private GameObject cardBoxObject;
	[SerializeField]
	[HideInInspector]
	private GameObject cardObject;
	#endregion

	#region Variables
	[SerializeField]
	[HideInInspector]
	private string id = string.Empty;
	#endregion

	#region Variables
	[SerializeField]
	[HideInInspector]
	private List<Color> cardBoxColors = new List<Color>(5);
	#endregion

	#region Variables
	[HideInInspector]
	[SerializeField]
	private List<Color> cardBoxBackColors = new List<Color>(3);
	#endregion

	#region Variables
	[SerializeField]
	[HideInInspector]
	private Color cardBoxPatternColor = Color.white;
	#endregion

	#region Variables
	[SerializeField]
	[HideInInspector]
	private Color cardBoxTextColor = Color.white;
	#endregion

	#region Variables
	[SerializeField]
	[HideInInspector]
	private Color cardBoxBannerTextColor = Color.white;
	#endregion

	#region Variables
	[SerializeField]
	[HideInInspector]
	private Color cardHighlightColor = Color.white;
	#endregion

	#region Variables
	[HideInInspector]
	[SerializeField]
	private Color cardBackgroundColor = Color.white;
	#endregion

	#region Variables
	[SerializeField]
	[HideInInspector]
	private Color cardTextColor = Color.white;
	#endregion

	#region Variables
	[SerializeField]
	[HideInInspector]
	private bool hasItemPreview = true;
	#endregion

	#region Variables
	[HideInInspector]
	[SerializeField]
	private Color cardBoxAmountBackgroundColor = Color.white;
	#endregion

	#region Variables
	[SerializeField]
	[HideInInspector]
	private Color cardBoxAmountShadowColor = Color.white;
	#endregion

	#region Properties
	public string Id { get { return id; } }
	public GameObject CardBoxObject { get { return cardBoxObject; } }
	public List<Color> CardBoxColors { get { return cardBoxColors; } }
	public List<Color> CardBoxBackColors { get { return cardBoxBackColors; } }
	public Color CardBoxPatternColor { get { return cardBoxPatternColor; } set { cardBoxPatternColor = value; } }
	public Color CardBoxTextColor { get { return cardBoxTextColor; } set { cardBoxTextColor = value; } }
	public Color CardBoxBannerTextColor { get { return cardBoxBannerTextColor; } set { cardBoxBannerTextColor = value; } }
	public GameObject CardObject { get { return cardObject; } }
	public Color CardHighlightColor { get { return cardHighlightColor; } set { cardHighlightColor = value; } }
	public Color CardBackgroundColor { get { return cardBackgroundColor; } set { cardBackgroundColor = value; } }
	public Color CardTextColor { get { return cardTextColor; } set { cardTextColor = value; } }
	public bool HasItemPreview { get { return hasItemPreview; } }
	public Color CardBoxAmountBackgroundColor { get { return cardBoxAmountBackgroundColor; } set { cardBoxAmountBackgroundColor = value; } }
	public Color CardBoxAmountShadowColor { get { return cardBoxAmountShadowColor; } set { cardBoxAmountShadowColor = value; } }
	#endregion
}
