using UnityEngine;
using UnityEngine.UI;

namespace Play
{
    public static partial class Scenes
    {
        /// <summary>
        /// The manager with its generator on one object; the jar prefab (slider, canvas with the
        /// capacity text and picture, and the inactive "Get NL" hint); the tutorial's dragging hint.
        /// The jars stand at the generator's positions in "Jars", which sits at the origin.
        /// </summary>
        static void Transfusion()
        {
            var manager = Make<TransfusionManager>("Transfusion");
            var generator = manager.GetComponent<TransfusionGenerator>();
            manager.controller = LevelInterface();
            manager.pouringAudioClip = new AudioClip("Pouring", 1);
            manager.draggingHintPrefab = Engine.Prefab(Sprite("DraggingHint", 60, 60).AddComponent<DraggingHint>());
            generator.parentTransform = Make("Jars").transform;

            var jar = Engine.Prefab(Sprite("Jar", 200, 300).AddComponent<Jar>());
            // Narrower than the 250 between jars 1 and 2, lower than the 380 between the rows.
            jar.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(200, 300);
            jar.gameObject.AddComponent<Common.DraggableObject>();
            Make<Slider>("Slider", jar.transform, 120, 0);
            var canvas = Make<Canvas>("Canvas", jar.transform);
            Label("CapacityText", canvas.transform, "", 0, -170);
            Make<Image>("Image", canvas.transform);
            jar.hint = Make<FadingWindow>("Hint", jar.transform, 0, 190);
            Label("Text", jar.hint.transform, "");
            jar.hint.gameObject.SetActive(false);
            generator.jarPrefab = jar;
        }
    }
}
