using Xunit;

public class MainMenuTests : SceneTest
{
    [Fact]
    public void Placeholder() => Open(0);
}
