/*
 * Health and hunger tests place the player with Hero, which sets the world name first, since saved
 * values sit under ES2 keys made from it, such as "SavedW?tag=_can". They cover loading or seeding
 * saved values, hurt, death and respawn, underwater drain, regeneration and hunger, mostly by
 * sending messages or setting fields and then advancing time.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;

public class HealthTests : GameTest
{
    static readonly Vector3 Stand = new Vector3(0.5f, 1, 0.5f);

    static GameObject Hero(string world)
    {
        PauseGUI.worldName = world;
        return Player(Stand, builder: false);
    }

    [Fact]
    public void SavedWorldsLoadOrSeedHealthAndHungerOthersKeepTheInspectorValues()
    {
        // A map saved under the world's name marks it as saved; its stored 40 and 30 must load,
        // and the bars show value / 100 (40 → 0.4, 30 → 0.3).
        ES2.Save(new byte[] { 1 }, "Saved");
        ES2.Save(40f, "SavedW?tag=_can");
        ES2.Save(30f, "SavedW?tag=_aclik");
        GameObject saved = Hero("Saved");
        Host.Step();
        Assert.Equal(40, saved.GetComponent<healthSystem>()._can, 0);
        Assert.Equal(0.4f, GameObject.Find("HealthBar").GetComponent<Image>().fillAmount, 2);
        Assert.Equal(0.3f, GameObject.Find("HungerBar").GetComponent<Image>().fillAmount, 2);

        Host.Reset();
        // A saved world without values must be seeded with 100 each, and CanKayit and AcKayit then
        // store the current 55 and 45.
        ES2.Save(new byte[] { 1 }, "Fresh");
        GameObject fresh = Hero("Fresh");
        Host.Step();
        Assert.Equal(100, ES2.Load<float>("FreshW?tag=_can"));
        Assert.Equal(100, ES2.Load<float>("FreshW?tag=_aclik"));
        fresh.GetComponent<healthSystem>()._can = 55;
        fresh.GetComponent<AclikSistemi>()._aclik = 45;
        fresh.GetComponent<healthSystem>().CanKayit();
        fresh.GetComponent<AclikSistemi>().AcKayit();
        Assert.Equal(55, ES2.Load<float>("FreshW?tag=_can"));
        Assert.Equal(45, ES2.Load<float>("FreshW?tag=_aclik"));

        Host.Reset();
        // Arena has no saved map, so the 70 set before the first frame must stay and nothing is
        // written.
        GameObject bundled = Hero("Arena");
        bundled.GetComponent<healthSystem>()._can = 70;
        Host.Step();
        Assert.Equal(70, bundled.GetComponent<healthSystem>()._can, 0);
        bundled.GetComponent<healthSystem>().CanKayit();
        bundled.GetComponent<AclikSistemi>().AcKayit();
        Assert.False(ES2.Exists("ArenaW?tag=_can") || ES2.Exists("ArenaW?tag=_aclik"));
    }

    [Fact]
    public void HurtIsThrottledAndDeathCountsDownToARespawn()
    {
        GameObject player = Hero("Arena");
        GoogleAnalyticsV4 analytics = Events();
        healthSystem health = player.GetComponent<healthSystem>();
        Animator blood = GameObject.Find("Blood").GetComponent<Animator>();
        Host.Step();
        // The first 10-point hit sets the blood flag and plays attackAnim; the second, straight
        // after, still takes its 10 (health 80) but must not restart the animation.
        player.SendMessage("CanDus", 10f, SendMessageOptions.DontRequireReceiver);
        Assert.True(blood.GetBool("damage"));
        Assert.Equal(Animator.StringToHash("attackAnim"), player.GetComponent<Animator>().state);
        player.GetComponent<Animator>().state = 0;
        player.SendMessage("CanDus", 10f, SendMessageOptions.DontRequireReceiver);
        Assert.Equal(0, player.GetComponent<Animator>().state);
        Assert.Equal(80, health._can, 0);
        Host.Run(0.4f);
        Assert.False(blood.GetBool("damage"));

        // The respawn point is found by the "pos" tag; after a lethal hit the countdown reads "3"
        // at 2.5 s, and by 5.1 s the player must be alive at (5, 2, 5) with full health and one
        // more interstitial shown.
        Obj("Start", "pos").transform.position = new Vector3(5, 2, 5);
        int ads = Heyzap.HZInterstitialAd.shown;
        player.SendMessage("CanDus", 100f, SendMessageOptions.DontRequireReceiver);
        Assert.True(healthSystem._isDeath && GameObject.Find("DeathPanel"));
        Assert.Contains("event:Kill/Me", analytics.hits);
        Host.Run(2.5f);
        Assert.Equal("3", GameObject.Find("Countdown").GetComponent<Text>().text);
        Host.Run(2.6f);
        Assert.False(healthSystem._isDeath || GameObject.Find("DeathPanel"));
        Assert.Equal(ads + 1, Heyzap.HZInterstitialAd.shown);
        Assert.Equal(100, health._can, 0);
        Assert.Equal(new Vector3(5, 2, 5), player.transform.position);

        // A saved position for the world must win over the "pos" object on the next respawn.
        ES2.Save(new Vector3(7, 3, 7), "ArenaW?tag=_position");
        player.SendMessage("CanDus", 100f, SendMessageOptions.DontRequireReceiver);
        Host.Run(5.1f);
        Assert.Equal(new Vector3(7, 3, 7), player.transform.position);
    }

    [Fact]
    public void UnderwaterHealthDrainsWithTheUnderwaterLookUntilOut()
    {
        // Water in both cells the player fills must drain health to 82 to 84 in 1 s, with blur,
        // bubbles and fog from 10 to 50; leaving removes the effects and restores fog from 125 to
        // 150.
        Put(0, 1, 0, "Water");
        Put(0, 2, 0, "Water");
        GameObject player = Hero("Arena");
        Host.Run(1);
        Assert.InRange(player.GetComponent<healthSystem>()._can, 82, 84);
        Assert.True(Camera.main.GetComponent<BlurOptimized>().enabled && GameObject.Find("Bubbles"));
        Assert.Equal((10f, 50f), (RenderSettings.fogStartDistance, RenderSettings.fogEndDistance));

        player.transform.position = new Vector3(3, 1, 3);
        Host.Step();
        Assert.False(Camera.main.GetComponent<BlurOptimized>().enabled || GameObject.Find("Bubbles"));
        Assert.Equal((125f, 150f), (RenderSettings.fogStartDistance, RenderSettings.fogEndDistance));
    }

    [Fact]
    public void HealthRegeneratesWithinItsRangeAndCreativeKeepsItFull()
    {
        healthSystem health = Hero("Arena").GetComponent<healthSystem>();
        // From 50, one second of regeneration must give about 51; 150 is clamped to 100, and in
        // _gameMode 1 a 60-point hit leaves it at 100.
        health._can = 50;
        Host.Run(1);
        Assert.Equal(51, health._can, 1);
        health._can = 150;
        Host.Step();
        Assert.Equal(100, health._can);
        mainMenuManager._gameMode = 1;
        health.SendMessage("CanDus", 60f, SendMessageOptions.DontRequireReceiver);
        Host.Step();
        Assert.Equal(100, health._can);
    }

    [Fact]
    public void HungerDrainsWarnsAndStarvingHurts()
    {
        GameObject player = Hero("Arena");
        GoogleAnalyticsV4 analytics = Events();
        AclikSistemi hunger = player.GetComponent<AclikSistemi>();
        Text debug = GameObject.Find("DebugText").GetComponent<Text>();
        // Hunger must drop by about 1 in 15 s, shown as 0.99 on the bar.
        Host.Run(15);
        Assert.Equal(99, hunger._aclik, 1);
        Assert.Equal(0.99f, GameObject.Find("HungerBar").GetComponent<Image>().fillAmount, 2);

        // At 21 the warning must show, be cleared by 2.5 s and show again by 3.1 s.
        hunger._aclik = 21;
        Host.Step();
        Assert.Equal("You are hungry", debug.text);
        Host.Run(2.5f);
        Assert.Equal("", debug.text);
        Host.Run(0.6f);
        Assert.Equal("You are hungry", debug.text);

        // From 0.5, starving within 3.1 s must kill the player, send the event and reset hunger to
        // 99 to 100.
        hunger._aclik = 0.5f;
        Host.Run(3.1f);
        Assert.Contains("event:Kill/From Hungry", analytics.hits);
        Assert.True(healthSystem._isDeath);
        Assert.InRange(hunger._aclik, 99, 100);
    }
}
