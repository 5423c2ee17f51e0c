/// <summary>
/// What the loaded level needs to know across scene loads: its index within its own game.
/// </summary>
public class LevelParams
{
    static LevelParams instance;

    public int levelIndex;

    public static LevelParams Instance()
    {
        if (instance == null)
        {
            instance = new LevelParams();
        }
        return instance;
    }
}
