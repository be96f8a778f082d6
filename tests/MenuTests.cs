/*
 * Tests the menu, camera, analytics, ad and player-view components by building objects in code,
 * feeding input through Host and asserting on GameObject activity, component fields, animator
 * bools and recorded analytics hits. Panel and Press are the helpers the interaction tests share:
 * Panel gives an inactive object carrying EMOpenCloseMotion, and Press puts one button and key
 * into Host for a single step before releasing them. Objects are usually created inactive, wired
 * up, then activated, so their start-up code sees the assigned fields.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    /// <summary>
    /// Panels start inactive, so an assertion that one is active shows that the code under test
    /// opened it.
    /// </summary>
    static GameObject Panel(string name)
    {
        GameObject panel = Obj(name, active: false);
        panel.AddComponent<EMOpenCloseMotion>();
        return panel;
    }

    /// <summary>
    /// The button, key and centred mouse position are present only for the first of the two steps;
    /// the second step runs with both lists empty, so the next Press begins from a released state.
    /// Passing an empty button name still adds that empty string to Host.buttons, which is how
    /// key-only presses are made.
    /// </summary>
    static void Press(string button, KeyCode key = KeyCode.Mouse0)
    {
        Host.mousePosition = Centre;
        Host.buttons.Add(button);
        Host.keys.Add(key);
        Host.Step();
        Host.buttons.Clear();
        Host.keys.Clear();
        Host.Step();
    }

    [Fact]
    public void SettingsAreSavedThenLoadedAndQualityLevelsMap()
    {
        // Both sliders are assigned while the object is inactive, and activation plus one step
        // runs the manager's start-up with the given slider values already in place.
        settingsManager Settings(float cam, float walk)
        {
            GameObject go = Obj("Settings", active: false);
            var s = go.AddComponent<settingsManager>();
            (s._camSpeedSlider = Obj("Cam").AddComponent<Slider>()).value = cam;
            (s._walkSpeedSlider = Obj("Walk").AddComponent<Slider>()).value = walk;
            go.SetActive(true);
            Host.Step();
            return s;
        }
        // On a first run the stored _camSpeed and _walkSpeed values equal the slider values, 4 and
        // 2.
        settingsManager first = Settings(4, 2);
        Assert.Equal((4f, 2f), (ES2.Load<float>("settings.txt?tag=_camSpeed"), ES2.Load<float>("settings.txt?tag=_walkSpeed")));
        // Only the camera slider changes before saving, so the walk value must still read 2
        // afterwards.
        first._camSpeedSlider.value = 7;
        first.SaveSettings();
        // This manager starts with both sliders at 0 yet ends at 7 and 2, which shows that saved
        // values overwrite the slider values at start.
        settingsManager later = Settings(0, 0);
        Assert.Equal((7f, 2f), (later._camSpeedSlider.value, later._walkSpeedSlider.value));

        var quality = Obj("Quality").AddComponent<qualityManager>();
        // Ids 1, 2 and 3 map to Simple, Good and Fantastic; id 9, outside that range, also ends on
        // Simple.
        foreach (var (id, level) in new[] { (1, QualityLevel.Simple), (2, QualityLevel.Good), (3, QualityLevel.Fantastic), (9, QualityLevel.Simple) })
        {
            quality.SetQualityLevel(id);
            Assert.Equal(level, QualitySettings.currentLevel);
        }
    }

    [Fact]
    public void MenuCameraTapsOpenTheirPanels()
    {
        // Built inactive so the four panels are assigned to kameraControl before it becomes
        // active.
        GameObject cam = Obj("MenuCamera", active: false);
        cam.AddComponent<Camera>();
        Animator anim = cam.AddComponent<Animator>();
        var menu = cam.AddComponent<kameraControl>();
        // The array keeps the order new world, create world, settings, credits, which the boolean
        // arrays below follow.
        GameObject[] panels = { menu._newWord = Panel("NewWorld"), menu._createWorld = Panel("CreateWorld"), menu._settings = Panel("Settings"), menu._credits = Panel("Credits") };
        cam.SetActive(true);
        GameObject target = Obj("Play");
        target.AddComponent<Collider>();
        target.transform.position = new Vector3(0, 0, 5);
        // timeScale is forced to 0 so the first tap can be seen restoring it to 1.
        Time.timeScale = 0;
        // With no Records pref, a tap on the object named Play opens only the second panel, the
        // create-world one.
        Press("Fire1");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(new[] { false, true, false, false }, panels.Select(p => p.activeSelf));
        // Once Records is set, the same tap sets the play bool and opens the new-world panel
        // instead.
        PlayerPrefs.SetInt("Records", 1);
        Press("Fire1");
        Assert.True(anim.GetBool("play") && menu._newWord.activeSelf);
        // Renaming the tapped object picks the branch: the names settings and credit each set the
        // animator bool with the same name.
        foreach (string name in new[] { "settings", "credit" })
        {
            target.name = name;
            Press("Fire1");
            Assert.True(anim.GetBool(name));
        }
        // Taps only open panels; none of them closed an earlier one, so all four are active now.
        Assert.All(panels, p => Assert.True(p.activeSelf));
        // Geri clears all three animator bools set above.
        menu.Geri();
        Assert.False(anim.GetBool("play") || anim.GetBool("settings") || anim.GetBool("credit"));
        menu._newWord.SetActive(false);
        // The P key alone reopens the new-world panel; no button is pressed, so no tap is
        // involved.
        Press("", KeyCode.P);
        Assert.True(menu._newWord.activeSelf);

        var pause = Obj("Pause").AddComponent<pauseEkran>();
        pause.menu = Panel("PauseMenu");
        Press("", KeyCode.Escape);
        Assert.True(pause.menu.activeSelf);
    }

    [Fact]
    public void SmallMenusFollowTheirRules()
    {
        // The visible map index is clamped at both ends: GoLeft from the first entry stays on it,
        // and three GoRight calls from there stop on the third entry rather than wrapping.
        var maps = Obj("Maps").AddComponent<MenuManager>();
        maps.haritaListe = new[] { Obj("A"), Obj("B"), Obj("C") };
        maps.GoLeft();
        Host.Step();
        Assert.Equal(new[] { true, false, false }, maps.haritaListe.Select(m => m.activeSelf));
        maps.GoRight(); maps.GoRight(); maps.GoRight();
        Host.Step();
        Assert.Equal(new[] { false, false, true }, maps.haritaListe.Select(m => m.activeSelf));

        Text label = Obj("Mode").AddComponent<Text>();
        // Mode 0 shows Survival and mode 2 shows Creative; no other mode is checked.
        label.gameObject.AddComponent<levelMode>().SetLabel(0);
        Assert.Equal("Survival", label.text);
        label.GetComponent<levelMode>().SetLabel(2);
        Assert.Equal("Creative", label.text);

        GameObject loading = Obj("Loading", active: false);
        Text text = loading.AddComponent<Text>();
        var reporter = loading.AddComponent<loadReporter>();
        reporter._sld = Obj("Progress").AddComponent<Slider>();
        loading.AddComponent<inputTest>();
        loading.SetActive(true);
        // The message changes at 0.3, 0.75 and 0.8, and each boundary value already shows the next
        // message, for example 0.29 still reads Generating and 0.3 reads Creating Human
        // Characters.
        foreach (var (value, shown) in new[] { (0.29f, "Generating    World..."), (0.3f, "Creating   Human   Characters..."), (0.75f, "Creating   Chest..."), (0.8f, "Almost   Done!!!...") })
        {
            reporter._sld.value = value;
            Host.Step();
            Assert.Equal(shown, text.text);
        }
        // inputTest on the same object writes the length of the first touch's delta into the same
        // Text: (3, 4) has length 5, and for this step it shows "5" instead of a loading message.
        Host.touches = new[] { new Touch { deltaPosition = new Vector2(3, 4) } };
        Host.Step();
        Assert.Equal("5", text.text);
    }

    [Fact]
    public void ChestOpensNearByAndReportsOnlyItsFirstOpening()
    {
        GoogleAnalyticsV4 analytics = Events();
        GameObject player = Obj("Player", "Player");
        // The camera sits one unit above the player at the origin, with the chest 2.5 units
        // straight ahead at the same height, where the centred Press lands.
        Obj("Camera", "MainCamera", player).AddComponent<Camera>().transform.localPosition = Vector3.up;
        GameObject chest = Obj("Chest", "Sandik");
        chest.AddComponent<Collider>();
        chest.transform.position = new Vector3(0, 1, 2.5f);
        var control = chest.AddComponent<SandikControl>();
        // A second chest with the same tag stays closed, so a tap opens only the chest it hits.
        var other = Obj("Other", "Sandik").AddComponent<SandikControl>();
        Press("Fire1");
        Assert.True(Get<bool>(control, "_open"));
        Assert.False(Get<bool>(other, "_open"));
        // Moving the player to z -5 puts the chest about 7.6 units away, and one step closes it
        // without any input.
        player.transform.position = new Vector3(0, 0, -5);
        Host.Step();
        Assert.False(Get<bool>(control, "_open"));
        player.transform.position = Vector3.zero;
        Press("Fire1");
        Assert.True(Get<bool>(control, "_open"));
        // The chest opened twice but produced exactly one Chest/Opened hit.
        Assert.Single(analytics.hits, "event:Chest/Opened");

        var flying = Obj("Crate").AddComponent<UcanSandik>();
        flying.nokta = new Vector3(0, 0, 10);
        // After one second the crate is at z about 2; after six seconds in total it has disabled
        // itself between z 9.8 and 9.81, short of the target at 10.
        Host.Run(1);
        Assert.Equal(2, flying.transform.position.z, 1);
        Host.Run(5);
        Assert.False(flying.enabled);
        Assert.InRange(flying.transform.position.z, 9.8f, 9.81f);
    }

    [Fact]
    public void WornItemsShowWhileASlotHoldsThem()
    {
        GameObject head = Obj("Head"), feet = Obj("Feet");
        // Only the head slot holds an item, named Helmet; the feet slot has no child item.
        Obj("Item", parent: head).AddComponent<ItemOnObject>().item.itemName = "Helmet";
        var wear = Obj("Body").AddComponent<GiyinmeSistemi>();
        wear.itemlar = new[] { Obj("Helmet"), Obj("Boots") };
        wear.slotlar = new[] { head, feet };
        foreach (GameObject slot in wear.slotlar) slot.AddComponent<GiyinmeSlot>();
        // Two steps run before the slot names and worn objects are checked.
        Host.Step();
        Host.Step();
        // An empty slot reports an empty string, and only the object named after a held item,
        // Helmet, is active while Boots is hidden.
        Assert.Equal(("Helmet", ""), (head.GetComponent<GiyinmeSlot>().isim, feet.GetComponent<GiyinmeSlot>().isim));
        Assert.Equal(new[] { true, false }, wear.itemlar.Select(i => i.activeSelf));
    }

    [Fact]
    public void ReporterSendsOneScreenHitPerPlaceAndEventsByCategory()
    {
        Host.Reset("Main Menu");
        GoogleAnalyticsV4 analytics = Events();
        Host.Run(0.1f);
        // Within 0.1 s of starting in Main Menu exactly one screen hit is sent.
        Assert.Equal(new[] { "screen:Main Menu" }, analytics.hits);
        PauseGUI.worldName = "Arena";
        // _gameMode is set to 1 only after the first Game load, so that load reports Survival for
        // the default mode and the later one Creative; in Game the screen hit uses
        // PauseGUI.worldName and comes before the mode event.
        foreach (string scene in new[] { "Game", "Main Menu" })
        {
            Application.LoadLevel(scene);
            Host.Run(0.1f);
            mainMenuManager._gameMode = 1;
        }
        Application.LoadLevel("Game");
        Host.Run(0.1f);
        // Each send method maps to its own category (Kill, Chest, TNT, Night, Gift) and uses the
        // passed "x" as the label.
        foreach (string send in new[] { "SendEvent", "SendEventChest", "SendEventTNT", "SendEventSleep", "SendEventGift" })
            analytics.BroadcastMessage(send, "x", SendMessageOptions.DontRequireReceiver);
        Assert.Equal(new[] { "screen:Main Menu", "screen:Arena", "event:Game Mode/Survival", "screen:Main Menu", "screen:Arena", "event:Game Mode/Creative",
            "event:Kill/x", "event:Chest/x", "event:TNT/x", "event:Night/x", "event:Gift/x" }, analytics.hits);
    }

    [Fact]
    public void AdsStartWithABannerAndTheStoreOfferRunsOnce()
    {
        // The pref is set beforehand so the test can show that ad start-up deletes it.
        PlayerPrefs.SetInt("SuankiGorev", 3);
        GameObject go = Obj("Ads", active: false);
        var ads = go.AddComponent<heyzapManager>();
        ads.youTubeButton = Obj("Youtube");
        ads._odulPanel = Panel("Reward");
        ads.googleAnalytics = go.AddComponent<GoogleAnalyticsV4>();
        go.SetActive(true);
        Host.Step();
        Assert.True(Heyzap.HeyzapAds.started && ads.youTubeButton.activeSelf);
        Assert.Equal("top", Heyzap.HZBannerAd.shownAt);
        Assert.False(PlayerPrefs.HasKey("SuankiGorev"));
        // YoutubeLike records one New Game event and opens a URL.
        ads.YoutubeLike();
        Assert.Equal(new[] { "event:New Game/Craft Runner Clicked" }, ads.googleAnalytics.hits);
        Assert.NotNull(Application.openedURL);
        // At 1.9 s after the click both the button and the reward panel are hidden; by 2.1 s the
        // reward panel is shown.
        Host.Run(1.9f);
        Assert.False(ads.youTubeButton.activeSelf || ads._odulPanel.activeSelf);
        Host.Run(0.2f);
        Assert.True(ads._odulPanel.activeSelf);
        // The constructor argument is returned under the adVendor key.
        Assert.Equal("Vendor", new MoPubMediationSetting("Vendor")["adVendor"]);
    }

    [Fact]
    public void PlayerCameraWalksSwitchesViewsBobsStepsAndTurns()
    {
        Obj("Ground").AddComponent<Collider>().transform.localScale = new Vector3(50, 1, 50);
        // Built inactive so cameras, motor, joysticks and sounds are wired before start-up.
        GameObject go = Obj("Player", "Player", active: false);
        go.transform.position = new Vector3(0, 1.5f, 0);
        go.AddComponent<CharacterController>();
        var tps = go.AddComponent<TPSModu>();
        tps.anim = go.AddComponent<Animator>();
        GameObject view = Obj("Fps", parent: go);
        tps.fpsKamera = view.AddComponent<Camera>();
        tps.tpsKamera = Obj("Tps", parent: go).AddComponent<Camera>();
        view.AddComponent<Headbob>().movementMotor = go.AddComponent<CharacterMotor>();
        var pitch = view.AddComponent<joystick>();
        var yaw = go.AddComponent<joystick>();
        (pitch.axes, pitch.hiz, yaw.axes, yaw.hiz) = (joystick.RotationAxes.MouseY, 100, joystick.RotationAxes.MouseX, 10);
        go.AddComponent<AudioSource>();
        var steps = go.AddComponent<footSound>();
        steps.ground = new[] { new AudioClip { length = 0.3f }, new AudioClip { length = 0.3f } };
        go.SetActive(true);
        // Standing still, the first-person view sits at local height 2, Walk is off and the
        // first-person camera is the main one.
        Host.Run(0.2f);
        Assert.Equal(2, view.transform.localPosition.y);
        Assert.False(tps.anim.GetBool("Walk"));
        Assert.True(tps.anaKamera == tps.fpsKamera && tps.fpsKamera.enabled && !tps.tpsKamera.enabled);

        Host.axes["Vertical"] = 0.5f;
        // Clamping with the current height as the upper bound keeps the lowest height seen and as
        // the lower bound keeps the highest; the -9 and 9 limits only keep Clamp's range valid.
        float low = 2, high = 2;
        for (int i = 0; i < 40; i++)
        {
            Host.Step();
            low = Mathf.Clamp(low, -9, view.transform.localPosition.y);
            high = Mathf.Clamp(high, view.transform.localPosition.y, 9);
        }
        // Walking makes the view bob about 0.1 either side of its resting height of 2.
        Assert.Equal((1.9, 2.1), (System.Math.Round(low, 2), System.Math.Round(high, 2)));
        Assert.True(tps.anim.GetBool("Walk"));
        // Footsteps alternate clips, starting with the second one.
        Assert.Equal(new[] { steps.ground[1], steps.ground[0], steps.ground[1] }, go.GetComponent<AudioSource>().played);

        tps.Mod_Degistir();
        tps.Atak();
        // One moved touch with delta (6, 100) turns the body to 1 degree and pitches the view to
        // 300 degrees, that is -60 wrapped into 0 to 360.
        Host.touches = new[] { new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(6, 100) } };
        Host.Step();
        Assert.True(tps.anaKamera == tps.tpsKamera && tps.tpsKamera.enabled && !tps.fpsKamera.enabled && tps.anim.GetBool("Atak"));
        Assert.Equal(1, go.transform.eulerAngles.y, 2);
        Assert.Equal(300, view.transform.localEulerAngles.x, 1);
    }
}
