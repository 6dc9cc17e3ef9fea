/*
 * Drives the shipyard screen by sending UI messages through SceneTest.Send, then checks the shown
 * text, stat bars, icons and game data. Ship and navy selection live in GameDataManager statics,
 * while renown, owned ships, per-ship upgrade arrays and achievements live on the scene's data
 * instance. Purchases take a confirm message that opens a dialogue panel and a buy message that
 * charges renown and writes savegame.txt in the test's own save folder, so an absent file shows
 * nothing was bought.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class ShipyardTests : SceneTest
{
    /// <summary>
    /// This is instance data of the scene, so tests that change it need no reset: SceneTest builds
    /// a new scene for every test.
    /// </summary>
    GameDataManager Data { get { return scene.data; } }

    /// <summary>
    /// Bars are indexed by the enum's integer value, so StatBarType must keep the order of
    /// shipStatBars.
    /// </summary>
    float Bar(StatBarType bar)
    {
        return scene.ui.shipStatBars[(int)bar].Value;
    }

    [Fact]
    public void ShipyardInitShowsTheActiveShip()
    {
        GameDataManager.escort1 = 4;
        Send("ShipyardInit");

        UIFunctions ui = scene.ui;
        Assert.Equal("Renown\n10,000", ui.renownDisplay2.Text);
        Assert.Equal("BB-0 Class 0", ui.shipname.Text);
        Assert.Equal("10 x 14\" Main", ui.shipguns.Text);
        Assert.Equal("12\" Belt   3\" Deck", ui.shiparmor.Text);
        Assert.Equal("27,000 T   21 Kts", ui.shiptonspeed.Text);
        Assert.Equal(0f, Bar(StatBarType.Ask));
        Assert.Equal(0.001f, Bar(StatBarType.Bonus), 5);
        Assert.Equal(0f, ui.rankDisplay.transform.localPosition.x);
        Assert.Equal(-400f, ui.shipBuyButton.transform.localPosition.x);
        Assert.Equal("Upgrade 0", ui.upgradeName.Text);
        Assert.Equal("Cost 500 Renown", ui.upgradeCost.Text);
        Assert.Equal("Buy Upgrade", ui.upgradeBuyText.Text);
        Assert.All(ui.upgradeIcons, icon => Assert.Equal(-500f, icon.transform.localPosition.x));
        Assert.True(ui.escort1Sprite.transform.parent.gameObject.activeSelf);
        Assert.Equal(4, ui.escort1Sprite.frame);
        Assert.False(ui.pacificmap.activeSelf);
        Assert.All(ui.bearinglabels, label => Assert.False(label.activeSelf));
        Assert.False(ui.startBackground.activeSelf);
        Assert.True(scene.levels.backgroundCamera.enabled);
    }

    [Fact]
    public void BrowsingShipsShowsEachShipsStats()
    {
        Send("NextShip");

        Assert.Equal(1, GameDataManager.ActiveShip);
        Assert.Equal("BB-1 Class 1", scene.ui.shipname.Text);
        // Each bar is the stat over a fixed top value: 21 of 33 knots, 13.5 of 16 armour and
        // 29,000 of 45,000 tons.
        Assert.Equal(21f / 33f, Bar(StatBarType.Speed), 5);
        Assert.Equal(13.5f / 16f, Bar(StatBarType.Armour), 5);
        Assert.Equal(29000f / 45000f, Bar(StatBarType.Tonnage), 5);
        Assert.Equal(1, scene.ui.actionbarShip.frame);
        Assert.Equal("Buy Ship 2,000 Renown", scene.ui.shipBuyButton.Text);
        Assert.Equal("- - - - -", scene.ui.upgradeBuyText.Text);
        Assert.False(scene.ui.escort1Sprite.transform.parent.gameObject.activeSelf);

        Send("PrevShip");
        Assert.Equal("BB-0 Class 0", scene.ui.shipname.Text);
    }

    [Fact]
    public void ShipsWrapWithinEachNavyAtBothEnds()
    {
        // Navy 0 holds ships 0 to 6 and navy 1 holds ships 7 to 13; stepping past either end of a
        // navy wraps within that navy.
        Send("PrevShip");
        Assert.Equal(6, GameDataManager.ActiveShip);
        Send("NextShip");
        Assert.Equal(0, GameDataManager.ActiveShip);

        GameDataManager.playerNavy = 1;
        GameDataManager.ActiveShip = 13;
        Send("NextShip");
        Assert.Equal(7, GameDataManager.ActiveShip);
        Send("PrevShip");
        Assert.Equal(13, GameDataManager.ActiveShip);

        // Ship 9's list starts at slot 3.
        GameDataManager.ActiveShip = 8;
        // Moving to a ship resets upgradeIndex to the first slot that ship allows instead of
        // keeping the old index.
        Send("NextShip");
        Assert.Equal(3, scene.ui.upgradeIndex);
    }

    [Fact]
    public void BrowsingUpgradesSkipsSlotsTheShipIsNotAllowedAndWraps()
    {
        GameDataManager.ActiveShip = 2;
        Send("ShipyardInit");
        // From slot 0, seven steps reach 16, and a step back from 16 lands on 6, so ship 2 allows
        // no slot from 7 to 15.
        for (int i = 0; i < 7; i++)
        {
            Send("NextUpgrade");
        }
        Assert.Equal(16, scene.ui.upgradeIndex);
        Assert.Equal("CD/SC", scene.ui.upgradeName.Text);

        Send("PrevUpgrade");
        Assert.Equal(6, scene.ui.upgradeIndex);

        // Slot 18 is the last: stepping forward wraps to 0, and stepping back from 0 wraps to 18.
        scene.ui.upgradeIndex = 18;
        Send("NextUpgrade");
        Assert.Equal(0, scene.ui.upgradeIndex);
        Send("PrevUpgrade");
        Assert.Equal(18, scene.ui.upgradeIndex);
        Assert.Equal("Smoke Funnel", scene.ui.upgradeName.Text);
    }

    [Fact]
    public void BuyingAnUpgradeInstallsAndSavesIt()
    {
        Send("ShipyardInit");
        Send("NextUpgrade");
        Send("BuyUpgradeConfirm");

        Assert.Equal("Dialogue Buy Upgrade", scene.ui.panelManager.current);
        // Upgrade 1 costs 1,000 where upgrade 0 costs 500; the confirm message only fills the
        // dialogue, and nothing is charged until BuyUpgrade.
        Assert.Equal("Purchase Upgrade 1\nfor 1,000 Renown?", scene.ui.buyUpgradeConfirm.Text);

        Send("BuyUpgrade");
        Assert.Equal(1, Data.USN0InstalledUpgrades[1]);
        Assert.Equal("Renown\n9,000", scene.ui.renownDisplay2.Text);
        Assert.Equal("Installed", scene.ui.upgradeBuyText.Text);
        Assert.Equal(new Vector3(-167f, -4f, 0f), scene.ui.upgradeIcons[1].transform.localPosition);
        string saved = File.ReadAllText(saveFile);
        Assert.Contains("CurrentRenown 9000", saved);
        // These entries are written as name, space, value, with arrays as comma-separated values
        // ending in a comma.
        Assert.Contains("USN0InstalledUpgrades 0,1,0,", saved);
    }

    [Fact]
    public void BuyingAShipOwnsAndSavesIt()
    {
        GameDataManager.ActiveShip = 1;
        Send("ShipyardInit");
        Send("BuyShipConfirm");

        Assert.Equal("Dialogue Buy Ship", scene.ui.panelManager.current);
        Assert.Equal("Purchase BB-1 Class 1\nfor 2,000 Renown?", scene.ui.buyShipConfirm.Text);

        Send("BuyShip");
        Assert.Equal(1, Data.PlayerOwnedShips[1]);
        Assert.Equal("Renown\n8,000", scene.ui.renownDisplay2.Text);
        Assert.Equal(0f, scene.ui.rankDisplay.transform.localPosition.x);
        Assert.True(scene.ui.shipBuyButton.transform.localPosition.x < -400f);
        Assert.True(scene.ui.escort2Sprite.transform.parent.gameObject.activeSelf);
        Assert.Equal("Buy Upgrade", scene.ui.upgradeBuyText.Text);
        // Ships 0 and 7, the first of each navy, are owned from the start; the purchase adds ship
        // 1.
        Assert.Contains("PlayerOwnedShips 1,1,0,0,0,0,0,1,", File.ReadAllText(saveFile));
    }

    [Fact]
    public void PurchasesBeyondTheRenownShowAnError()
    {
        Data.CurrentRenown = 100;
        Send("ShipyardInit");
        Send("NextUpgrade");
        Send("BuyUpgradeConfirm");
        Assert.Equal("Insufficient Renown", scene.ui.shipyardError.Text);
        Assert.Equal("Dialogue Error Box", scene.ui.panelManager.current);
        // Sending the buy message directly, after a failed confirm, still buys nothing: the buy
        // message itself refuses a purchase the renown cannot cover.
        Send("BuyUpgrade");
        Assert.Equal(0, Data.USN0InstalledUpgrades[1]);

        Send("NextShip");
        Send("BuyShipConfirm");
        Assert.Equal("Insufficient Renown", scene.ui.shipyardError.Text);
        Send("BuyShip");
        Assert.Equal(0, Data.PlayerOwnedShips[1]);
        Assert.Equal(100, Data.CurrentRenown);
        Assert.False(File.Exists(saveFile));
    }

    [Fact]
    public void NoConfirmForAnInstalledUpgrade()
    {
        Send("ShipyardInit");
        // Upgrade 0 of ship 0 is installed first, so the confirm that follows opens no panel and
        // leaves the dialogue text empty.
        Send("BuyUpgrade");
        Send("BuyUpgradeConfirm");

        Assert.Null(scene.ui.panelManager.current);
        Assert.Equal(string.Empty, scene.ui.buyUpgradeConfirm.Text);
    }

    [Fact]
    public void BuyingAnUpgradeAppliesTheExclusiveRulesAndTheDeckhouseOption()
    {
        Data.CurrentRenown = 100000;
        GameDataManager.ActiveShip = 3;
        Data.PlayerOwnedShips[3] = 1;
        Data.USN3InstalledUpgrades[11] = 1;
        // On ship 3, installing slot 9 while slot 11 is installed takes slot 11 off ship 3's
        // allowed list and slot 9 off the lists of ships 0 and 1.
        scene.ui.upgradeIndex = 9;
        Send("BuyUpgrade");
        Assert.Equal(0, Data.USN3AllowedUpgrades[11]);
        Assert.Equal(0, Data.USN0AllowedUpgrades[9]);
        Assert.Equal(0, Data.USN1AllowedUpgrades[9]);

        // With the aft deckhouse option on, buying upgrade 0 for ship 3 gives slot 9 back to ship
        // 0.
        GameDataManager.CurrentGameOptions[(int)PanelGameOptions.AftDeckhouse] = 1;
        scene.ui.upgradeIndex = 0;
        Send("BuyUpgrade");
        Assert.Equal(1, Data.USN0AllowedUpgrades[9]);

        GameDataManager.playerNavy = 1;
        // Ship 13 of navy 1 uses the USN6 arrays, its number modulo 7, as the loop in the next
        // test reads them.
        GameDataManager.ActiveShip = 13;
        Data.PlayerOwnedShips[13] = 1;
        Data.USN6InstalledUpgrades[13] = 1;
        scene.ui.upgradeIndex = 11;
        Send("BuyUpgrade");
        Assert.Equal(0, Data.USN6AllowedUpgrades[13]);
    }

    [Fact]
    public void SharedUpgradesFitEveryShipAndTheSkirmishEquipment()
    {
        Data.CurrentRenown = 100000;
        GameDataManager.skirmish = true;
        scene.ui.upgradeIndex = 16;
        Send("BuyUpgrade");
        GameDataManager.ActiveShip = 7;
        scene.ui.upgradeIndex = 18;
        Send("BuyUpgrade");
        scene.ui.upgradeIndex = 17;
        Send("BuyUpgrade");

        // The three purchases leave slots 25 and 32 installed on all seven USN arrays, while the
        // skirmish equipment takes 25 for ships 0 to 6 and 32 for ships 7 to 13.
        for (int i = 0; i < 14; i++)
        {
            // The fields are read by name with reflection: installed arrays by ship number modulo
            // 7, and equipment arrays by ship number 0 to 13.
            int[] installed = (int[])typeof(GameDataManager).GetField("USN" + (i % 7) + "InstalledUpgrades").GetValue(Data);
            int[] equipment = (int[])typeof(GameDataManager).GetField("baseequipment" + i).GetValue(Data);
            Assert.Equal(1, installed[25]);
            Assert.Equal(1, installed[32]);
            Assert.Equal(i < 7 ? 1 : 0, equipment[25]);
            Assert.Equal(i < 7 ? 0 : 1, equipment[32]);
        }
        Assert.Equal(1, Data.achievementscompleted[7]);
        Assert.Equal(1, Data.achievementscompleted[(int)Achievements.Yankee]);
    }

    [Fact]
    public void ShipAchievementsNeedTheWholeNavyOrTheVittorioVeneto()
    {
        Data.CurrentRenown = 100000;
        for (int ship = 1; ship < 7; ship++)
        {
            // LargeFleet stays unset until the sixth purchase completes all seven ships of navy 0.
            Assert.Equal(0, Data.achievementscompleted[(int)Achievements.LargeFleet]);
            GameDataManager.ActiveShip = ship;
            Send("BuyShip");
        }
        Assert.Equal(1, Data.achievementscompleted[(int)Achievements.LargeFleet]);

        GameDataManager.playerNavy = 1;
        GameDataManager.ActiveShip = 12;
        Send("BuyShip");
        Assert.Equal(0, Data.achievementscompleted[(int)Achievements.VittorioVeneto]);
        GameDataManager.ActiveShip = 13;
        Send("BuyShip");
        Assert.Equal(1, Data.achievementscompleted[(int)Achievements.VittorioVeneto]);
    }

    [Fact]
    public void ExperienceBarsFillUpToTheTopRank()
    {
        Data.PlayerOwnedShips[0] = 4999;
        Send("ShipyardInit");
        // The expected values fit Ask as whole thousands over 5 and Bonus as the remainder over
        // 1,000: 4999 gives 4/5 = 0.8 and 999/1000 = 0.999, the start value 1 gives 0 and 0.001,
        // and 5000 fills both bars.
        Assert.Equal(0.8f, Bar(StatBarType.Ask), 5);
        Assert.Equal(0.999f, Bar(StatBarType.Bonus), 5);

        Data.PlayerOwnedShips[0] = 5000;
        Send("ShipyardInit");
        Assert.Equal(1f, Bar(StatBarType.Ask));
        Assert.Equal(1f, Bar(StatBarType.Bonus));
    }

    [Fact]
    public void TheLevelListStepsOneLevel()
    {
        // Whatever the message names suggest, each step moves currentLevel by one and the level
        // list by 40 to the left.
        Send("Next10Levels");
        Send("Next10Levels");
        Assert.Equal(2, Data.currentLevel);
        Assert.Equal(-80f, scene.levels.levelList.localPosition.x);

        Send("Prev10Levels");
        Assert.Equal(1, Data.currentLevel);
        Assert.Equal(-40f, scene.levels.levelList.localPosition.x);
    }

    [Fact]
    public void DismissingTheScreenAndRenderingTheShipPanel()
    {
        scene.ui.panelManager.BringIn("Dialogue Info");
        Send("DismissScreen");
        Assert.Null(scene.ui.panelManager.current);
        Assert.False(scene.ui.pacificmap.activeSelf);

        // ShipPanelRender sets the main camera to depth 3, a half-width view shifted down by 0.6
        // and a 21 degree field of view, and it clears startRender.
        Send("ShipPanelRender");
        Camera camera = scene.ui.MainCamera.camera;
        Assert.Equal(3f, camera.depth);
        Assert.Equal(new Rect(0, -0.6f, 0.5f, 1), camera.rect);
        Assert.Equal(21f, camera.fieldOfView);
        Assert.False(scene.ui.startBackground.activeSelf);
        Assert.False(GameDataManager.startRender);
        Assert.True(scene.levels.backgroundCamera.enabled);
    }
}
