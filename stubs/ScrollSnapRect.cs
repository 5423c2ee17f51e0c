// Stand-in for the paging scroll view script: the pages lie side by side in the container and the
// chosen one is moved into view; its indicator takes the selected sprite.
using UnityEngine;
using UnityEngine.UI;

public class ScrollSnapRect : MonoBehaviour
{
    public Transform container;
    public Transform pageSelectionIcons;
    public Sprite selectedPage;
    public Sprite unselectedPage;
    public float pageWidth = 1000;

    public void SetPage(int page)
    {
        for (int i = 0; i < container.childCount; i++)
        {
            container.GetChild(i).localPosition = new Vector3((i - page) * pageWidth, 0, 0);
        }
    }

    public void SetPageSelection(int page)
    {
        for (int i = 0; i < pageSelectionIcons.childCount; i++)
        {
            pageSelectionIcons.GetChild(i).GetComponent<Image>().sprite = i == page ? selectedPage : unselectedPage;
        }
    }
}
