// The start: plays Unity's part. It builds the "Main Menu" scene, types the world name from the first argument,
// chooses the game mode from the second (Creative, else Survival) and presses Create World; when "Game" loads it
// builds that scene, then holds Fire1 with a touch on the block ahead for a few seconds and prints what the scripts
// did each second; then it walks forward over the drops and prints the items picked up.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

static class Program
{
    static void Main(string[] args)
    {
        Host.Reset("Main Menu");
        GameObject player = null;
        Host.sceneBuilt = scene => { if (scene == "Game") player = Scenes.Game(); };
        WorldManager menu = Scenes.MainMenu();
        Host.Step();
        menu.worldName.text = args.Length > 0 ? args[0] : "MyWorld";
        mainMenuManager._gameMode = args.Length > 1 && args[1] == "Creative" ? 1 : 0;
        menu.CreateWorld();
        Host.Step();

        Builder builder = player.GetComponent<Builder>();
        GorevSistemi quests = UnityEngine.Object.FindObjectOfType<GorevSistemi>();
        Vector2 centre = new Vector2(Screen.width / 2f, Screen.height / 2f);
        Host.buttons.Add("Fire1");
        Host.touches = new[] { new Touch { position = centre } };
        Host.mousePosition = centre;
        Host.Step();
        Vector3 aimed = builder.cursor.transform.position;
        string ahead = Cell(aimed);
        for (int second = 1; second <= 4; second++)
        {
            Host.Run(1);
            Console.WriteLine("[{0}s] scene: {1}, world: {2}, cursor: {3}, health: {4:0.0}, hunger: {5:0.00}, quest {6}: {7}",
                second, SceneManager.GetActiveScene().name, PauseGUI.worldName,
                builder.cursor.activeSelf ? Cell(builder.cursor.transform.position) : "nothing",
                player.GetComponent<healthSystem>()._can, player.GetComponent<AclikSistemi>()._aclik,
                quests.suankigorev, quests.gorevler[quests.suankigorev].gorevismi);
        }
        Console.WriteLine("first block aimed at: {0}, now: {1}; drops lying: {2}", ahead, Cell(aimed),
            GameObject.FindGameObjectsWithTag("drop").Length);

        // Then the stick pushed forward: the player walks over the drops, picking them up.
        Host.buttons.Remove("Fire1");
        Host.touches = new Touch[0];
        player.GetComponent<CharacterMotor>().inputMoveDirection = player.transform.forward;
        Host.Run(1);
        var items = CraftSystemNew.instance.myItems.Select(i => i.itemName + " x" + i.itemCount).DefaultIfEmpty("none");
        Console.WriteLine("items: " + string.Join(", ", items));
    }

    /// <summary>The map cell at a point of the cursor highlight, with its block.</summary>
    static string Cell(Vector3 p)
    {
        var cell = new Vector3i(Mathf.FloorToInt(p.x), Mathf.FloorToInt(p.y), Mathf.FloorToInt(p.z));
        Block b = Map.instance.GetBlock(cell).block;
        return cell.x + " " + cell.y + " " + cell.z + " " + (b == null ? "empty" : b.name);
    }
}
