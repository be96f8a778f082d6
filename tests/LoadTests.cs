/*
 * Load tests start in the "Main Menu" scene and check that each world entry imports the right
 * blocks, sets PauseGUI.worldName and switches to the "Game" scene. Menu screens are driven
 * through Host.gui, which lists the labels drawn in a frame, and Host.click, which picks one of
 * them. The last test checks which spawns each world gets.
 */
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LoadTests : GameTest
{
    static loadEngin Engine()
    {
        Host.Reset("Main Menu");
        return Obj("WorldButtons").AddComponent<loadEngin>();
    }

    [Fact]
    public void WorldButtonImportsTheBundledMapLitAndLoadsGame()
    {
        loadEngin engine = Engine();
        // The bundled Arena map must come with the runtime builder and the full block set; IsRay
        // must be false in the cell under the Brick at y 2 and true above it.
        engine.Arena();
        Host.Step();

        Assert.Equal("Game", SceneManager.GetActiveScene().name);
        Assert.Equal("Arena", PauseGUI.worldName);
        Assert.True(Map.instance.GetComponent<RuntimeBuilder>() && BlockSet.instance.GetBlock("TNT") != null);
        Assert.Equal("Brick", At(0, 2, 0));
        Assert.Equal("Grass", At(3, 1, 3));
        Assert.False(SunLightmap.instance.raymap.IsRay(new Vector3i(0, 1, 0)));
        Assert.True(SunLightmap.instance.raymap.IsRay(new Vector3i(0, 3, 0)));
    }

    [Fact]
    public void SavedWorldIsImportedInsteadOfTheBundledMap()
    {
        loadEngin engine = Engine();
        // The PlayerPrefs flag plus ES2 bytes under the same name must make the two saved Sand
        // blocks load, while (3, 3, 3) stays empty.
        PlayerPrefs.SetString("Skull", "Yuklendi");
        ES2.Save(Encoding.UTF8.GetBytes("0 0 0 Sand\n1 0 0 Sand\n"), "Skull");
        engine.Skull();
        Host.Step();

        Assert.Equal("Game", SceneManager.GetActiveScene().name);
        Assert.Equal("Skull", PauseGUI.worldName);
        Assert.Equal("Sand", At(1, 0, 0));
        Assert.Null(At(3, 3, 3));
    }

    [Fact]
    public void RandomWorldAlwaysImportsJamboAndStartSetsFirstEntry()
    {
        loadEngin engine = Engine();
        // After the Start frame with GirisSayisi 7, ilkGiris must be 1.
        PlayerPrefs.SetInt("GirisSayisi", 7);
        Host.Step();
        Assert.Equal(1, loadEngin.ilkGiris);

        // Even with a "jambo" flag set, RandomWorld must import the jambo map, with Water at (6,
        // 1, 6).
        PlayerPrefs.SetString("jambo", "Yuklendi");
        engine.RandomWorld();
        Host.Step();
        Assert.Equal("jambo", PauseGUI.worldName);
        Assert.Equal("Water", At(6, 1, 6));
        Assert.Equal("Game", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void MainMenuScreensSwitchQuitAndLoadTheChosenSave()
    {
        Host.Reset("Main Menu");
        GameObject screens = Obj("Menu");
        screens.AddComponent<MainMenuGUI>();
        Host.Step();
        Assert.Equal(new[] { "Map Generator", "Load Map", "Quit" }, Host.gui);

        Host.click = "Quit";
        Host.Step();
        Assert.True(Application.quitRequested);

        // Load Map takes two frames to draw its screen; with no saves it offers only the message
        // and Back, and Back re-enables MainMenuGUI.
        Host.click = "Load Map";
        Host.Step();
        Host.Step();
        Assert.Equal(new[] { "Saves not found", "Back" }, Host.gui);
        Host.click = "Back";
        Host.Step();
        Assert.True(screens.GetComponent<MainMenuGUI>().enabled && !screens.GetComponent<LoadMapGUI>().enabled);

        Host.click = "Map Generator";
        Host.Step();
        Assert.Equal("Map Generator", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void LoadMapListsTheSavesAndLoadsTheClickedOne()
    {
        Host.Reset("Main Menu");
        // The two files must be listed as Map 1 and Map 2 in order; clicking Map 2 loads b.map,
        // with the file name minus its extension as the world name.
        string saves = Directory.CreateDirectory(Path.Combine(Application.persistentDataPath, "Saves")).FullName;
        File.WriteAllText(Path.Combine(saves, "a.map"), "0 0 0 Stone\n");
        File.WriteAllText(Path.Combine(saves, "b.map"), "0 0 0 Brick\n0 1 0 Grass\n");
        Obj("Menu").AddComponent<LoadMapGUI>();
        Host.Step();
        Assert.Equal(new[] { "Map 1", "Map 2", "Back" }, Host.gui);

        Host.click = "Map 2";
        Host.Step();
        Assert.Equal("Game", SceneManager.GetActiveScene().name);
        Assert.Equal(("Brick", "b"), (At(0, 0, 0), PauseGUI.worldName));
        Assert.False(SunLightmap.instance.raymap.IsRay(new Vector3i(0, 0, 0)));
    }

    [Fact]
    public void SpawnerPlacesEachWorldsObjects()
    {
        // For each world, the spawns expected at once and those added within 5 s, out of the 14
        // prefabs S0 to S13.
        foreach (var world in new[] { new { name = "Ship", now = "S10", later = "S2 S3" }, new { name = "PlaneCrash", now = "", later = "S8 S9" }, new { name = "Meadow", now = "", later = "" } })
        {
            Host.Reset("Game");
            PauseGUI.worldName = world.name;
            GameObject go = Obj("Spawner", active: false);
            go.AddComponent<spawner>().spawns = Enumerable.Range(0, 14).Select(i => Host.Prefab(new GameObject("S" + i))).ToArray();
            go.SetActive(true);
            Host.Step();
            Assert.Equal(world.now, Spawned());
            Host.Run(5);
            Assert.Equal((world.now + " " + world.later).Trim(), Spawned());
        }
    }

    /// <summary>
    /// Names of instantiated copies with "(Clone)" removed, joined by spaces in find order.
    /// </summary>
    static string Spawned() { return string.Join(" ", GameObject.FindGameObjectsWithTag("Untagged").Select(g => g.name).Where(n => n.EndsWith("(Clone)")).Select(n => n.Replace("(Clone)", ""))); }
}
