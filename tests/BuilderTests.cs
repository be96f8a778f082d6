/*
 * Drives a player's Builder through the stub host frame by frame and checks what it does to the
 * voxel map and the scene: holding Fire1 breaks the aimed block, taps place the selected block,
 * feed the player or arm TNT, and Fire1 on a creature damages it. Each test sets cells with Put,
 * advances time with Host.Step or Host.Run and reads results back through At, GameObject.Find and
 * component fields. Static fields such as silahlar._silahPower, BlokManager.sira,
 * UseButtonBridge._obj, Builder._isAlet, mainMenuManager._gameMode and the CameraShake fields are
 * set before acting, so the expected results hold only for those values.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BuilderTests : GameTest
{
    /// <summary>
    /// The player's position over the centre of cell (0, 0, 0); the TNT test measures the distance
    /// for its expected damage from this point.
    /// </summary>
    static readonly Vector3 Stand = new Vector3(0.5f, 1, 0.5f);

    /// <summary>The player at Stand, its camera looking down at the front face of cell (0, 0, 2).</summary>
    static Builder Aiming(float pitch = 29)
    {
        Builder b = Player(Stand, pitch).GetComponent<Builder>();
        Host.Step();
        return b;
    }

    /// <summary>
    /// Puts the block in the aimed cell, holds Fire1 for the given seconds, releases and lets 0.2 s
    /// pass, then returns the cell's block name: the name if the block survived, null once it
    /// broke. A player must already be aiming, as after Aiming.
    /// </summary>
    static string Break(string block, float seconds)
    {
        Put(0, 0, 2, block);
        Fire(true);
        Host.Run(seconds);
        Fire(false);
        Host.Run(0.2f);
        return At(0, 0, 2);
    }

    [Fact]
    public void HoldingFire1BreaksTheBlockAndDropsIt()
    {
        Put(0, 0, 2, "Dirt");
        Aiming();
        // The windows asserted below, Dirt still standing after 0.4 s of holding and gone by 0.7
        // s, are timed for this power.
        silahlar._silahPower = 3;
        Fire(true);
        Host.Run(0.4f);
        GameObject slider = GameObject.FindWithTag("DeleteSlider");
        Assert.Equal(1, slider.GetComponent<CanvasGroup>().alpha);
        // Sil, invoked by the frames before the press, resets the progress 0.1 s into the hold.
        Assert.InRange(slider.GetComponent<Slider>().value, 0.8f, 1);
        Assert.Equal("Dirt", At(0, 0, 2));

        Host.Run(0.3f);
        Assert.Null(At(0, 0, 2));
        GameObject drop = GameObject.Find("Drop(Clone)");
        Item item = drop.GetComponent<PickUpItem>().item;
        Assert.Equal(("Dirt", 2), (item.itemName, item.itemID));
        // The drop sits at the broken cell's lower corner (0, 0, 2), raised by 0.25.
        Assert.Equal(new Vector3(0, 0.25f, 2), drop.transform.position);
        GameObject[] effects = drop.GetComponent<setEffecs>()._effect;
        // Of the drop's first seven effect objects, only the one at index 2 is active for Dirt.
        Assert.Equal(new[] { 2 }, Enumerable.Range(0, 7).Where(i => effects[i].activeSelf));

        Fire(false);
        Host.Run(0.2f);
        // Releasing Fire1 hides the progress slider and zeroes it.
        Assert.Equal(0, slider.GetComponent<CanvasGroup>().alpha);
        Assert.Equal(0, slider.GetComponent<Slider>().value);
    }

    [Fact]
    public void BreakingRules()
    {
        Aiming();
        // With no weapon power set here, Magma outlasts 6 s of holding and Dirt outlasts 1.2 s.
        Assert.Equal("Magma", Break("Magma", 6));
        Assert.Equal("Dirt", Break("Dirt", 1.2f));

        GorevSistemi quests = Object.FindObjectOfType<GorevSistemi>();
        // At quest 1 a Brick breaks within 3.3 s and at quest 5 the same Dirt that held for 1.2 s
        // breaks within 1.8 s; each break moves the quest index on by one.
        quests.suankigorev = 1;
        Assert.Null(Break("Brick", 3.3f));
        Assert.Equal(2, quests.suankigorev);
        quests.suankigorev = 5;
        Assert.Null(Break("Dirt", 1.8f));
        Assert.Equal(6, quests.suankigorev);

        // In game mode 1 Stone breaks within 0.6 s, yet no new object tagged "drop" appears.
        mainMenuManager._gameMode = 1;
        int drops = Drops();
        Assert.Null(Break("Stone", 0.6f));
        Assert.Equal(drops, Drops());
    }

    [Fact]
    public void TapPlacesTheSelectedBlockFacingThePlayerButNotIntoThePlayer()
    {
        Put(0, 0, 2, "Stone");
        Put(0, -1, 0, "Stone");
        Builder b = Aiming();
        BlokManager.sira = 1;
        UseButtonBridge._obj = Obj("BrickItem").AddComponent<ItemOnObject>().gameObject;
        b.SetSelectedBlock(B("Brick"));

        // A tap while Vertical is held places nothing, nor does one with Builder._isAlet set; only
        // the third tap fills cell (0, 0, 1) in front of the aimed Stone.
        Host.axes["Vertical"] = 1;
        Tap();
        Builder._isAlet = true;
        Host.axes["Vertical"] = 0;
        Tap();
        Assert.Null(At(0, 0, 1));

        Builder._isAlet = false;
        Tap();
        Assert.Equal("Brick", At(0, 0, 1));
        // The placed block faces BACKWARD, toward the player looking along +z.
        Assert.Equal(BlockDirection.BACKWARD, Map.instance.GetBlock(new Vector3i(0, 0, 1)).direction);

        // Pitched 90 degrees the camera aims straight down at the Stone in (0, -1, 0); the cell
        // above it, (0, 0, 0), holds the player, so the tap leaves it empty.
        b.GetComponentInChildren<Camera>().transform.localEulerAngles = new Vector3(90, 0, 0);
        Tap();
        Assert.Null(At(0, 0, 0));
    }

    [Fact]
    public void TapWithFoodInUseFeedsThePlayerInsteadOfPlacing()
    {
        Put(0, 0, 2, "Stone");
        Builder b = Aiming();
        BlokManager.sira = 1;
        b.SetSelectedBlock(B("Brick"));
        var food = Obj("Food").AddComponent<ItemOnObject>();
        UseButtonBridge._obj = food.gameObject;
        var hunger = b.GetComponent<AclikSistemi>();
        var health = b.GetComponent<healthSystem>();
        // Each row is an item ID with the hunger gain, health gain and debug text expected from
        // one tap, starting each time from hunger 30 and health 50.
        foreach (var (id, fed, healed, text) in new[] {
            (184, 5f, 0f, "Used: Bread - Added +5 Mana"), (186, 0, 25, "Used: Red Syrup - Added +25 Health"),
            (187, 25, 0, "Used: Fresh Meat - Added +25 "), (188, 25, 0, "Used: Fried Meat - Added +25 "), (189, 60, 0, "Used: Hamburger - Added +25 ") })
        {
            hunger._aclik = 30;
            health._can = 50;
            food.item.itemID = id;
            Tap();
            Assert.Equal(30 + fed, hunger._aclik, 1);
            Assert.Equal(50 + healed, health._can, 0);
            Assert.Equal(text, GameObject.FindWithTag("debug").GetComponent<Text>().text);
        }
        // Although Brick is selected, food in use means no block was placed.
        Assert.Null(At(0, 0, 1));
        // Four of the five items played the hunger effect clip.
        Assert.Equal(4, b.GetComponent<AudioSource>().played.Count(c => c == hunger._effect));
        Assert.Equal(Animator.StringToHash("yemek"), b.GetComponent<Animator>().state);
    }

    [Fact]
    public void PlacedTntClearsItsPatternKillsNearbyCreaturesShakesAndHurtsLessFartherAway()
    {
        Put(0, 0, 4, "Stone");
        // At pitch 17.4 the aim reaches the front of cell (0, 0, 4), so the TNT goes into (0, 0,
        // 3).
        Builder b = Aiming(17.4f);
        BlokManager.sira = 1;
        b.SetSelectedBlock(B("TNT"));
        UseButtonBridge._obj = Obj("TntItem").AddComponent<ItemOnObject>().gameObject;
        // One cow stands close to the TNT cell and one 10 cells beyond it, so only the near one is
        // expected to die.
        GameObject near = Cow(new Vector3(2, 0, 3)), far = Cow(new Vector3(0, 0, 13));
        Tap();
        Assert.Equal("TNT", At(0, 0, 3));
        Assert.NotNull(GameObject.Find("TNT(Clone)"));

        Vector3i tnt = new Vector3i(0, 0, 3);
        // The explosion's cell offsets from the TNT cell, taken from the Builder's "pattern"
        // member; they are all filled with Stone first so that clearing can be seen.
        Vector3i[] pattern = Get<Vector3i[]>(b, "pattern");
        foreach (Vector3i p in pattern) Put((tnt + p).x, (tnt + p).y, (tnt + p).z, "Stone");
        Transform cam = Camera.main.transform;
        Vector3 rest = cam.localPosition;
        // After 3.1 s the camera is already shaking; after 1.1 s more the blast is over, the shake
        // has stopped and the camera is back at rest.
        Host.Run(3.1f);
        Assert.NotEqual(rest, cam.localPosition);
        Host.Run(1.1f);
        Assert.All(pattern, p => Assert.Null(At((tnt + p).x, (tnt + p).y, (tnt + p).z)));
        Assert.False(near);
        Assert.True(far && GameObject.Find("Meat(Clone)"));
        Assert.False(CameraShake.started);
        Assert.Equal(rest, cam.localPosition);
        healthSystem health = b.GetComponent<healthSystem>();
        // Distance from (0.5, 1, 0.5) to (0, 0, 3) is sqrt(7.5), about 2.74, so damage is 100 * (1
        // - 2.74 / 8), about 65.8, and health is expected between 34.2 and 35.4.
        float damage = 100 * (1 - Vector3.Distance(Stand, (Vector3)tnt) / 8);
        Assert.InRange(health._can, 100 - damage, 100 - damage + 1.2f);

        health._can = 100;
        // At distance 8 the formula above gives 100 * (1 - 8 / 8) = 0 damage, matching the
        // unchanged health after one step.
        CameraShake._mesafe = 8;
        CameraShake.started = CameraShake._canDus = true;
        Host.Step();
        Assert.Equal(100, health._can);
        Assert.Equal(rest, cam.localPosition);
    }

    [Fact]
    public void Fire1OnACreatureSpillsBloodShowsTheDamageAndHitsIt()
    {
        GameObject player = Player(Stand);
        GameObject cow = Cow(new Vector3(0.5f, 1, 4.5f));
        silahlar._silahPower = 3;
        Host.Step();
        Fire(true);
        Host.Step();

        Assert.Equal(new Vector3(0.5f, 1.6f, 4), GameObject.Find("Kan(Clone)").transform.position);
        GameObject damage = GameObject.Find("DamageNumber(Clone)");
        Assert.Equal("-3", damage.GetComponentInChildren<Text>().text);
        Assert.Same(player, damage.GetComponent<HasarCanvas>().karakter);
        // The damage number appears 2 units above the cow's position.
        Assert.Equal(new Vector3(0.5f, 3, 4.5f), damage.transform.position);
        // The cow's health is 7 after the 3-point hit.
        Assert.Equal(7, cow.GetComponent<animalsAI>()._can);
        TPSModu view = player.GetComponent<TPSModu>();
        // Switching the view mode makes the third-person camera the main camera after one frame.
        view.Mod_Degistir();
        Host.Step();
        Assert.Same(view.tpsKamera, Camera.main);
    }

    /// <summary>
    /// Counts the active objects tagged "drop".
    /// </summary>
    static int Drops() { return GameObject.FindGameObjectsWithTag("drop").Length; }
}
