/*
 * Runs the main menu scene and switches which of its four panels is visible. The static Load
 * stores the panel to open and reloads the scene. The new instance's Awake then sets up the
 * analytics user, calls the ad manager's banner method, shows that panel and resets the choice to
 * Main. ShowMenu hides every panel, activates the named one, gives a control focus through the
 * EventSystem and shows the menu decorations. The last two methods pass level loading on to
 * PlayerPrefManager.
 */
using System;

using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using GoogleMobileAds.Api;

/// <summary>
/// Awake passes MenuOnLoad.ToString() to ShowMenu, so each name here must match one of the case
/// strings there.
/// </summary>
public enum MenuId
{
    Main, LevelSelect, About, Rebirth
    
}

namespace Common
{
    public class MainMenuManager : MonoBehaviour
    {
        public GameObject MainMenu;
        public GameObject LevelsMenu;
        public GameObject AboutMenu;
        public GameObject RebirthMenu;

        public GameObject MenuButton;
        public GameObject AboutButton;
        public GameObject LevelSelectButton;
        public GameObject owl;
        public GameObject clickingHand;

        public GameObject wheel; 

        /// <summary>
        /// Static, so the choice survives the scene reload that Load triggers.
        /// </summary>
        static MenuId MenuOnLoad = MenuId.Main;

        public static void Load(MenuId id)
        {
            MenuOnLoad = id;
            SceneManager.LoadScene("Scenes/MainMenu");
        }

		/// <summary>
		/// Static, so the id lasts for the whole process and not just one scene.
		/// </summary>
		static string userId;

		public static void InstantiateAmplitude() {
			Amplitude amplitude = Amplitude.Instance;
			amplitude.logging = true;
			amplitude.init("YOUR_AMPLITUDE_API_KEY");
			// The random user id is made once, so every main menu load reports the same user.
			if (userId == null) {
				// The int overload of Range excludes its upper bound, so the id is a decimal
				// string from 0 to int.MaxValue - 1.
				userId = UnityEngine.Random.Range(0, int.MaxValue).ToString();
			}
			amplitude.setUserId(userId);
		}

        void Awake()
        {
		    InstantiateAmplitude();

			AdManager.instance.ShowAdMobBanner(false);

            ShowMenu(MenuOnLoad.ToString());
            // Reset after use, so a later load that does not go through Load opens the Main panel.
            MenuOnLoad = MenuId.Main;
        }

        public void ShowMenu(string menu)
        {
            // Every panel is hidden first; a string that matches no case leaves all four hidden.
            MainMenu.SetActive(false);
            AboutMenu.SetActive(false);
            LevelsMenu.SetActive(false);
            RebirthMenu.SetActive(false);
            
            switch (menu) 
            {
                case "Main":
                    MainMenu.SetActive(true);
                    EventSystem.current.SetSelectedGameObject(MenuButton);
                    break;
                case "LevelSelect":
                    LevelsMenu.SetActive(true);
                    EventSystem.current.SetSelectedGameObject(LevelSelectButton);
                    break;
                case "About":
                    AboutMenu.SetActive(true);
                    EventSystem.current.SetSelectedGameObject(AboutButton);
                    break;
                case "Rebirth":
                    RebirthMenu.SetActive(true);
                    EventSystem.current.SetSelectedGameObject(RebirthMenu);
                    break;
            }
            
            // The hand and wheel show only on Main; the owl also stays on Rebirth.
            bool isMainMenuActive = menu == "Main";
            clickingHand.SetActive(isMainMenuActive);
            wheel.SetActive(isMainMenuActive);
            owl.SetActive(isMainMenuActive || (menu == "Rebirth"));
        }

        public void LoadLastPlayedLevel()
        {
            // Reopens the level stored as selected, e.g. the last one started.
            int selectedLevel = PlayerPrefManager.selectedLevelId;
            PlayerPrefManager.LoadLevelById(selectedLevel, true);
        }

        public void LoadNextLevelWithHops()
        {
            PlayerPrefManager.LoadNextLevelWithHops();
        }
    }
}
