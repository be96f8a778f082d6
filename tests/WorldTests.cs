/*
 * Tests world creation from the main menu: Menu resets to the Main Menu scene, finds its
 * WorldManager and types a world name, then CreateWorld either builds and loads the named world or
 * shows a fading warning.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class WorldTests : GameTest
{
    static WorldManager Menu(string typed)
    {
        Host.Reset("Main Menu");
        WorldManager wm = MainMenu();
        wm.worldName.text = typed;
        return wm;
    }

    [Fact]
    public void CreateWorldGeneratesTheNamedWorldAndLoadsGame()
    {
        WorldManager wm = Menu("Meadow");
        wm.CreateWorld();
        Map map = Map.instance;
        BlockSet blocks = BlockSet.instance;
        Host.Step();

        Assert.Equal("Game", SceneManager.GetActiveScene().name);
        Assert.Equal("Meadow", PauseGUI.worldName);
        // Map and BlockSet survive the load to Game as the same instances, while the menu's
        // WorldManager is destroyed.
        Assert.True(map && blocks && Map.instance == map && BlockSet.instance == blocks);
        Assert.False(wm);
        // The generated column at x 5, z 5 has grass at height 3 on dirt at height 2.
        Assert.Equal("Grass", At(5, 3, 5));
        Assert.Equal("Dirt", At(5, 2, 5));
    }

    [Fact]
    public void CreateWorldWithoutANameWarnsAndStays()
    {
        WorldManager wm = Menu("");
        wm.CreateWorld();
        Assert.Equal("World Name Cannot Be Empty!", wm.warningText.text);
        // An empty name shows the warning at full alpha; the scene stays and the warning fades to
        // 0 within two seconds.
        Assert.Equal(1, wm.warningText.GetComponent<CanvasGroup>().alpha);
        Host.Step();
        Assert.Equal("Main Menu", SceneManager.GetActiveScene().name);
        Assert.True(wm.warningText.GetComponent<CanvasGroup>().alpha > 0.9f);
        Host.Run(2);
        Assert.True(wm.warningText.GetComponent<CanvasGroup>().alpha <= 0);
    }
}
