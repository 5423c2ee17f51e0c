using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tracks the total mass of coins inside this pan's trigger and reports every change to the
/// BalancingScalesManager. The line width shows the weighing result: thin for Light and thick for
/// every other result.
/// </summary>
public class ScalePan : MonoBehaviour {
  public enum WeighingResult {
    Unknown,
    EqualWeight,
    Heavy,
    Light
  }

  [HideInInspector]
  public int totalMass;
  public BalancingScalesManager manager;

  LineRenderer lineRenderer;
  WeighingResult weighingResult;

  public void ResetWeighingResult (WeighingResult result = WeighingResult.Unknown) {
    // An unchanged result skips the line-width update.
    if (result == weighingResult) {
      return;
    }
    SetWeighingResult (result);
  }

  void SetWeighingResult (WeighingResult result) {
    weighingResult = result;
    switch (result) {
      case WeighingResult.Unknown:
      case WeighingResult.EqualWeight:
      case WeighingResult.Heavy:
        var lineWidth = 0.3f;
        lineRenderer.startWidth = lineRenderer.endWidth = lineWidth;
        break;
      case WeighingResult.Light:
        lineWidth = 0.1f;
        lineRenderer.startWidth = lineRenderer.endWidth = lineWidth;
        break;
    }
  }

  void OnTriggerEnter2D (Collider2D other) {
    var coin = other.GetComponent<Coin> ();
    // Mass is added on enter and subtracted on exit, so totalMass is the sum of the coins
    // currently overlapping the pan.
    totalMass += coin.mass;
    manager.OnScalePansContentChanged ();
  }

  void OnTriggerExit2D (Collider2D other) {
    var coin = other.GetComponent<Coin> ();
    totalMass -= coin.mass;
    manager.OnScalePansContentChanged ();
  }

  void Awake () {
    lineRenderer = GetComponent<LineRenderer> ();
    // SetWeighingResult is called directly because the field already defaults to Unknown, so
    // ResetWeighingResult would return early and the line width would never be set.
    SetWeighingResult (WeighingResult.Unknown);
  }
}
