/*
 * Serializable row of template tiles; InteriorTemplate stores its grid as a list of these rows.
 */
using System;

[Serializable]
public class TemplateTileRow : TileRow<TemplateTile>
{
}
