/*
 * Checks the quest list and the menu button that completes the first quest. Quests builds five
 * quests through Scenes.Quests and steps twice before the rows are read; Row returns a quest's row
 * by index under gorevParent, and progress is persisted in the SuankiGorev pref.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class QuestTests : GameTest
{
    static GorevSistemi Quests()
    {
        GorevSistemi quests = Scenes.Quests("Q0", "Q1", "Q2", "Q3", "Q4");
        Host.Step();
        Host.Step();
        return quests;
    }

    static Transform Row(GorevSistemi quests, int i) { return quests.gorevParent.transform.GetChild(i); }

    [Fact]
    public void RowsFollowTheSavedProgressWhichIsFinishedSavedAndDeleted()
    {
        GorevSistemi quests = Quests();
        // Fresh progress: only row 0 is shown and the list is 135 high, the height of one row.
        Assert.Equal(0, quests.suankigorev);
        Assert.Equal(5, quests.gorevParent.transform.childCount);
        GorevObje first = Row(quests, 0).GetComponent<GorevObje>();
        Assert.Equal(("Q0", "Q0.", quests.gorevler[0].gorevicon), (first.gorevismi.text, first.gorevbilgisi.text, first.gorevicon.sprite));
        Assert.Equal(new[] { true, false, false, false, false }, Enumerable.Range(0, 5).Select(i => Row(quests, i).gameObject.activeSelf));
        Assert.Equal(135, quests.gorevParent.GetComponent<RectTransform>().sizeDelta.y);

        Host.Reset();
        // With three saved, rows 0 to 3 show, the first three carry the finished icon, and the
        // height is 4 × 135 = 540.
        PlayerPrefs.SetInt("SuankiGorev", 3);
        quests = Quests();
        Assert.Equal(3, quests.suankigorev);
        Assert.Equal(new[] { true, true, true, true, false }, Enumerable.Range(0, 5).Select(i => Row(quests, i).gameObject.activeSelf));
        Assert.Equal(new[] { true, true, true, false }, Enumerable.Range(0, 4).Select(i => Row(quests, i).GetComponent<GorevObje>().bittiIcon.activeSelf));
        Assert.Equal(540, quests.gorevParent.GetComponent<RectTransform>().sizeDelta.y);

        // Finishing advances to 4, raises the notification's Goster bool and reveals row 4.
        quests.GorevBitir();
        Assert.Equal(4, quests.suankigorev);
        Assert.True(quests.bildirimPanel.GetComponent<Animator>().GetBool("Goster") && Row(quests, 4).gameObject.activeSelf);
        quests.gorevKaydet();
        Assert.Equal(4, PlayerPrefs.GetInt("SuankiGorev"));
        quests.kayitlariSil();
        Assert.False(PlayerPrefs.HasKey("SuankiGorev"));
    }

    [Fact]
    public void MenuOpensAndClosesItsPanelsWithTheBannerAndEndsQuestZero()
    {
        GorevSistemi quests = Quests();
        var canvases = new[] { Obj("Inventory").AddComponent<CanvasGroup>(), Obj("Craft").AddComponent<CanvasGroup>() };
        GameObject go = Obj("MenuButton", active: false);
        var menu = go.AddComponent<MenuOpener>();
        menu._canvases = canvases;
        go.SetActive(true);
        Host.Step();
        // The first SetMenu shows both canvases, shows the top banner and finishes quest 0; the
        // second hides them and clears the banner.
        menu.SetMenu();
        Assert.All(canvases, c => Assert.True(c.alpha == 1 && c.interactable && c.blocksRaycasts));
        Assert.Equal("top", Heyzap.HZBannerAd.shownAt);
        Assert.Equal(1, quests.suankigorev);
        menu.SetMenu();
        Assert.All(canvases, c => Assert.True(c.alpha == 0 && !c.interactable && !c.blocksRaycasts));
        Assert.Null(Heyzap.HZBannerAd.shownAt);
    }
}
