namespace Common
{
    /// <summary>
    /// Saved progress of one level. Available marks a level opened without completing the one
    /// before it.
    /// </summary>
    public class LevelState
    {
        public enum Status
        {
            Unavailable, Available, Completed
        }

        public Status status;
    }
}
