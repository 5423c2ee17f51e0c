/*
 * Builds the electric chain scene: a manager with the level interface, the generator's on and off
 * art for the straight, corner and tee tiles, the "Tiles" parent at (-150, 300), and a tile button
 * prefab that turns itself when tapped.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Play
{
    public static partial class Scenes
    {
        /// <summary>
        /// The generator lays copies of the tile button prefab out under "Tiles"; each copy turns
        /// itself when tapped.
        /// </summary>
        static void ElectricChain()
        {
            var manager = Make<ElectricChainManager>("ElectricChainManager");
            manager.controller = LevelInterface();
            // Nothing here adds a generator; this lookup relies on the manager's object already
            // carrying one.
            var generator = manager.GetComponent<ElectricChainGenerator>();
            generator.straightTile = TileArt("Straight");
            generator.cornerTile = TileArt("Corner");
            generator.teeTile = TileArt("Tee");
            generator.parentTransform = Make("Tiles", null, -150, 300).transform;
            // Tap gets no click action here, so the only listener the prefab's button has is the
            // rotation wired on the next line.
            var tile = Engine.Prefab(Tap("TileButton", null, null)).gameObject.AddComponent<ElectricChainButton>();
            tile.GetComponent<Button>().onClick.AddListener(tile.RotateClockwise);
            generator.tileButtonPrefab = tile;
        }

        /// <summary>
        /// Each kind gets a pair of 100 by 100 sprites, such as "CornerOn" and "CornerOff" for
        /// "Corner".
        /// </summary>
        static ElectricChainGenerator.TileSprite TileArt(string kind) =>
            new ElectricChainGenerator.TileSprite { spriteOn = Art(kind + "On", 100, 100), spriteOff = Art(kind + "Off", 100, 100) };
    }
}
