using Common;
using UnityEngine;

namespace Play
{
    public static partial class Scenes
    {
        /// <summary>
        /// One object holds the manager, the tutorial tracker and the generator, in that order: the
        /// manager's Start builds the level that the tracker's Start then reads. Stars are placed
        /// as offsets from "Stars" at the origin, so their positions are the level's coordinates.
        /// </summary>
        static void Constellation()
        {
            var ui = LevelInterface();
            var background = Make<SpriteRenderer>("Background");
            var stars = Make("Stars").transform;
            var game = Make("Constellation");
            var manager = game.AddComponent<ConstellationManager>();
            var tutorial = game.AddComponent<ConstellationTutorialTracker>();
            var generator = game.AddComponent<ConstellationGenerator>();

            manager.controller = ui;
            manager.lineMaterial = new Material { name = "Line" };
            manager.lineEndsColor = Color.yellow;
            manager.lineCenterColor = Color.white;
            manager.intersectionAudioClip = new AudioClip("Intersection", 0.4f);

            var star = Sprite("Star", 10, 10);
            star.AddComponent<CircleCollider2D>().radius = 5;
            star.AddComponent<DraggableObject>();
            generator.starPrefab = Engine.Prefab(star.AddComponent<Star>());

            var bomb = Sprite("Bomb", 80, 80);
            bomb.AddComponent<BoxCollider2D>().size = new Vector2(80, 80);
            bomb.AddComponent<DraggableObject>();
            generator.bombPrefab = Engine.Prefab(bomb.AddComponent<Bomb>());
            generator.bombPrefab.explosionAudioClip = new AudioClip("Explosion", 1);

            generator.background = background;
            generator.parentTransform = stars;
            tutorial.parentTransform = stars;

            // The panel starts hidden: the tracker fades it in on tutorial levels only.
            var panel = Make<FadingWindow>("TutorialPanel", ui.transform, 0, 700);
            tutorial.tutorialInterface = panel.gameObject;
            tutorial.hintText = Label("Hint", panel.transform, "");
            panel.gameObject.SetActive(false);

            // A circle of radius 1: the tracker scales it to each move's radius.
            var target = Sprite("MoveTarget", 2, 2);
            var zone = target.AddComponent<CircleCollider2D>();
            zone.radius = 1;
            zone.isTrigger = true;
            target.AddComponent<ConstellationMoveTarget>();
            tutorial.moveTargetPrefab = Engine.Prefab(target);
            tutorial.draggingHintPrefab = Engine.Prefab(Sprite("DraggingHint", 60, 60).AddComponent<DraggingHint>());
        }
    }
}
