namespace MRPG
{
    /// <summary>
    /// The shape type of a Tile of a TileMap.
    /// </summary>
    public enum TileMapTileType
    {
        /// <summary>
        /// The Tiles in the TileMap are Squares.
        /// </summary>
        Square,

        /// <summary>
        /// The Tiles in the TileMap are Hexagons.
        /// </summary>
        Hexagon
    }
}
