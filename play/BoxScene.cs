using UnityEngine;

namespace Play
{
    public static partial class Scenes
    {
        /// <summary>
        /// A block's pivot is the centre of its first cell and its collider covers its cells from
        /// there, one unit a cell; the generator scales it to the grid.
        /// </summary>
        static GameObject Block(string name, int size)
        {
            var block = Sprite(name, size, 1);
            var collider = block.AddComponent<BoxCollider2D>();
            collider.size = new Vector2(size, 1);
            collider.offset = new Vector2((size - 1) / 2f, 0);
            block.AddComponent<BoxBlock>();
            return Engine.Prefab(block);
        }

        static void Box()
        {
            var manager = Make<BoxManager>("Box");
            var generator = manager.gameObject.AddComponent<BoxGenerator>();
            generator.boxRectangle = new Rect(-300, -300, 600, 600);
            generator.boxWidth = 6;
            generator.boxHeight = 6;
            generator.blockPrefab2x1 = Block("Block2x1", 2);
            generator.blockPrefab3x1 = Block("Block3x1", 3);
            generator.targetBlockPrefab = Block("TargetBlock", 2);
            generator.exitPrefab = Engine.Prefab(Sprite("Exit", 1, 0.25f));
            manager.draggingHintPrefab = Engine.Prefab(Sprite("DraggingHint", 60, 60).AddComponent<DraggingHint>());
            manager.boxDraggingAudioClip = new AudioClip("BoxDragging", 0.3f);
            manager.controller = LevelInterface();
        }
    }
}
