/*
 * Covers purchases, ads, the install report and Randomizer. Some tests drive a Game, and one calls
 * Program.Run directly in this process with its console output captured. The purchase test sends
 * Console.Out and the working folder to the Game.Learnt folder and restores both in finally. It
 * then opens a Game on the same folder to check that purchases persist. The install-report tests
 * give a Game a proxy on a local AdroutServer, or none, and read the saved Prefs text and the
 * output of Do for the report ids and retries.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine.Purchasing;
using Xunit;

/// <summary>Purchases, ads, the install report and the rules under them.</summary>
public class ServiceTests
{
    /// <summary>The billing stand-in pays only on this test's own call, so the game runs inside this process.</summary>
    [Fact]
    public void PaidPurchasesGrantAndAdsStayOffAfterARestart()
    {
        string folder = Game.Learnt();
        // Sets up the payment for this test before Program.Run; the assertion that the purchase of
        // 4 was paid depends on it.
        StandInBilling.PayForTest("noads", "4");
        Environment.SetEnvironmentVariable("http_proxy", "http://localhost:9");
        var output = new StringWriter();
        TextWriter console = Console.Out;
        string workingFolder = Directory.GetCurrentDirectory();
        // Program.Run writes to Console, so output is captured here; the finally block restores
        // the writer and folder even if Run throws.
        Console.SetOut(output);
        Directory.SetCurrentDirectory(folder);
        try
        {
            // The commands are joined by newlines into one script, which Program.Run reads line by
            // line from the reader.
            Program.Run(new StringReader(string.Join("\n", "Scripts fSwitchScene 1", "Scripts fSwitchScene 2", "Scripts FOpenShopCatalog 0",
                "Scripts fBuyItem 2", "Scripts PurchaiseNoads", "Scripts RestorePurchaise", "show noAds", "show PremiumDressItem0/Bought",
                "show BootsColumn/GarderobItem(Clone)#4", "show BootsColumn/GarderobItem(Clone)#5", "Scripts fCloseShop")));
        }
        finally
        {
            Console.SetOut(console);
            Directory.SetCurrentDirectory(workingFolder);
        }
        string text = output.ToString();
        Assert.Contains("purchase of 4 paid", text);
        Assert.Contains("Bought: active", text);
        // After buying item 2, the boots column must hold item #4 but not #5.
        Assert.DoesNotContain("#4 not found", text);
        Assert.Contains("#5 not found", text);
        Assert.Contains("AdMob: banner hidden", text);
        Assert.Contains("AdMob: ads disabled", text);
        Assert.Contains("noAds: inactive", text);
        Assert.Contains("restore finds 2 owned", text);
        // A new Game on the same folder checks that the purchases survived a restart: no banner or
        // interstitial, noAds hidden and the Bought mark still active.
        using var game = new Game(folder);
        string again = game.Do("wait 0.5", "Scripts fSwitchScene 1", "Scripts fSwitchScene 2", "Scripts FOpenShopCatalog 0");
        Assert.DoesNotContain("banner shown", again);
        Assert.DoesNotContain("interstitial shown", again);
        Assert.False(game.Active("noAds"));
        Assert.True(game.Active("PremiumDressItem0/Bought"));
    }

    [Fact]
    public void InstallReportGoesOnceWithTheAdvertisingIdAndItsIdsAreSaved()
    {
        TcpListener server = AdroutServer.Start(0);
        // Port 0 lets the system pick a free port, and the proxy is built from the port actually
        // bound.
        string proxy = "http://localhost:" + ((IPEndPoint)server.LocalEndpoint).Port;
        try
        {
            string folder;
            using (var game = new Game(proxy: proxy))
            {
                folder = game.Folder;
                string first = game.Do("wait 0.5");
                Assert.Equal(1, Game.Count(first, "urlStr="));
                Assert.DoesNotContain("//Android", first);
                Assert.Contains("transactionId:T-", first);
                // The saved Prefs must hold a T- id of sixteen uppercase hex digits together with
                // FirstRun 1.
                Assert.Matches("\"TransactionId\":\"T-[0-9A-F]{16}\",\"ContractId\":\"C-ADROUT_APP_ID\",\"FirstRun\":\"1\"", game.Prefs);
            }
            // A second start on the same folder must not send the report again.
            using (var game = new Game(folder, proxy: proxy))
                Assert.DoesNotContain("SendInstallEventToAdrout", game.Do("wait 0.5"));
        }
        finally
        {
            server.Stop();
        }
    }

    [Fact]
    public void WithoutTheServerThreeAttemptsFailAndTheNextStartTriesAgain()
    {
        string folder;
        using (var game = new Game())
        {
            folder = game.Folder;
            // With no server there are three failed attempts and FirstRun is not saved, so the
            // next start on that folder tries three more times.
            Assert.Equal(3, Game.Count(game.Do("wait 0.5"), "CONNECT ERROR CONTINUE"));
            Assert.DoesNotContain("FirstRun", game.Prefs);
        }
        using (var game = new Game(folder))
            Assert.Equal(3, Game.Count(game.Do("wait 0.5"), "CONNECT ERROR CONTINUE"));
    }

    [Fact]
    public void RandomizerGivesDistinctValuesInRangeAndRefusesMoreThanTheRange()
    {
        var randomizer = new Randomizer();
        List<int> values = randomizer.GenerateRandom(10, 0, 10);
        // Sorted, the ten values equal 0 to 9, so they are distinct and the upper bound is
        // exclusive; asking for 11 from a range of 10 throws.
        Assert.Equal(Enumerable.Range(0, 10), values.OrderBy(v => v));
        Assert.Empty(randomizer.GenerateRandom(0, 0, 10));
        Assert.Throws<ArgumentOutOfRangeException>(() => randomizer.GenerateRandom(11, 0, 10));
    }
}
