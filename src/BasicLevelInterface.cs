using System;
using Common;
using UnityEngine;

/// <summary>
/// The level UI of every game scene: Replay and Menu buttons and the end panel. Games subscribe to
/// its replay and win events.
/// </summary>
public class BasicLevelInterface : MonoBehaviour
{
    public event Action onReplayEvent;
    public event Action onWinEvent;

    public EndPanel endPanel;
    /// <summary>
    /// Only potion levels have one.
    /// </summary>
    public MissingBottlePanel missingBottlePanel;

    const string winMessage = "You got ";

    /// <summary>
    /// Hides the end panel and lets the game put the level back as it started.
    /// </summary>
    public void Replay()
    {
        endPanel.gameObject.SetActive(false);
        if (onReplayEvent != null)
        {
            onReplayEvent();
        }
    }

    /// <summary>
    /// Completes the level, which opens the next and awards its bottle, then shows the end panel.
    /// </summary>
    public void Win()
    {
        if (onWinEvent != null)
        {
            onWinEvent();
        }
        PlayerPrefManager.CompleteLevel(PlayerPrefManager.selectedLevelId);
        StartCoroutine(endPanel.onWin(winMessage));
    }

    /// <summary>
    /// Returns to the level select on the page of this level.
    /// </summary>
    public void OnClickMenu()
    {
        LevelSelectPanel.LevelIdToShow = PlayerPrefManager.selectedLevelId;
        MainMenuManager.Load(MenuId.LevelSelect);
    }

    /// <summary>
    /// A recipe whose potion is not brewed yet needs every ingredient: the first one the player has
    /// none of is shown on the missing bottle panel.
    /// </summary>
    void Start()
    {
        Recipe recipe = LevelList.Levels(PlayerPrefManager.selectedLevelId).recipe;
        if (recipe == null || PlayerPrefManager.GetBottle(recipe.result).count > 0)
        {
            return;
        }
        foreach (int ingredient in recipe.ingredients)
        {
            if (PlayerPrefManager.GetBottle(ingredient).count == 0)
            {
                missingBottlePanel.OnShow(ingredient);
                return;
            }
        }
    }
}
