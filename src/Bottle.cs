/*
 * A draggable ingredient bottle: picking it up records where it stands, and dropping it first
 * hands the bottle to its manager and then snaps it back to that spot. The id is kept shifted up
 * by one so that zero can mean that no ingredient was ever assigned. IsUsed therefore needs both
 * an assigned id and a hidden object, which is the state SetWinState(true) leaves behind.
 */
using Common;
using UnityEngine;
using UnityEngine.UI;

public class Bottle : MonoBehaviour
{
    public DroppingManager manager;
    public BottleList.BottleInfo info;
    bool winState = false;

    DraggableObject draggableObject;
    BoxCollider2D boxCollider;

    Vector3 initialPosition;
    /// <summary>
    /// Holds the catalogue index plus one. SetId(4) stores 5 and GetId returns 4, while the default
    /// 0 marks a slot that was never given a bottle.
    /// </summary>
    int id = 0;

    public Bottle(BottleList.BottleInfo info)
    {
        this.info = info;
    }


    public Bounds bounds
    {
        get
        {
            return boxCollider.bounds;
        }
    }

    public bool IsUsed()
    {
        return id != 0 && !gameObject.activeSelf;
    }

    public void SetWinState(bool isWin)
    {
        gameObject.SetActive(!isWin);
    }

    public void SetId(int id)
    {
        this.id = id + 1;
    }

    public int GetId()
    {
        return id - 1;
    }

    public void SetImage(string path)
    {
        gameObject.GetComponentInChildren<Image>().sprite = Resources.Load<Sprite>(path);
        // Activating here makes a slot that an earlier drop hid visible and draggable again.
        gameObject.SetActive(true);
    }

    private void Awake()
    {
        draggableObject = GetComponent<DraggableObject>();
        boxCollider = gameObject.GetComponent<BoxCollider2D>();
    }

    // Start is called before the first frame update
    void Start()
    {
        boxCollider = gameObject.GetComponent<BoxCollider2D>();
        initialPosition = transform.position;
    }

    void OnEnable()
    {
        // Awake runs before OnEnable, so draggableObject is already cached here, and each
        // subscription is paired with a removal in OnDisable.
        draggableObject.onPicked += OnPicked;
        draggableObject.onDropped += OnDropped;
    }

    void OnDisable()
    {
        draggableObject.onPicked -= OnPicked;
        draggableObject.onDropped -= OnDropped;
    }

    void OnPicked()
    {
        initialPosition = transform.position;
    }

    void OnDropped()
    {
        // The manager is called while the bottle still sits where it was released, so its overlap
        // test uses the drop spot and not the home position.
        manager.OnBottleDropped(this);
        transform.position = initialPosition;
    }

    // Update is called once per frame
    void Update()
    {
        draggableObject.enabled = !winState;
    }
}
