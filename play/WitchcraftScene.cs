/*
 * Builds the potion scene: the level interface, a manager with a pot, five draggable bottles, an
 * explosion prefab and sound, and hidden panels for recipes, loss and a missing bottle. Every
 * panel is a child of the level interface and is deactivated after its children are made. The
 * manager holds the pot, bottles, explosion and recipe and loss panels, and the missing bottle
 * panel is stored on the interface instead.
 */
using Common;
using UnityEngine;
using UnityEngine.UI;

namespace Play
{
    public static partial class Scenes
    {
        /// <summary>
        /// The pot in the middle with five bottles in a row below it; the recipe panels, the loss
        /// panel and the missing bottle panel start hidden.
        /// </summary>
        static void Witchcraft()
        {
            // The interface comes first because every panel below is parented to it.
            var ui = LevelInterface();
            var manager = Make<WitchcraftManager>("WitchcraftManager");
            manager.controller = ui;
            // The pot is a 400 by 300 collider on its own child of the manager, with its picture
            // as a child.
            manager.pot = Make<BoxCollider2D>("Pot", manager.transform);
            manager.pot.size = new Vector2(400, 300);
            Picture("Image", manager.pot.transform, "Pot");
            manager.bottles = new Bottle[5];
            for (int i = 0; i < manager.bottles.Length; i++)
            {
                // The x position 200 times i minus 400 places the bottles at -400, -200, 0, 200
                // and 400, centred under the pot.
                var bottle = Make<DraggableObject>("Bottle" + i, manager.transform, 200 * i - 400, -500).gameObject;
                bottle.AddComponent<BoxCollider2D>().size = new Vector2(150, 200);
                manager.bottles[i] = bottle.AddComponent<Bottle>();
                manager.bottles[i].manager = manager;
                Make<Image>("Image", bottle.transform);
            }
            manager.explosionParticle = Engine.Prefab(Make<ParticleSystem>("Explosion"));
            manager.explosionParticle.main.duration = 1;
            manager.explosionParticle.main.startLifetime = new ParticleSystem.MinMaxCurve(0.5f);
            manager.explosionAudioClip = new AudioClip("Explosion", 1);
            // One recipe panel for each ingredient count, from two to four.
            manager.panelForTwo = RecipePanel("PanelForTwo", ui.transform, 2);
            manager.panelForThree = RecipePanel("PanelForThree", ui.transform, 3);
            manager.panelForFour = RecipePanel("PanelForFour", ui.transform, 4);

            manager.lossPanel = Make<LossPanel>("LossPanel", ui.transform);
            manager.lossPanel.controller = ui;
            Label("Text", manager.lossPanel.transform, "The potion is spoiled.", 0, 100);
            Tap("Replay", manager.lossPanel.transform, manager.lossPanel.OnButtonReplay, 0, -200, "Replay");
            manager.lossPanel.gameObject.SetActive(false);

            // BasicLevelInterface.Start calls OnShow on this panel with the first ingredient of an
            // unbrewed recipe that the player has none of.
            var missing = ui.missingBottlePanel = Make<MissingBottlePanel>("MissingBottlePanel", ui.transform);
            missing.controller = ui;
            missing.congratsText = Label("Text", missing.transform, "", 0, 200);
            missing.bottle = Make<Image>("Bottle", missing.transform);
            Tap("Next", missing.transform, missing.OnClickNext, 200, -300, "Next");
            Tap("Get", missing.transform, missing.OnClickGet, -200, -300, "Get");
            missing.gameObject.SetActive(false);
        }

        /// <summary>
        /// A start panel with a labelled image for each ingredient and for the potion, and an OK
        /// button that hides it.
        /// </summary>
        static StartPanelForWitchcraft RecipePanel(string name, Transform parent, int count)
        {
            var panel = Make<StartPanelForWitchcraft>(name, parent);
            panel.recipeBottles = new Image[count];
            for (int i = 0; i < count; i++)
            {
                // The x position 250 times i minus 125 times (count - 1) centres the row: a count
                // of 3 gives -250, 0 and 250, and a count of 2 gives -125 and 125.
                panel.recipeBottles[i] = Make<Image>("Ingredient" + i, panel.transform, 250 * i - 125 * (count - 1), 200);
                Label("Text", panel.recipeBottles[i].transform, "", 0, -100);
            }
            panel.resultBottle = Make<Image>("Potion", panel.transform, 0, -200);
            Label("Text", panel.resultBottle.transform, "", 0, -100);
            // OK calls the panel's Hide.
            Tap("OK", panel.transform, panel.Hide, 0, -500, "OK");
            panel.gameObject.SetActive(false);
            return panel;
        }
    }
}
