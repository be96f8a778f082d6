using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class QuestTests : GameTest
{
    static GorevSistemi Quests()
    {
        GameObject row = Prefab("QuestRow");
        var quest = row.AddComponent<GorevObje>();
        quest.gorevicon = Obj("Icon", parent: row).AddComponent<Image>();
        quest.gorevismi = Obj("Name", parent: row).AddComponent<Text>();
        quest.gorevbilgisi = Obj("Info", parent: row).AddComponent<Text>();
        quest.bittiIcon = Obj("Done", parent: row);
        GameObject go = Obj("Quests", active: false);
        var quests = go.AddComponent<GorevSistemi>();
        quests.gorevler = Enumerable.Range(0, 5).Select(i => new GorevItem { gorevismi = "Q" + i, gorevbilgisi = "Do " + i, gorevicon = new Sprite() }).ToList();
        quests.gorevParent = new GameObject("QuestList", typeof(RectTransform));
        quests.gorevObj = row;
        quests.bildirimPanel = Obj("Notice");
        quests.bildirimPanel.AddComponent<Animator>();
        go.SetActive(true);
        Host.Step();
        Host.Step();
        return quests;
    }

    static Transform Row(GorevSistemi quests, int i) { return quests.gorevParent.transform.GetChild(i); }

    [Fact]
    public void RowsFollowTheSavedProgress()
    {
        GorevSistemi quests = Quests();
        Assert.Equal(0, quests.suankigorev);
        Assert.Equal(5, quests.gorevParent.transform.childCount);
        GorevObje first = Row(quests, 0).GetComponent<GorevObje>();
        Assert.Equal(("Q0", "Do 0", quests.gorevler[0].gorevicon), (first.gorevismi.text, first.gorevbilgisi.text, first.gorevicon.sprite));
        Assert.Equal(new[] { true, false, false, false, false }, Enumerable.Range(0, 5).Select(i => Row(quests, i).gameObject.activeSelf));
        Assert.Equal(135, quests.gorevParent.GetComponent<RectTransform>().sizeDelta.y);

        Host.Reset();
        PlayerPrefs.SetInt("SuankiGorev", 3);
        quests = Quests();
        Assert.Equal(3, quests.suankigorev);
        Assert.Equal(new[] { true, true, true, true, false }, Enumerable.Range(0, 5).Select(i => Row(quests, i).gameObject.activeSelf));
        Assert.Equal(new[] { true, true, true, false }, Enumerable.Range(0, 4).Select(i => Row(quests, i).GetComponent<GorevObje>().bittiIcon.activeSelf));
        Assert.Equal(540, quests.gorevParent.GetComponent<RectTransform>().sizeDelta.y);
    }

    [Fact]
    public void FinishingSavingAndDeletingProgress()
    {
        GorevSistemi quests = Quests();
        quests.GorevBitir();
        Assert.Equal(1, quests.suankigorev);
        Assert.True(quests.bildirimPanel.GetComponent<Animator>().GetBool("Goster"));
        Assert.True(Row(quests, 1).gameObject.activeSelf);
        quests.gorevKaydet();
        Assert.Equal(1, PlayerPrefs.GetInt("SuankiGorev"));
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
        menu.SetMenu();
        Assert.All(canvases, c => Assert.True(c.alpha == 1 && c.interactable && c.blocksRaycasts));
        Assert.Equal("top", Heyzap.HZBannerAd.shownAt);
        Assert.Equal(1, quests.suankigorev);
        menu.SetMenu();
        Assert.All(canvases, c => Assert.True(c.alpha == 0 && !c.interactable && !c.blocksRaycasts));
        Assert.Null(Heyzap.HZBannerAd.shownAt);
        menu.SetMenu();
        Assert.Equal(1, quests.suankigorev);
    }
}
