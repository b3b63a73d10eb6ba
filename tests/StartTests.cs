using UnityEngine;
using Xunit;

/// <summary>J1 the opening story, J2 boot to the lobby with the save.</summary>
public class StartTests : GameTest
{
    [Fact]
    public void J1_FirstLaunchPlaysTheStoryAndSkippingItStartsLoading()
    {
        BearMainController main = StartGame();

        Assert.NotNull(main.m_CGPanel);
        Assert.False(main.loadingUiController.LoadinGameObject.activeSelf);

        EngineLoop.Run(200); // the skip button shows after 2.5 s
        CGController.Instance.m_skinBtn.onClick.Invoke();

        Assert.Equal(1, GameBean.player_isFirstLogin);
        Assert.True(main.loadingUiController.LoadinGameObject.activeSelf);
    }

    [Fact]
    public void J1_WithASaveThereIsNoStoryAndLoadingStartsAtOnce()
    {
        PlayerPrefs.SetString("localbean", "{}");
        BearMainController main = StartGame();

        Assert.Null(main.m_CGPanel);
        Assert.True(main.loadingUiController.LoadinGameObject.activeSelf);
    }
}
