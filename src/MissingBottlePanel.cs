/*
 * Shows a panel telling the player that a bottle is missing from the recipe. OnShow stores the
 * bottle id, fills in the message and sprite, and fades in. OnClickGet loads an earlier level that
 * awards that bottle, and OnClickNext moves on to the next level.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(FadingWindow))]
public class MissingBottlePanel : MonoBehaviour {
    public BasicLevelInterface controller;
    public Text congratsText;
    public Image bottle;

    FadingWindow fadingWindow;
    const string endString = "You are missing {0}. Get it first to complete your recipe.";

    /// <summary>
    /// Stays -1 until OnShow sets the bottle to search for.
    /// </summary>
    int id = -1;

    public void OnClickNext()
    {
        Common.PlayerPrefManager.LoadNextLevel(false, true);
        fadingWindow.FadeOut();
    }

    public void OnClickGet()
    {
        int curLevel = Common.PlayerPrefManager.selectedLevelId;
        // Walks backward from the level just before the current one, so the nearest earlier level
        // awarding the bottle is loaded. If none does, the panel only fades out.
        for(int i = curLevel - 1; i >= 0 ; i--)
        {
            if(Common.LevelList.Levels(i).bottleId == id)
            {
                Common.PlayerPrefManager.LoadLevelById(i, true);
                fadingWindow.FadeOut();
                return;
            }
        }
        fadingWindow.FadeOut();
    }

    public void OnShow(int id)
    {
        this.id = id;
        gameObject.SetActive(true);
        string path = Common.BottleList.bottles[id].path;
        congratsText.text = string.Format(endString, Common.BottleList.bottles[id].flatName);
        // A bottle with an empty path hides the image.
        if (path.Length == 0)
        {
            bottle.enabled = false;
        } else
        {
            bottle.enabled = true;
            bottle.sprite = Resources.Load<Sprite>(path);
        }
        fadingWindow.FadeIn();
    }

    void Awake()
    {
        fadingWindow = GetComponent<FadingWindow>();
    }
}
