// Stand-in for NGUI's UILabel, written from the game's callers: a widget that prints a text.
// There are no fonts here: every glyph is half the font size wide and every line the font size high.
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// A widget that prints a text in a font of a size.
/// </summary>
public class UILabel : UIWidget
{
	#region Fields
	/// <summary>
	/// The font size in UI pixels: the height of a line.
	/// </summary>
	public int fontSize = 16;

	[SerializeField] private string mText = string.Empty;

	private static readonly Regex symbols = new Regex(@"\[(?:[0-9a-fA-F]{6}|[0-9a-fA-F]{8}|-|/?[bisu]|/?sub|/?sup|/?url(?:=[^\]]*)?|/?c)\]");
	#endregion

	#region Properties
	/// <summary>
	/// Gets or sets the text printed; it may hold NGUI's BBCode symbols, which are not printed.
	/// </summary>
	public string text
	{
		get { return this.mText; }
		set { this.mText = value ?? string.Empty; }
	}

	/// <summary>
	/// Gets the size of the printed text in UI pixels.
	/// </summary>
	public Vector2 printedSize
	{
		get
		{
			string[] lines = UILabel.symbols.Replace(this.mText, string.Empty).Split('\n');
			int longestLine = 0;
			foreach (string line in lines)
			{
				longestLine = Mathf.Max(longestLine, line.Length);
			}
			return new Vector2(longestLine * this.fontSize * 0.5f, this.mText.Length > 0 ? lines.Length * this.fontSize : 0f);
		}
	}
	#endregion

	#region Methods
	/// <summary>
	/// Resizes the label to its printed text (to even sizes, as NGUI does).
	/// </summary>
	public void AssumeNaturalSize()
	{
		Vector2 size = this.printedSize;
		int naturalWidth = Mathf.CeilToInt(size.x);
		int naturalHeight = Mathf.CeilToInt(size.y);
		base.SetDimensions(naturalWidth + (naturalWidth & 1), naturalHeight + (naturalHeight & 1));
	}
	#endregion
}
