using Common;

/// <summary>
/// The owls of the main menu's wheel stand for progress: one owl is passed for every few levels
/// completed.
/// </summary>
public class OwlManager
{
    const int levelsPerOwl = 3;

    public static int GetPassedOwlCount()
    {
        int completedCount = 0;
        for (int i = 0; i < LevelList.Levels().Length; i++)
        {
            if (PlayerPrefManager.GetLevel(i).status == LevelState.Status.Completed)
            {
                completedCount++;
            }
        }
        return completedCount / levelsPerOwl;
    }
}
