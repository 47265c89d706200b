// The start: loading panel, the UI scene, the main menu with the saved values, Escape.
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void StartShowsLoadingThenMainMenuWithSavedGoldAndEscapeGoesBack()
    {
        string dir;
        using (var game = new Game())
        {
            dir = game.SaveDir;
            game.Start(seconds: 0.2f);
            Assert.NotNull(game.Panel<PanelLoading>());
            game.Wait(5);
            Assert.Null(game.Panel<PanelLoading>());
            TopPanel top = game.Panel<TopPanel>();
            Assert.Equal("0", top.gold.text);
            DataManager.Instance.goldNum = 1234;
            DataManager.Instance.SetSaveData();
        }
        using (var game = new Game(dir))
        {
            game.Start();
            Assert.Equal("1234", game.Panel<TopPanel>().gold.text);
            game.Click("playBtn");
            Assert.NotNull(UIManager.mInstance.GetUIObject(EnumUIType.ChoiceLevelPanel));
            game.Key(KeyCode.Escape);
            Assert.Null(UIManager.mInstance.GetUIObject(EnumUIType.ChoiceLevelPanel));
            Assert.NotNull(UIManager.mInstance.GetUIObject(EnumUIType.PanelMain));
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }
}
