// The start: loading panel, the main menu, the back key, and progress kept across a restart.
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void StartShowsLoadingThenTheMainMenu()
    {
        // A 0.2 s start stops while the loading panel is still shown, and five more seconds reach
        // the main menu.
        using (var game = new Game().Start(seconds: 0.2f))
        {
            Assert.NotNull(game.Panel<PanelLoading>());
            game.Wait(5);
            Assert.Null(game.Panel<PanelLoading>());
            Assert.NotNull(Game.Open(EnumUIType.PanelMain));
            // A fresh save shows 0 gold.
            Assert.Equal("0", game.Panel<TopPanel>().gold.text);
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    [Fact]
    public void BackKeyLeavesTheLevelChooserForTheMainMenu()
    {
        using (var game = new Game().Chooser())
        {
            game.Key(KeyCode.Escape);
            Assert.Null(Game.Open(EnumUIType.ChoiceLevelPanel));
            Assert.NotNull(Game.Open(EnumUIType.PanelMain));
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    [Fact]
    public void DiamondsWonAreShownAfterARestart()
    {
        using (var game = new Game().Start())
        {
            game.Click("videoBtn");
            game.Done();
            // Restart followed by Start runs a new game on the same save, so the 10 diamonds from
            // the video show on the top bar.
            game.Restart().Start();
            Assert.Equal("10", game.Panel<TopPanel>().diamond.text);
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }
}
