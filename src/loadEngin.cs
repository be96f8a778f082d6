/*
 * Loads a named world. Load uses the ES2 save when PlayerPrefs marks it as saved, and otherwise
 * the bundled resource of that name. It imports the bytes into the shared map, keeps the block set
 * and map alive across scene loads, recomputes sunlight, adds a runtime builder and opens the Game
 * scene. PauseGUI.worldName is set so saves key on the world.
 */
using UnityEngine;
using UnityEngine.UI;
using ControlFreak2;

public class loadEngin : MonoBehaviour {
    public static string haritaIsmi;
    string savesPath;
    public int haritaCount;
    public static int ilkGiris;
    void Start () {
        ilkGiris = PlayerPrefs.GetInt("GirisSayisi");
        ilkGiris = 1;
        haritaCount = 1;
	}

    public void Arena()
    {
        savesPath = "Arena";
        Load(savesPath);
    }

    public void Town()
    {
        savesPath = "Town";
        Load(savesPath);
    }

    public void PlaneCrash()
    {
        savesPath = "PlaneCrash";
        Load(savesPath);
    }

    public void Ship()
    {
        savesPath = "Ship";
        Load(savesPath);
    }

    public void Skull()
    {
        savesPath = "Skull";
        Load(savesPath);
    }

    public void RandomWorld()
    {
        
        // Same pipeline as Load's resource branch, but fixed to the bundled "jambo" resource.
        byte[] mapbytes = Resources.Load<TextAsset>("jambo").bytes;
        PauseGUI.worldName = "jambo";
        MapLoader.Import(mapbytes, "jambo");
        BlockSet blocks = BlockSet.instance;
        Map map = Map.instance;
        DontDestroyOnLoad(blocks);
        DontDestroyOnLoad(map);
        MapLightComputer.ComputeSunLight(SunLightmap.instance, map);
        map.gameObject.AddComponent<RuntimeBuilder>();
        Application.LoadLevel("Game");
    }

    static void Load(string path)
    {
        // Saved bytes are used only when the marker equals "Yuklendi" exactly; an unset key falls
        // back to the resource.
        if (PlayerPrefs.GetString(path) == "Yuklendi")
        {
            PauseGUI.worldName = path;
            byte[] mapbytes = ES2.LoadArray<byte>(path);
            MapLoader.Import(mapbytes, path);

            // Create blockset and map shared instances and persist them when switching scenes
            BlockSet blocks = BlockSet.instance;
            Map map = Map.instance;
            // Without DontDestroyOnLoad, these instances would be destroyed when the Game scene
            // replaces the current one.
            DontDestroyOnLoad(blocks);
            DontDestroyOnLoad(map);

            // Rebuild sunlight
            MapLightComputer.ComputeSunLight(SunLightmap.instance, map);

            // Start the game
            map.gameObject.AddComponent<RuntimeBuilder>();
            // The saved path loads Game asynchronously, while the resource path loads it
            // synchronously.
            Application.LoadLevelAsync("Game");
            
        }
        else//Geldi ilk defa giriyor!!
        {
            
            print("Kayit bulunamadi eski sistem çekiliyor!");
            print(path);
            // Needs a TextAsset with exactly this name under a Resources folder.
            byte[] mapbytes = Resources.Load<TextAsset>(path).bytes;
            PauseGUI.worldName = path;
            MapLoader.Import(mapbytes, path);
            BlockSet blocks = BlockSet.instance;
            Map map = Map.instance;
            DontDestroyOnLoad(blocks);
            DontDestroyOnLoad(map);
            MapLightComputer.ComputeSunLight(SunLightmap.instance, map);
            map.gameObject.AddComponent<RuntimeBuilder>();
            Application.LoadLevel("Game");
        }
    }
}
