using UnityEngine;

/// <summary>
/// Turns tiles in the model as their buttons are tapped and wins when the chain is complete.
/// </summary>
[RequireComponent(typeof(ElectricChainGenerator))]
public class ElectricChainManager : MonoBehaviour
{
    public BasicLevelInterface controller;

    ElectricChainGenerator.LevelInfo level;
    ElectricChainModel model;
    ElectricChainButton[,] buttons;

    /// <summary>
    /// A complete chain locks the tiles.
    /// </summary>
    public void RotateClockwise(int row, int col)
    {
        model.RotateClockwise(row, col);
        UpdateButtons();
        if (model.IsComplete)
        {
            SetButtonsEnabled(false);
            controller.Win();
        }
    }

    void UpdateButtons()
    {
        foreach (ElectricChainButton button in buttons)
        {
            button.UpdateState(model.GetState(button.row, button.col));
        }
    }

    void SetButtonsEnabled(bool isEnabled)
    {
        foreach (ElectricChainButton button in buttons)
        {
            button.enabled = isEnabled;
        }
    }

    /// <summary>
    /// Restores the level's starting turns and unlocks the tiles.
    /// </summary>
    void Replay()
    {
        model = new ElectricChainModel(level.sides, level.rotations);
        UpdateButtons();
        SetButtonsEnabled(true);
    }

    void Awake()
    {
        controller.onReplayEvent += Replay;
    }

    void Start()
    {
        ElectricChainGenerator generator = GetComponent<ElectricChainGenerator>();
        level = generator.GenerateLevel(LevelParams.Instance().levelIndex);
        model = new ElectricChainModel(level.sides, level.rotations);
        buttons = generator.CreateButtons(model, level, this);
    }
}
