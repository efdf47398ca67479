using System;

/// <summary>
/// A row of tiles of a template level.
/// </summary>
[Serializable]
public class TemplateLevelTileRow : TileRow<TemplateLevelTile>
{
}
