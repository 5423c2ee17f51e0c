/*
 * Runs the potion-brewing level. Awake loads the recipe for the selected level, fills the bottle
 * slots with the recipe's ingredients plus other bottles the player owns, shuffles them and shows
 * the recipe panel. Every drop ends in VerifyRecipe: any used bottle that is not in the recipe
 * shows the loss panel, and the level is won once the count of used bottles reaches the ingredient
 * count. If the player already owns the result, the level ends at once with the "already brewed"
 * message and no recipe panel.
 */
using System;
using System.Collections.Generic;
using Common;
using UnityEngine;
using UnityEngine.UI;

public class WitchcraftManager : DroppingManager
{
    public BasicLevelInterface controller;
    
    public Bottle[] bottles;
    public BoxCollider2D pot;

    public ParticleSystem explosionParticle;
    public AudioClip explosionAudioClip;
    
    public StartPanelForWitchcraft panelForTwo;
    public StartPanelForWitchcraft panelForThree;
    public StartPanelForWitchcraft panelForFour;

    public LossPanel lossPanel;

    Recipe recipe;

    private const string alreadyAchieved = "You have already brewed ";

    public void OnShowRecipe()
    {
        BottleList.BottleInfo[] bottleList = BottleList.bottles;

        StartPanelForWitchcraft panel;

        // Recipes with two, three or four ingredients each have their own panel; any other count
        // shows no panel.
        switch (recipe.ingredients.Length)
        {
            case 2:
                panel = panelForTwo;
                break;
            case 3:
                panel = panelForThree;
                break;
            case 4:
                panel = panelForFour;
                break;
            default:
                return;
        }

        for (int i = 0; i < recipe.ingredients.Length; ++i)
        {
            panel.recipeBottles[i].sprite = Resources.Load<Sprite>(bottleList[recipe.ingredients[i]].path);
            panel.recipeBottles[i].GetComponentInChildren<Text>().text = bottleList[recipe.ingredients[i]].name;
        }

        panel.resultBottle.sprite = Resources.Load<Sprite>(bottleList[recipe.result].path);
        panel.resultBottle.GetComponentInChildren<Text>().text = bottleList[recipe.result].name;

        panel.Show();
    }

    public override void OnBottleDropped(Bottle bottle)
    {
        if (bottle.bounds.Intersects(pot.bounds))
        {
            bottle.SetWinState(true);

            SoundManager.instance.PlayOneShot(explosionAudioClip);

            GameObject explosion = GameObject.Instantiate(this.explosionParticle.gameObject, transform.position, transform.rotation);
            explosion.transform.SetParent(transform);

            // The effect object lives for the system's duration plus its constant start lifetime,
            // so the last particles can finish. With a duration of 1 and a lifetime of 0.5, it is
            // removed after 1.5 seconds.
            GameObject.DestroyObject(explosion, explosionParticle.main.duration + explosionParticle.main.startLifetime.constant);
        }

        // This runs after every drop, including drops that miss the pot.
        VerifyRecipe();
    }

    void VerifyRecipe()
    {
        int currentIngredients = 0;

        foreach (var bottle in bottles)
        {
            // Bottles count only once they carry an id and have been hidden by a drop into the
            // pot.
            if (!bottle.IsUsed()) continue;

            if (!IsIngredientPresent(bottle.GetId()))
            {
                // One wrong ingredient is enough for a loss, and it ends the check before any win
                // is considered.
                lossPanel.OnShow();
                return;
            }

            ++currentIngredients;
        }

        if (currentIngredients >= recipe.ingredients.Length)
        {
            controller.Win();
        }
    }

    public void Replay()
    {
        SetBottlesForLevel();
    }

    static void Shuffle(List<int> list)
    {
        System.Random rndGenerator = new System.Random();

        int n = list.Count;

        while (n > 1)
        {
            // This is a Fisher–Yates shuffle. Next(n--) picks from the unshuffled indices 0 to n−1
            // and then swaps that choice into the last unshuffled slot. For three items, index 2
            // is filled from 0..2 and then index 1 from 0..1.
            int pos = rndGenerator.Next(n--);

            int temp = list[pos];

            list[pos] = list[n];
            list[n] = temp;
        }
    }

    bool SetBottlesForLevel()
    {
        BottleList.BottleInfo[] bottleList = BottleList.bottles;

        // Ingredients always come first, followed by extra owned bottles while ingredientsCount
        // stays below the number of slots. For example, with the recipe {4, 7}, five slots and
        // owned bottles {1, 4, 9}, the list becomes 4, 7, 1, 9, because 4 is already present.
        int ingredientsCount = recipe.ingredients.Length;
        List<int> ingredients = new List<int>();

        foreach (var ingredient in recipe.ingredients)
        {
            ingredients.Add(ingredient);
        }

        for (int i = 0; i < bottleList.Length; ++i)
        {
            if (PlayerPrefManager.GetBottle(i).count > 0)
            {
                if (recipe.result == i)
                {
                    // Owning the result ends the level with the "already brewed" message, and the
                    // false return keeps Awake from showing the recipe panel.
                    StartCoroutine(controller.endPanel.onWin(alreadyAchieved));
                    return false;
                }

                bool bottleIsUnique = true;

                foreach (var ingredient in ingredients)
                {
                    if (ingredient == i)
                    {
                        bottleIsUnique = false;
                        break;
                    }
                }

                // Adding stops once the extra ingredients fill every bottle slot; the search for
                // the potion goes on.
                if (bottleIsUnique && ingredientsCount < bottles.Length)
                {
                    ingredients.Add(i);
                    ++ingredientsCount;
                }
            }
        }

        Shuffle(ingredients);

        // Only the first ingredients.Count slots are filled, so bottles must have at least as many
        // slots as the recipe has ingredients. Slots beyond that count keep their previous state.
        for (int i = 0; i < ingredients.Count; ++i)
        {
            bottles[i].SetImage(bottleList[ingredients[i]].path);
            bottles[i].SetId(ingredients[i]);
        }

        return true;
    }

    bool IsIngredientPresent(int id)
    {
        foreach (var ingredient in recipe.ingredients)
        {
            if (ingredient == id)
            {
                return true;
            }
        }

        return false;
    }

    void Awake()
    {
        controller.onReplayEvent += Replay;
        // The recipe has to be loaded before SetBottlesForLevel, which reads it.
        recipe = LevelList.Levels()[PlayerPrefManager.selectedLevelId].recipe;
        if (SetBottlesForLevel())
        {
            OnShowRecipe();
        }
    }
}
