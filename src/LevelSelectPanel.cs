using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Common;

/// <summary>
/// Builds the paged level grid for a ScrollSnapRect. Awake clones one page per levelsPerPanel
/// levels, one page indicator per page and one button per level, then sets each button's state from
/// PlayerPrefManager. The first Update scrolls to the page to show. Later OnEnable calls refresh
/// the buttons and scroll again.
/// </summary>
public class LevelSelectPanel : MonoBehaviour
{
    /// <summary>
    /// A one-shot request: SetActivePage reads this value and then puts it back to -1.
    /// </summary>
    public static int LevelIdToShow = -1;

    public GameObject pagePrototype;
    public GameObject pageIndicatorPrototype;
    public Button levelButtonPrefab;
    public int levelsPerPanel = 12;

    ScrollSnapRect snapRect; 
    Button[] buttons;
    bool isFirstUpdate = true;

    private void InitPageIndicators(int count)
    {
        GameObject[] indicators = new GameObject[count];
        // The prototype serves as the first indicator, and count - 1 clones follow it.
        indicators[0] = pageIndicatorPrototype;
        for (int i = 1; i < count; i++)
        {
            indicators[i] = Instantiate(pageIndicatorPrototype, pageIndicatorPrototype.transform.parent);
        }
        var width = pageIndicatorPrototype.GetComponent<RectTransform>().rect.width;
        for (int i = 0; i < count; i++)
        {
            var indicator = indicators[i].GetComponent<RectTransform>();
            var oldPos = indicator.localPosition;
            // Centres the row on the prototype's x. For 3 indicators of width w, the offsets are
            // -w, 0 and +w.
            indicator.localPosition = new Vector3(oldPos.x - width * (count - 1) / 2 + (i * width), oldPos.y, oldPos.z); ;
        }
    }

    private void InitPages(int count)
    {
        GameObject[] pages = new GameObject[count];
        pages[0] = pagePrototype;
        for (int i = 1; i < count; i++)
        {
            pages[i] = Instantiate(pagePrototype, pagePrototype.transform.parent);
        }
        var levels = LevelList.Levels();
        buttons = new Button[levels.Length];
        for (int i = 0; i < levels.Length; i++)
        {
            // Integer division fills the pages in order: with 12 per panel, level index 12 is the
            // first button on page 1.
            int pageId = i / levelsPerPanel;
            Button button = Instantiate(levelButtonPrefab, pages[pageId].transform);
            button.name = "Level_" + (i + 1) + "_Button";
            button.image.sprite = Resources.Load<Sprite>("LevelButtons/" + LevelList.levelNameToButtonName(levels[i].path));
            // Buttons start disabled, and UpdateButtonsState enables them afterwards.
            button.interactable = false;
            SetButtonListener(button, i);
            Text buttonText = button.GetComponentInChildren<Text>();
            buttonText.text = (i + 1).ToString();
            buttons[i] = button;
        }
    }

    private void SetButtonListener(Button levelButton, int levelIndex)
    {
        levelButton.onClick.RemoveAllListeners();
        // The lambda captures the levelIndex parameter, so each call gets its own copy and each
        // button keeps its own index.
        levelButton.onClick.AddListener(() =>
        {
            PlayerPrefManager.LoadLevelById(levelIndex, true);
        });
    }

    private void UpdateButtonsState()
    {
		int openLevelCount = PlayerPrefManager.openLevelCount;
        for (int i = 0; i < buttons.Length; i++)
        {
            var level = PlayerPrefManager.GetLevel(i);
            var status = level.status;

            // A button is enabled when its index is below the open count, or when its saved status
            // is anything other than Unavailable.
            buttons[i].interactable = i < openLevelCount || (status != LevelState.Status.Unavailable);
			
			bool isCompleted = status == LevelState.Status.Completed;
			
			var checkmark = buttons[i].transform.Find("Checkmark").gameObject;
			
			checkmark.SetActive(isCompleted);
        }
    }

    void SetActivePage()
    {
        int levelToShow = LevelIdToShow;
        LevelIdToShow = -1;
        // With no request, the page of the stored selected level is shown. Example: level index 14
        // with 12 per panel is on page 1.
        if (levelToShow == -1)
        {
            levelToShow = PlayerPrefManager.selectedLevelId;
        }
        int page = levelToShow / levelsPerPanel;
        snapRect.SetPage(page);
        snapRect.SetPageSelection(page);
    }
    void Awake()
    {
        snapRect = GetComponent<ScrollSnapRect>();
        // Rounds up, so a part-filled last page still gets one: 30 levels at 12 per panel gives
        // (30 + 11) / 12 = 3.
        int panelCount = (LevelList.Levels().Length + levelsPerPanel - 1) / levelsPerPanel;
        InitPages(panelCount);
        InitPageIndicators(panelCount);
        UpdateButtonsState();
    }
    void OnEnable()
    {
        // The first enable is skipped because Awake has just set the buttons and the first Update
        // does the scrolling.
        if (!isFirstUpdate)
        {
            UpdateButtonsState();
            SetActivePage();
        }
    }
    void Update()
    {
        // Scrolling waits for the first Update, which Unity runs after every component's Start.
        if (isFirstUpdate)
        {
            SetActivePage();
            isFirstUpdate = false;
        }
    }
}
