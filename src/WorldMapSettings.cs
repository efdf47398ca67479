using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The settings of a world: its seasons, start region, levels, days and size.
/// </summary>
public class WorldMapSettings : RENVEVIAScriptableObject {

	#region Fields
	[Tooltip("The seasons of the world map")]
	[SerializeField] private List<WorldMapSeason> seasons = new List<WorldMapSeason>();

	[Tooltip("The region unlocked at the start of a new game")]
	[SerializeField] private string startRegion;

	[Tooltip("The levels (interiors) of the world")]
	[SerializeField] private List<Interior> levels = new List<Interior>();

	[Tooltip("The settings of the days of the week, Sunday first")]
	[SerializeField] private WorldMapDaySettingsDropDownList daySettings = new WorldMapDaySettingsDropDownList();

	[Tooltip("The width of the world map")]
	[SerializeField] private int width;

	[Tooltip("The height of the world map")]
	[SerializeField] private int height;
	#endregion

	#region Properties
	/// <summary>
	/// The season of the current date (winter from December, spring from March, ...), else the first season.
	/// </summary>
	public WorldMapSeason CurrentSeason {
		get {
			WorldMapSeason.Seasons season = (WorldMapSeason.Seasons)(((RENVEVIATimeData.LocalTime.Month % 12) / 3 + 3) % 4);
			WorldMapSeason currentSeason = seasons.Find(s => s.Season.Equals(season));
			return currentSeason.Exists() ? currentSeason : seasons.First();
		}
	}

	/// <summary>
	/// The id of the region unlocked at the start of a new game.
	/// </summary>
	public string StartRegion { get { return startRegion; } }

	/// <summary>
	/// The levels (interiors) of the world.
	/// </summary>
	public List<Interior> Levels { get { return levels; } }

	/// <summary>
	/// The settings of the days of the week.
	/// </summary>
	public WorldMapDaySettingsDropDownList DaySettings { get { return daySettings; } }

	/// <summary>
	/// The width of the world map.
	/// </summary>
	public int Width { get { return width; } }

	/// <summary>
	/// The height of the world map.
	/// </summary>
	public int Height { get { return height; } }
	#endregion
}
