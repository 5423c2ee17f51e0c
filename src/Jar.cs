/*
 * A draggable jar in a liquid-pouring puzzle. It shows its fill through a slider and a
 * "plenum/capacity L" label, and reports being picked and dropped to the TransfusionManager.
 * Initialize loads capacity, fill, target, position and image from generator data. Start records
 * the fill and position set at that moment so SetWinState(false) can restore them. AddLiquid fills
 * up to capacity and returns the overflow, and IsWin is true only for a target jar whose fill
 * equals its target.
 */
using UnityEngine;
using UnityEngine.UI;
using Common;

public class Jar : MonoBehaviour {
    public TransfusionManager manager;
    public int capacity;
    public int plenum;
    /// <summary>
    /// The value -1 marks a jar with no target, so IsTargetJar and IsWin are false for it and its
    /// hint is never shown.
    /// </summary>
    public int winPlenum = -1;
    public string imagePath;
    public FadingWindow hint;

    /// <summary>
    /// Captured in Start and used by SetWinState(false) and OnDropped to undo the player's changes.
    /// </summary>
    private int initialPlenum;
    private Vector3 initialPosition;
    private bool winState = false;
    private DraggableObject draggableObject;
    private Canvas canvas;
    private Text capacityText;
    private SpriteRenderer spriteRenderer;
    private BoxCollider2D boxCollider;
    private Slider slider;
    private Image image;

    private void Awake()
    {
        slider = GetComponentInChildren<Slider>();
        slider.minValue = 0;
        draggableObject = GetComponent<DraggableObject>();
        spriteRenderer = GetComponent<SpriteRenderer>();
        boxCollider = gameObject.GetComponent<BoxCollider2D>();

        GameObject cObject = transform.Find("Canvas").gameObject;
        if (cObject != null)
            canvas = cObject.GetComponent<Canvas>();

        // The child canvas holding the label and image starts at sorting order 1. The drag
        // handlers shift this value and the sprite's order by the same amount.
        canvas.sortingOrder = 1;
        cObject = transform.Find("Canvas/CapacityText").gameObject;
        if (cObject != null)
            capacityText = cObject.GetComponent<Text>();

        cObject = transform.Find("Canvas/Image").gameObject;
        if (cObject != null)
            image = cObject.GetComponent<Image>();
    }

    private void Start()
    {
        initialPlenum = plenum;
        initialPosition = transform.position;

        // The slider range is 0 to capacity, so its value reads directly as the fill.
        slider.maxValue = capacity;
        slider.value = plenum;

        UpdateCapacity();
    }

    private void OnEnable()
    {
        draggableObject.onPicked += OnPicked;
        draggableObject.onDropped += OnDropped;
    }

    private void OnDisable()
    {
        draggableObject.onPicked -= OnPicked;
        draggableObject.onDropped -= OnDropped;
    }

    private void OnPicked()
    {
        // Raising both orders by 3 draws the dragged jar and its label over the other jars.
        PutObjectToFront();
        manager.OnJarPicked(this);
    }
    private void OnDropped()
    {
        // Lowering by the same 3 returns the orders to their earlier values. The manager is told
        // before the jar snaps back, so during that call the jar is still at the drop point.
        PutObjectToBack();
        manager.OnJarDropped(this);
        transform.position = initialPosition;
    }

    private void PutObjectToFront()
    {
        spriteRenderer.sortingOrder += 3;
        canvas.sortingOrder += 3;
    }

    private void PutObjectToBack()
    {
        spriteRenderer.sortingOrder -= 3;
        canvas.sortingOrder -= 3;
    }

    /// <summary>
    /// Return number of that position not filled
    /// </summary>
    public int AddLiquid(int maxAmountToAdd)
    {
        // Only the upper bound is clamped. For example, with capacity 5 and plenum 3, adding 4
        // gives 7, so 2 is returned and plenum becomes 5.
        plenum += maxAmountToAdd;

        // Store empty position
        int emptyPosition = 0;

        // Clamp max = capacity
        if (plenum > capacity)
        {
            // Store number of that position not filled
            emptyPosition = plenum - capacity;
            plenum = capacity;
        }

        // Refresh tooltip
        UpdateCapacity();
        return emptyPosition;
    }

    public void SetPlenum(int newPlenum)
    {
        // Sets the fill directly with no clamping to capacity, then refreshes the label and
        // slider.
        plenum = newPlenum;
        UpdateCapacity();
    }

    public void ShowHintIfNeeded(bool isVisible)
    {
        // Only jars with a target have a hint to show or hide.
        if (!IsTargetJar())
            return;

        if (isVisible)
        {
            hint.FadeIn();
        }
        else
        {
            hint.FadeOut();
        }
    }

    private void UpdateCapacity()
    {
        // For example, plenum 3 and capacity 5 give "3/5L".
        capacityText.text = plenum.ToString() + "/" + capacity.ToString() + "L";
        slider.value = plenum;
    }

    private bool IsTargetJar()
    {
        return winPlenum != -1;
    }

    public void SetWinState(bool state)
    {
        winState = state;

        // A won jar can no longer be dragged. Leaving the win state restores the fill and position
        // recorded in Start.
        draggableObject.enabled = !winState;
        if (!winState)
        {
            plenum = initialPlenum;
            UpdateCapacity();

            transform.position = initialPosition;
        }
    }

    public bool IsWin()
    {
        return IsTargetJar() && plenum == winPlenum;
    }

    public void Initialize(TransfusionGenerator.JarInfo info)
    {
        capacity = info.capacity;
        plenum = info.initialPlenum;
        winPlenum = info.targetPlenum;

        // ShowHintIfNeeded does nothing unless the target from info is not -1.
        ShowHintIfNeeded(true);
        hint.GetComponentInChildren<Text>().text = string.Format("Get {0}L", winPlenum);

        transform.localPosition = info.position;

        imagePath = info.imagePath;
        image.sprite = Resources.Load<Sprite>(imagePath);
        // Scales only x and y and leaves z at 1.
        image.rectTransform.localScale = new Vector3(info.scale, info.scale, 1);
    }

    public Bounds bounds
    {
        // Comes from the jar's 2D collider.
        get { return boxCollider.bounds; }
    }
}
