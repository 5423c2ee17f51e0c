/*
 * Holds a coin's mass and whether it is the one coin that wins the game.
 */
using UnityEngine;

public class Coin : MonoBehaviour {
  public bool isTheOne;
  public int mass = 10;
}
