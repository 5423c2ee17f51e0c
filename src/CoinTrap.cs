using UnityEngine;

public class CoinTrap : MonoBehaviour {
  public BalancingScalesManager manager;

  /// <summary>
  /// Assumes every collider entering the trigger carries a Coin.
  /// </summary>
  void OnTriggerEnter2D (Collider2D other) {
    var coin = other.GetComponent<Coin> ();
    if (coin.isTheOne) {
      manager.GameOver ("You won!");
    } else {
      manager.GameOver ("You lost!");
    }
  }
}
