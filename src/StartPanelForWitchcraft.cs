/*
 * Start panel with image slots for the recipe ingredients and the result.
 */
using Common;
using UnityEngine;
using UnityEngine.UI;

public class StartPanelForWitchcraft : StartPanel
{
    public Image[] recipeBottles;
    public Image resultBottle;
}
