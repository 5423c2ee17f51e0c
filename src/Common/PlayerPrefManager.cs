using UnityEngine;
using UnityEngine.SceneManagement;

namespace Common
{
    /// <summary>
    /// The player's progress, kept in PlayerPrefs: the last played level, how many levels are open,
    /// each level's state and how many of each bottle the player has. Also loads levels.
    /// </summary>
    public class PlayerPrefManager
    {
        public struct BottleState
        {
            public int count;
        }

        const string selectedLevelKey = "selectedLevelId";
        const string openLevelCountKey = "openLevelCount";
        const string levelKeyPrefix = "level_";
        const string bottleKeyPrefix = "bottle_";

        /// <summary>
        /// The level played last, or being played.
        /// </summary>
        public static int selectedLevelId
        {
            get { return PlayerPrefs.GetInt(selectedLevelKey, 0); }
            set { PlayerPrefs.SetInt(selectedLevelKey, value); }
        }

        /// <summary>
        /// Levels below this index are open; a new player has one.
        /// </summary>
        public static int openLevelCount
        {
            get { return PlayerPrefs.GetInt(openLevelCountKey, 1); }
            set { PlayerPrefs.SetInt(openLevelCountKey, value); }
        }

        public static LevelState GetLevel(int id)
        {
            return new LevelState { status = (LevelState.Status)PlayerPrefs.GetInt(levelKeyPrefix + id) };
        }

        static void SetLevel(int id, LevelState.Status status)
        {
            PlayerPrefs.SetInt(levelKeyPrefix + id, (int)status);
        }

        public static BottleState GetBottle(int id)
        {
            return new BottleState { count = PlayerPrefs.GetInt(bottleKeyPrefix + id) };
        }

        static bool IsLevelOpen(int id)
        {
            return id < openLevelCount || GetLevel(id).status != LevelState.Status.Unavailable;
        }

        /// <summary>
        /// The first completion awards the level's bottle; completing a level opens the next.
        /// </summary>
        public static void CompleteLevel(int id)
        {
            if (GetLevel(id).status != LevelState.Status.Completed)
            {
                SetLevel(id, LevelState.Status.Completed);
                int bottleId = LevelList.Levels(id).bottleId;
                PlayerPrefs.SetInt(bottleKeyPrefix + bottleId, GetBottle(bottleId).count + 1);
            }
            if (openLevelCount < id + 2)
            {
                openLevelCount = id + 2;
            }
        }

        /// <summary>
        /// Makes the level the selected one, gives its game its index and loads its scene; with
        /// onlyIfOpen a level that is not open is left alone.
        /// </summary>
        public static void LoadLevelById(int id, bool onlyIfOpen)
        {
            if (onlyIfOpen && !IsLevelOpen(id))
            {
                return;
            }
            LevelList.Level level = LevelList.Levels(id);
            int levelIndex = 0;
            for (int i = 0; i < id; i++)
            {
                if (LevelList.Levels(i).path == level.path)
                {
                    levelIndex++;
                }
            }
            selectedLevelId = id;
            LevelParams.Instance().levelIndex = levelIndex;
            SceneManager.LoadScene(level.path);
        }

        /// <summary>
        /// Loads the level after the selected one. withHops hops over completed levels; openNext
        /// opens the level loaded even though the selected one may not be completed.
        /// </summary>
        public static void LoadNextLevel(bool withHops, bool openNext)
        {
            LoadLevelAfter(selectedLevelId, withHops, openNext);
        }

        /// <summary>
        /// Loads the first level that is not completed.
        /// </summary>
        public static void LoadNextLevelWithHops()
        {
            LoadLevelAfter(-1, true, false);
        }

        /// <summary>
        /// Past the last level the main menu shows the Rebirth menu.
        /// </summary>
        static void LoadLevelAfter(int id, bool withHops, bool openNext)
        {
            do
            {
                id++;
            } while (withHops && id < LevelList.Levels().Length && GetLevel(id).status == LevelState.Status.Completed);

            if (id >= LevelList.Levels().Length)
            {
                MainMenuManager.Load(MenuId.Rebirth);
                return;
            }
            if (openNext && !IsLevelOpen(id))
            {
                SetLevel(id, LevelState.Status.Available);
            }
            LoadLevelById(id, true);
        }
    }
}
