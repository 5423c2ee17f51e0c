/*
 * One tile button in a grid. Init names the tile by row and column, sets its on/off sprites and
 * shows the model state. RotateClockwise turns the tile a quarter turn and reports the turn to the
 * manager. The Button is switched on and off with this component.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(SwitchableImage))]
public class ElectricChainButton : MonoBehaviour {

    [HideInInspector]
    public ElectricChainManager manager;
    [HideInInspector]
    public int row, col;
    private SwitchableImage image;
    private Button button;

    public void Init(ElectricChainGenerator.TileSprite info, ElectricChainModel.TileState state, ElectricChainManager manager, int row, int col)
    {
        transform.gameObject.name = "TileButton_" + row + "_" + col;
        this.manager = manager;
        this.row = row;
        this.col = col;
        image.switchedOn = info.spriteOn;
        image.switchedOff = info.spriteOff;
        UpdateState(state);
    }

    public void RotateClockwise()
    {
        // -90 degrees about z is a clockwise quarter turn.
        transform.Rotate(0, 0, -90);
        manager.RotateClockwise(row, col);
    }

    public void UpdateState(ElectricChainModel.TileState state)
    {
        image.Switch(state.switchedOn);
        // Sets an absolute angle from the rotation count; 3 rotations gives -270. image shares
        // this transform, so this replaces any turn made by RotateClockwise.
        image.transform.eulerAngles = new Vector3(0, 0, -90 * state.rotations);
    }

    // Use this for initialization
    void Awake () {
        // Cached here because Init and OnEnable rely on them, and Awake runs before OnEnable.
        image = GetComponent<SwitchableImage>();
        button = GetComponent<Button>();
    }

    void OnEnable()
    {
        // The Button follows this component's enabled state.
        button.enabled = true;
    }

    void OnDisable()
    {
        button.enabled = false;
    }

}
