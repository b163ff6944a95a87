/*
 * Drives the example game as a separate process through Game. Each test starts the game in a fresh
 * temporary folder or in one prepared by Game.Learnt, sends typed commands (script calls, waits,
 * taps, drags, swipes, shows) and checks the printed output, which objects are active, their
 * positions and the saved PlayerPrefs.json. Persistence is checked by starting a second Game on
 * the same folder. Where the first Game's using block closes before that, its process has already
 * exited; in TutorialStepsGateTheWindowsAndEndOnPlay both run at once. Game.Do also fails any step
 * whose output contains "Exception".
 */
using System.IO;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// With no saved prefs the language comes from LANG, so ru_RU shows the Russian flag, and a
    /// first start opens on the deck with one star.
    /// </summary>
    [Fact]
    public void FirstStartOpensTheDeckWithOneStarInTheSystemLanguageAndKeepsIt()
    {
        string folder;
        using (var game = new Game(lang: "ru_RU.UTF-8"))
        {
            folder = game.Folder;
            Assert.True(game.Active("DeckView"));
            Assert.False(game.Active("GarderobView"));
            Assert.Contains("text \"1\"", game.Show("StarText"));
            Assert.Contains("image flagRus", game.Show("LangFlag"));
        }
        // The same folder with LANG set to English still shows Russian, so the language picked on
        // the first start is kept in the folder and not read again from the system.
        using (var game = new Game(folder, lang: "en_US.UTF-8"))
        {
            Assert.Contains("image flagRus", game.Show("LangFlag"));
            Assert.Contains("text \"1\"", game.Show("StarText"));
        }
    }

    [Fact]
    public void WindowsSwitchWithTheBannerMovedAndOneInterstitialEachButTheShop()
    {
        using var game = new Game(Game.Learnt());
        game.Do("wait 0.5");
        string toWardrobe = game.Do("Scripts fSwitchScene 1");
        Assert.Equal(1, Game.Count(toWardrobe, "interstitial shown"));
        Assert.Contains("Top_Centered", toWardrobe);
        Assert.True(game.Active("GarderobView"));
        Assert.False(game.Active("DeckView"));
        // Window 2 is the shop, opened over the wardrobe: it shows no interstitial, and
        // GarderobView stays active under ShopUI, unlike a switch between windows 0 and 1.
        Assert.DoesNotContain("interstitial shown", game.Do("Scripts fSwitchScene 2"));
        Assert.True(game.Active("ShopUI"));
        Assert.True(game.Active("GarderobView"));
        game.Do("Scripts fCloseShop");
        Assert.False(game.Active("ShopUI"));
        string toDeck = game.Do("Scripts fSwitchScene 0");
        Assert.Equal(1, Game.Count(toDeck, "interstitial shown"));
        Assert.Contains("banner moved to Bottom_Centered", toDeck);
        Assert.Contains("Player animation idle", toDeck);
        Assert.True(game.Active("DeckView"));
        // All three commands go in one Do so that the banner message, printed during the 0.1 s
        // wait, is in the returned output.
        Assert.Contains("banner shown", game.Do("AdmobManager DestroyBanner", "AdmobManager LoadBanner true", "wait 0.1"));
    }

    [Fact]
    public void LanguageSwitchChangesFlagAndVoiceFolderAndIsKept()
    {
        string folder;
        using (var game = new Game())
        {
            folder = game.Folder;
            game.Do("Scripts SwitchLang");
            Assert.Contains("image flagRus", game.Show("LangFlag"));
            // Both commands share one Do: tapping the first hair item plays a voice line, and its
            // path names the voice folder, Rus after the switch.
            Assert.Contains("voise plays speak/Rus/", game.Do("Scripts fSwitchScene 1", "tap HairColumn/GarderobItem(Clone)#1"));
        }
        using (var game = new Game(folder))
        {
            Assert.Contains("image flagRus", game.Show("LangFlag"));
            // SwitchLang toggles, so from the kept Russian it goes back to English.
            game.Do("Scripts SwitchLang");
            Assert.Contains("image flagEng", game.Show("LangFlag"));
        }
    }

    /// <summary>
    /// A fresh folder starts the tutorial: an FPlayGame sent first does not stop the wardrobe step
    /// from printing Start Learn and placing the finger at (5, 3).
    /// </summary>
    [Fact]
    public void TutorialStepsGateTheWindowsAndEndOnPlay()
    {
        using var game = new Game();
        Assert.Contains("Start Learn", game.Do("Scripts FPlayGame", "Scripts fSwitchScene 1", "wait 1.2"));
        Assert.Equal(new[] { 5f, 3f }, game.Position("Finger"));
        // Off-step commands have no effect mid-tutorial: returning to the deck leaves the wardrobe
        // shown, and the dress tab stays closed.
        game.Do("Scripts fSwitchScene 0", "Scripts SwetchGarderobType 1");
        Assert.True(game.Active("GarderobView"));
        Assert.False(game.Active("DressColumn"));
        game.Do("Scripts fSwitchScene 2", "wait 1.2", "Scripts fCloseShop", "Scripts FOpenShopCatalog 0");
        Assert.True(game.Active("ShopUI"));
        Assert.False(game.Active("PremiumDress"));
        // Tutorial[4..10] holds indices 4 to 9 (buy the star item, close the shop, tap hair item
        // 3, each with its wait), which stops before FPlayGame, so none of them may load the run
        // scene.
        Assert.DoesNotContain("scene 1", game.Do(Game.Tutorial[4..10]));
        Assert.Contains("[scene 1 loaded]", game.Do("Scripts FPlayGame", "wait 1.5"));
        // The first game is still running here. The second sees the tutorial as finished because
        // the stub rewrites the folder's PlayerPrefs.json on every change.
        using var again = new Game(game.Folder);
        Assert.DoesNotContain("Start Learn", again.Do("Scripts fSwitchScene 1", "wait 1.2"));
        Assert.False(again.Active("Finger"));
    }

    [Fact]
    public void WardrobeColumnsTabsDoorAndTouchScroll()
    {
        using var game = new Game(Game.Learnt());
        game.Do("Scripts fSwitchScene 1", "wait 0.6");
        Assert.Equal(new[] { 3.4f, 0f }, game.Position("Door"));
        Assert.Equal(new[] { -2f, -4.8f }, game.Position("HairColumn/GarderobItem(Clone)#3"));
        // Hair item #3 comes from the star pack that the tutorial buys, and no further item
        // exists.
        Assert.Contains("not found", game.Show("HairColumn/GarderobItem(Clone)#4"));
        Assert.Contains("sound sound/dwichdress", game.Do("Scripts SwetchGarderobType 1"));
        Assert.True(game.Active("DressColumn"));
        Assert.False(game.Active("HairColumn"));
        game.Do("swipe 440 200 500");
        // With precision 2, xUnit rounds both values to two decimals, so the column's y after the
        // swipe must round to 3.50.
        Assert.Equal(3.5f, game.Position("DressColumn")[1], 2);
        game.Do("Scripts fSwitchScene 0");
        Assert.Equal(new[] { 0f, 0f }, game.Position("Door"));
        Assert.False(game.Active("DressColumn"));
    }

    [Fact]
    public void TappedClothesDressTheRaccoonAndAreWornInTheRun()
    {
        using var game = new Game(Game.Learnt());
        // Items count from #1 but the run's child objects from 0: hair #3 becomes Player/Hair/2
        // and dress #2 becomes Player/Dress/1. BootLeft/0 is worn although no boots were tapped.
        game.Do("Scripts fSwitchScene 1", "tap HairColumn/GarderobItem(Clone)#3", "Scripts SwetchGarderobType 1", "wait 1", "tap DressColumn/GarderobItem(Clone)#2");
        Assert.Contains("slots body=cross6 head_bow=cross3", game.Show("Player"));
        game.Do("Scripts FPlayGame", "wait 1.5");
        Assert.True(game.Active("Player/Hair/2"));
        Assert.False(game.Active("Player/Hair/0"));
        Assert.True(game.Active("Player/Dress/1"));
        Assert.True(game.Active("Player/BootLeft/0"));
    }

    [Fact]
    public void StarShopBuysWithEnoughStarsRefusesWithTooFewAndSavesOnClose()
    {
        using var game = new Game();
        // Tutorial[..4] opens the wardrobe and then the star shop, with their waits, so the fresh
        // game still has its one star to spend.
        game.Do(Game.Tutorial[..4]);
        string bought = game.Do("Scripts FBueItemStar 0");
        Assert.Contains("Analytics: GameOver dres sell=2", bought);
        Assert.Contains("text \"0\"", game.Show("StarText"));
        Assert.False(game.Active("StarDressItem0/Button"));
        Assert.True(game.Active("StarDressItem0/Bought"));
        foreach (string column in new[] { "HairColumn", "DressColumn", "BootsColumn" })
            Assert.Contains("image clothes/", game.Show(column + "/GarderobItem(Clone)#3"));
        Assert.Contains("sound sound/tapNo", game.Do("Scripts FBueItemStar 1"));
        Assert.True(game.Active("StarDressItem1/Button"));
        Assert.Contains("text \"0\"", game.Show("StarText"));
        game.Do("wait 1.2", "Scripts fCloseShop");
        Assert.Contains("\\u0022name\\u0022:\\u00222\\u0022,\\u0022isElementBuy\\u0022:true", game.Prefs);
    }

    [Fact]
    public void CatalogsSwitchOnceTheTutorialIsDone()
    {
        using var game = new Game(Game.Learnt());
        game.Do("Scripts fSwitchScene 1", "Scripts fSwitchScene 2", "Scripts FOpenShopCatalog 0");
        Assert.True(game.Active("PremiumDress"));
        Assert.False(game.Active("StarDress"));
        game.Do("Scripts FOpenShopCatalog 1");
        Assert.True(game.Active("StarDress"));
    }

    [Fact]
    public void UnpaidMoneyShopNoAdsAndRestoreGrantNothing()
    {
        using var game = new Game(Game.Learnt());
        game.Do("Scripts fSwitchScene 1", "Scripts fSwitchScene 2", "Scripts FOpenShopCatalog 0");
        // Money purchases end in PaymentDeclined, so no item, pack or no-ads state is granted, and
        // leaving the shop still shows an interstitial.
        Assert.Contains("OnPurchaseFailed: 4, PaymentDeclined", game.Do("Scripts fBuyItem 2"));
        Assert.Contains("OnPurchaseFailed: noads", game.Do("Scripts PurchaiseNoads"));
        Assert.Contains("restore finds 0 owned", game.Do("Scripts RestorePurchaise"));
        Assert.False(game.Active("PremiumDressItem0/Bought"));
        Assert.Contains("not found", game.Show("HairColumn/GarderobItem(Clone)#4"));
        Assert.True(game.Active("noAds"));
        Assert.Contains("interstitial shown", game.Do("Scripts fCloseShop", "Scripts fSwitchScene 0"));
    }

    [Fact]
    public void BoughtPacksStarsAndLanguageSurviveARestart()
    {
        string folder = Game.Learnt();
        using (var game = new Game(folder))
        {
            // The run scene loads within 1.5 s, and 65 s pass in it before GameOver's next-level
            // call.
            game.Do("Scripts SwitchLang", "Scripts fSwitchScene 1", "Scripts FPlayGame", "wait 1.5", "wait 65");
            game.Do("GameOver LoadLevelNewxt", "wait 0.5");
        }
        using (var game = new Game(folder))
        {
            // The tutorial spent the only star, so the 1 shown here was gained in the run and
            // saved.
            Assert.Contains("text \"1\"", game.Show("StarText"));
            Assert.Contains("image flagRus", game.Show("LangFlag"));
            game.Do("Scripts fSwitchScene 1", "Scripts fSwitchScene 2");
            Assert.True(game.Active("StarDressItem0/Bought"));
            Assert.Contains("image clothes/Boots/2", game.Show("BootsColumn/GarderobItem(Clone)#3"));
        }
    }

    [Fact]
    public void TappedMenuRaccoonWashesLaughsThenIdlesAndRateOpensTheStore()
    {
        using var game = new Game();
        string tapped = game.Do("tap Player");
        Assert.Contains("Player animation wash", tapped);
        Assert.Contains("sound sound/laugh1", tapped);
        // A tap during the wash animation does not start it again; after 2 s the raccoon is back
        // to idle.
        Assert.DoesNotContain("animation wash", game.Do("tap Player"));
        Assert.Contains("Player animation idle", game.Do("wait 2"));
        // The stub's OpenURL only logs, which is why the store address appears in the output.
        Assert.Contains("OpenURL market://details?id=com.example.muddypuddy", game.Do("Scripts fRate"));
    }

    [Fact]
    public void PlayStartsTheRunScene()
    {
        using var game = new Game(Game.Learnt());
        string play = game.Do("Scripts fSwitchScene 1", "Scripts FPlayGame");
        Assert.Contains("Player animation happy", play);
        Assert.Contains("voise plays speak/Eng/17", play);
        Assert.Contains("[scene 1 loaded]", game.Do("wait 1.2"));
        Assert.True(game.Active("JumpArea"));
    }

    [Fact]
    public void DraggedClothesAreNotPutOn()
    {
        using var game = new Game();
        // A drag over a hair item does not count as a tap: no voice line plays and the head_bow
        // slot stays empty.
        string dragged = game.Do("Scripts fSwitchScene 1", "drag HairColumn/GarderobItem(Clone)#2 100 100");
        Assert.DoesNotContain("voise plays", dragged);
        Assert.DoesNotContain("head_bow", game.Show("Player"));
    }

    [Fact]
    public void RussianUkrainianAndBelarusianSystemsSpeakRussianOthersEnglish()
    {
        // Each case gets a fresh folder, so no saved language carries over. "C.UTF-8" splits to
        // "C", which matches no code in the stub, so like French it falls back to English.
        foreach (var (lang, flag) in new[] { ("uk_UA.UTF-8", "flagRus"), ("be_BY.UTF-8", "flagRus"), ("fr_FR.UTF-8", "flagEng"), ("C.UTF-8", "flagEng") })
        {
            using var game = new Game(lang: lang);
            Assert.Contains("image " + flag, game.Show("LangFlag"));
        }
    }
}
