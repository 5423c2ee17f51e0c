using System.Collections;
using Common;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shown at the end of a level with a message and the level's bottle; its Next button loads the
/// next level. Uses only its own fields, since it may be shown before its Awake has run.
/// </summary>
public class EndPanel : MonoBehaviour
{
    public Text messageText;
    public Image bottleImage;

    /// <summary>
    /// Waits a frame so the last move shows first, then shows the panel with the message followed
    /// by the bottle's name.
    /// </summary>
    public IEnumerator onWin(string message)
    {
        yield return null;
        BottleList.BottleInfo bottle = BottleList.bottles[LevelList.Levels(PlayerPrefManager.selectedLevelId).bottleId];
        messageText.text = message + bottle.flatName;
        bottleImage.sprite = Resources.Load<Sprite>(bottle.path);
        gameObject.SetActive(true);
    }

    public void OnClickNext()
    {
        PlayerPrefManager.LoadNextLevel(false, true);
    }
}
