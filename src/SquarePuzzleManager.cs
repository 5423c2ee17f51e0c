/*
 * Runs a puzzle where each click turns a piece by 90 degrees. The player wins once every piece
 * sits at 0 degrees. Start and Replay scramble the pieces, and Awake hooks Replay to the
 * controller's replay event.
 */
using UnityEngine;
using UnityEngine.UI;

public class SquarePuzzleManager : MonoBehaviour {
    public BasicLevelInterface controller;
    public Button[] puzzlePieces;

    const int rotationAngle = 90;

    bool isWin = false;

    /// <summary>
    /// Excludes 0, so each piece needs at least one click after a scramble.
    /// </summary>
    int[] rotation = new int[] { 90, 180, 270 };

    public void OnPuzzlePieceChanges(Button button)
    {
        if (isWin)
            return;
        // Wraps at a full turn. For example, 270 + 90 = 360 becomes 0, while 90 turns to 180.
        float newEuler = (int)button.transform.eulerAngles.z + rotationAngle == 360 ? 0 : button.transform.eulerAngles.z + rotationAngle;
        button.transform.eulerAngles = new Vector3(0, 0, newEuler);
        // Assumes a win, then any piece not at 0 cancels it.
        isWin = true;
        for (int i = 0; i < puzzlePieces.Length; ++i)
        {
            if ((int)puzzlePieces[i].transform.eulerAngles.z != 0)
            {
                isWin = false;
            }
        }
        if (isWin)
            controller.Win();
    }

    void RotateRandomly()
    {
        for (int i = 0; i < puzzlePieces.Length; ++i)
        {
            puzzlePieces[i].transform.eulerAngles = new Vector3(0, 0, rotation[Random.Range(0, rotation.Length)]);
        }
    }
    public bool IsWin()
    {
        return isWin;
    }
    public void Replay()
    {
        isWin = false;
        RotateRandomly();
    }
    void Awake()
    {
        controller.onReplayEvent += Replay;
    }
    void Start () {
        RotateRandomly();
    }
}
