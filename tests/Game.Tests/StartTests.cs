using Xunit;

public class StartTests
{
    [Fact]
    public void StartShowsTheLoginScreenAfterTheVersionCheck()
    {
        using (var game = new GameRun())
        {
            game.See("LoginUI/btnOpenLogin");
            Assert.Equal("GameLogin", game.Get("UnityEngine.Application.loadedLevelName"));
            var log = string.Join(",", game.Server.Log);
            Assert.Matches("^1003 .*,1001 .*,5005 ", log);
        }
    }
}
