using UnityEngine;
using UnityEngine.UI;

namespace Play
{
    public static partial class Scenes
    {
        /// <summary>
        /// A picture cut into three rows of three pieces, each a button that turns itself.
        /// </summary>
        static void SquarePuzzle()
        {
            var manager = Make<SquarePuzzleManager>("SquarePuzzleManager");
            manager.controller = LevelInterface();
            manager.puzzlePieces = new Button[9];
            for (int i = 0; i < 9; i++)
            {
                Button piece = null;
                piece = Tap("Piece_" + i, manager.transform, () => manager.OnPuzzlePieceChanges(piece), (i % 3 - 1) * 200, (1 - i / 3) * 200);
                piece.image.sprite = Art("SquarePuzzle_" + i, 200, 200);
                manager.puzzlePieces[i] = piece;
            }
        }
    }
}
