using Common;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Weighs the coins on the two pans and ends the game when a coin falls into the trap.
/// </summary>
public class BalancingScalesManager : MonoBehaviour {
  public ScalePan leftPan;
  public ScalePan rightPan;
  public Coin[] coins;
  public Text gameOverText;

  /// <summary>
  /// The heavier pan shows Heavy and the other Light; equal masses show EqualWeight, and two empty
  /// pans Unknown.
  /// </summary>
  public void OnScalePansContentChanged () {
    if (leftPan.totalMass == 0 && rightPan.totalMass == 0) {
      leftPan.ResetWeighingResult ();
      rightPan.ResetWeighingResult ();
    } else if (leftPan.totalMass == rightPan.totalMass) {
      leftPan.ResetWeighingResult (ScalePan.WeighingResult.EqualWeight);
      rightPan.ResetWeighingResult (ScalePan.WeighingResult.EqualWeight);
    } else {
      bool isLeftHeavier = leftPan.totalMass > rightPan.totalMass;
      leftPan.ResetWeighingResult (isLeftHeavier ? ScalePan.WeighingResult.Heavy : ScalePan.WeighingResult.Light);
      rightPan.ResetWeighingResult (isLeftHeavier ? ScalePan.WeighingResult.Light : ScalePan.WeighingResult.Heavy);
    }
  }

  public void GameOver (string message) {
    gameOverText.text = message;
    foreach (var coin in coins) {
      coin.GetComponent<DraggableObject> ().enabled = false;
    }
  }
}
