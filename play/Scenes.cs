// The scenes that Unity would load, made in code from what the scripts expect: each builder makes
// the objects, sets their fields and wires the buttons, as the scene files would.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Play
{
    public static partial class Scenes
    {
        /// <summary>
        /// The keys are the paths that Player.Start compares with level paths and hands to
        /// Engine.Load.
        /// </summary>
        public static void Register()
        {
            Engine.scenes["Scenes/MainMenu"] = MainMenu;
            Engine.scenes["Scenes/Box"] = Box;
            Engine.scenes["Scenes/Constellation"] = Constellation;
            Engine.scenes["Scenes/Transfusion"] = Transfusion;
            Engine.scenes["Scenes/Witchcraft"] = Witchcraft;
            Engine.scenes["Scenes/SquarePuzzle"] = SquarePuzzle;
            Engine.scenes["Scenes/ElectricChain"] = ElectricChain;
            Engine.scenes["Scenes/BalancingScales"] = BalancingScales;
        }

        static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0)
        {
            var made = new GameObject(name);
            // Passing false keeps the local values, and a null parent makes a root object; the
            // position is then set in the parent's space, so x and y are relative to the parent.
            made.transform.SetParent(parent, false);
            made.transform.localPosition = new Vector3(x, y);
            return made;
        }

        static T Make<T>(string name, Transform parent = null, float x = 0, float y = 0) where T : Component =>
            Make(name, parent, x, y).AddComponent<T>();

        static Text Label(string name, Transform parent, string text, float x = 0, float y = 0)
        {
            var label = Make<Text>(name, parent, x, y);
            label.text = text;
            return label;
        }

        static Image Picture(string name, Transform parent, string art, float x = 0, float y = 0)
        {
            var picture = Make<Image>(name, parent, x, y);
            picture.sprite = Art(art);
            return picture;
        }

        /// <summary>
        /// The button sits on an Image object; a null action leaves it with no listener, for
        /// prefabs whose copies are wired elsewhere, and a text adds a child label named "Text".
        /// </summary>
        static Button Tap(string name, Transform parent, UnityAction onClick, float x = 0, float y = 0, string text = null)
        {
            var button = Make<Image>(name, parent, x, y).gameObject.AddComponent<Button>();
            if (onClick != null) button.onClick.AddListener(onClick);
            if (text != null) Label("Text", button.transform, text);
            return button;
        }

        /// <summary>
        /// Blank art: the scenes' own sprites are placeholders of the given size in world units.
        /// </summary>
        static Sprite Art(string name, float width = 1, float height = 1) => new Sprite(name, new Vector2(width, height));

        /// <summary>
        /// The sprite's art takes the object's name, so the show command lists the object by its
        /// own name.
        /// </summary>
        static GameObject Sprite(string name, float width, float height)
        {
            var sprite = Make<SpriteRenderer>(name);
            sprite.sprite = Art(name, width, height);
            return sprite.gameObject;
        }

        /// <summary>
        /// The camera is named "Main Camera".
        /// </summary>
        static void Camera() => Make<Camera>("Main Camera");

        /// <summary>
        /// The level UI that every game scene holds: camera, sound, the end panel and the Replay
        /// and Menu buttons.
        /// </summary>
        static BasicLevelInterface LevelInterface()
        {
            // The level interface makes its own camera, sound manager and UI, so a game scene that
            // calls it needs no separate camera.
            Camera();
            Make<SoundManager>("SoundManager");
            var ui = Make<BasicLevelInterface>("LevelInterface");
            Tap("Replay", ui.transform, ui.Replay, -400, 900, "Replay");
            Tap("Menu", ui.transform, ui.OnClickMenu, 400, 900, "Menu");
            // The end panel is a child of the interface and starts hidden; Win shows it and Replay
            // hides it again.
            ui.endPanel = Make<EndPanel>("EndPanel", ui.transform);
            ui.endPanel.messageText = Label("Message", ui.endPanel.transform, "", 0, 100);
            ui.endPanel.bottleImage = Make<Image>("Bottle", ui.endPanel.transform);
            Tap("Next", ui.endPanel.transform, ui.endPanel.OnClickNext, 0, -200, "Next");
            // Deactivated only after its children are made, so they exist under the hidden panel.
            ui.endPanel.gameObject.SetActive(false);
            return ui;
        }

        static void MainMenu()
        {
            Camera();
            // The menu gets an event system; game scenes built here make none.
            Make<EventSystem>("EventSystem");
            var manager = Make<Common.MainMenuManager>("Canvas");
            var canvas = manager.transform;

            // Each sub-menu is a child of the canvas and is given to the manager, whose ShowMenu
            // is called with the names "Main", "LevelSelect", "About" and "Rebirth".
            manager.MainMenu = Make("MainMenu", canvas);
            // The Play button is kept as the manager's menu button.
            manager.MenuButton = Tap("Play", manager.MainMenu.transform, manager.LoadNextLevelWithHops, 0, 200, "Play").gameObject;
            Tap("Continue", manager.MainMenu.transform, manager.LoadLastPlayedLevel, 0, 100, "Continue");
            Tap("Levels", manager.MainMenu.transform, () => manager.ShowMenu("LevelSelect"), 0, 0, "Levels");
            Tap("About", manager.MainMenu.transform, () => manager.ShowMenu("About"), 0, -100, "About");
            Tap("Rebirth", manager.MainMenu.transform, () => manager.ShowMenu("Rebirth"), 0, -200, "Rebirth");

            manager.LevelsMenu = Make("LevelsMenu", canvas);
            var levels = manager.LevelsMenu.transform;
            var select = manager.LevelsMenu.AddComponent<LevelSelectPanel>();
            var snap = manager.LevelsMenu.AddComponent<ScrollSnapRect>();
            snap.container = Make("Pages", levels).transform;
            snap.pageSelectionIcons = Make("PageIndicators", levels, 0, -500).transform;
            snap.selectedPage = Art("PageSelected");
            snap.unselectedPage = Art("Page");
            // The page prototype sits inside the snap container, where the pages go.
            select.pagePrototype = Make("Page", snap.container);
            var indicator = Picture("PageIndicator", snap.pageSelectionIcons, "Page");
            indicator.rectTransform.sizeDelta = new Vector2(40, 40);
            select.pageIndicatorPrototype = indicator.gameObject;
            // The empty text still makes the "Text" child on the level button prefab.
            select.levelButtonPrefab = Engine.Prefab(Tap("LevelButton", null, null, 0, 0, ""));
            // The checkmark is placed on the prefab itself, at (30, -30) from the button's centre.
            Picture("Checkmark", select.levelButtonPrefab.transform, "Checkmark", 30, -30);
            manager.LevelSelectButton = Tap("Back", levels, () => manager.ShowMenu("Main"), 0, -600, "Back").gameObject;

            manager.AboutMenu = Make("AboutMenu", canvas);
            Label("Text", manager.AboutMenu.transform, "Puzzles of blocks, stars, jars and potions.");
            manager.AboutButton = Tap("Back", manager.AboutMenu.transform, () => manager.ShowMenu("Main"), 0, -600, "Back").gameObject;

            manager.RebirthMenu = Make("RebirthMenu", canvas);
            Label("Text", manager.RebirthMenu.transform, "You have passed every level.");
            Tap("Back", manager.RebirthMenu.transform, () => manager.ShowMenu("Main"), 0, -600, "Back");

            manager.owl = Picture("Owl", canvas, "Owl", 0, 600).gameObject;
            manager.clickingHand = Picture("ClickingHand", canvas, "ClickingHand", 100, 200).gameObject;
            // The wheel is a root object far below the menu, at y -1200, with a circle collider of
            // radius 650.
            var wheel = Make<Common.RotatingWheel>("Wheel", null, 0, -1200);
            wheel.gameObject.AddComponent<CircleCollider2D>().radius = 650;
            wheel.owlButtonPrefab = Engine.Prefab(Tap("OwlButton", null, null));
            wheel.totalOwlCount = 13;
            wheel.openedOwlColor = new Color(1, 0.85f, 0.4f);
            wheel.closedOwlColor = new Color(0.3f, 0.3f, 0.3f);
            manager.wheel = wheel.gameObject;
        }
    }
}
