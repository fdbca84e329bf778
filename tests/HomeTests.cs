/*
 * Drives the Home scene through text commands (clicks, typing, frame steps). It then reads the
 * results from scene objects, PlayerPrefs and the captured console log. Each test gets a new
 * instance, so the Play constructor's reset runs before it, with the proxy pointing at the local
 * web service. Some tests switch that off with Online(false). Tests set prefs, platform or version
 * before Launch when the scene must see them from its first frame. Tests that rely on the game
 * service's replies run three or six frames so the replies have arrived.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

// The Home scene's jobs 1 to 12 of JOBS.md, played through the example's scene, then the rules they rest on.
public class HomeTests : Play
{
    /// <summary>
    /// Path of the message panel's text, which purchases and refusals fill; tests match part of it
    /// with Assert.Contains.
    /// </summary>
    const string Message = "MessagePanel/Box/Message";

    // Opens Home as a launch does and runs its first frame; the service answers come a frame later.
    static void Launch(int frames = 1)
    {
        Host.Open("Home");
        Do("frames " + frames);
    }

    /// <summary>
    /// Bike numbers are 0-based, from Bikes/Bike0 to Bike4, while the colour buttons are named from
    /// 1, so button n maps to index n − 1.
    /// </summary>
    static ColorChange Paint(int bike) { return Get<ColorChange>("Bikes/Bike" + bike); }
    /// <summary>
    /// Horizontal offset of the level list: NextPage moves it to −850 and Back returns it to 0.
    /// </summary>
    static float ContentX { get { return Get<RectTransform>("Scroll/Content").anchoredPosition.x; } }
    /// <summary>
    /// Copies made from the more-games prefab carry Unity's "(Clone)" suffix, so this picks out
    /// every listed game among the loaded objects.
    /// </summary>
    static GameObject[] MoreGames { get { return Host.Objects.Where(o => o.name == "MoreGame(Clone)").ToArray(); } }
    /// <summary>
    /// Single throws unless exactly one listed game has this name, so the lookup also guards
    /// against duplicate entries.
    /// </summary>
    static GameObject MoreGame(string name) { return MoreGames.Single(g => g.transform.Find("Name").GetComponent<Text>().text == name); }

    [Fact]
    public void Job01_FirstLaunchGrantsCoinsOnceAndAsksTheName()
    {
        // A first launch with no saved Coin grants 2000 and asks for a name.
        Launch();
        Assert.Equal(2000, Coins);
        Assert.True(Shown("PlayerPanel"));
        Do("type PName Ann", "click PlayerPanel/OK");
        Assert.False(Shown("PlayerPanel"));
        Assert.Equal("Hi,Ann", Text("PlayerName"));
        // Setting 300 before relaunching shows that the 2000 grant is not repeated and that the
        // name is kept.
        PlayerPrefs.SetInt("Coin", 300);
        Launch();
        Assert.Equal((300, false, "Hi,Ann"), (Coins, Shown("PlayerPanel"), Text("PlayerName")));
    }

    [Fact]
    public void Job02_ShowroomBrowsesFiveBikesWithLockPriceAndPalette()
    {
        Launch();
        // From bike 0, Next shows bike 1, which is locked, so the lock image and the buy panel
        // replace the select panel.
        Do("click Next");
        Assert.Equal(new[] { false, true, false, false, false }, Enumerable.Range(0, 5).Select(i => Shown("Bikes/Bike" + i)));
        Assert.Equal((true, true, false, "15000", "3"), (Shown("LockImage"), Shown("DownPanel1"), Shown("DownPanel0"), Text("DownPanel1/Coin/Text"), Text("DownPanel1/Image/Text")));
        Assert.Equal(Paint(1).BodyIndex[0], Get<Image>("BodyColorButtons/1").color);
        // Two Prevs from bike 1 wrap past bike 0 to bike 4.
        Do("click Prev", "click Prev");
        Assert.True(Shown("Bikes/Bike4"));
        Assert.Equal(("75000", "9"), (Text("DownPanel1/Coin/Text"), Text("DownPanel1/Image/Text")));
        Assert.Equal(Paint(4).WheelIndex[5], Get<Image>("WheelColorButtons/6").color);
        PlayerPrefs.SetInt("Bike2Unlock", 1);
        // Three Nexts from bike 4 go 0, 1, 2, stopping on the unlocked bike 2; the relaunch shows
        // that this choice was saved.
        Do("click Next", "click Next", "click Next");
        Launch();
        Assert.Equal(2, HomeCameraController.Instent.SelectedBike);
    }

    [Fact]
    public void Job03_BuyingABikeChargesUnlocksAndSelectsIt()
    {
        Launch();
        // 20000 − 15000 = 5000 after buying bike 1, and a SelectedLevel of 6 passes its level
        // gate.
        PlayerPrefs.SetInt("Coin", 20000);
        PlayerPrefs.SetInt("SelectedLevel", 6);
        Do("click Next", "click DownPanel1/Buy");
        Assert.Equal((5000, 1, 1), (Coins, PlayerPrefs.GetInt("Bike1Unlock"), PlayerPrefs.GetInt("SelectedBike")));
        Assert.Equal((false, true, true), (Shown("LockImage"), Shown("DownPanel0"), Shown("MessagePanel")));
        Assert.Contains("Congratulation, You have Purchase New Bike", Text(Message));
    }

    [Fact]
    public void Job04_RecolouringTintsTheBikeAndTexturesBike3()
    {
        Launch();
        // Button 3 maps to BodyIndex[2] and button 5 to WheelIndex[4], applied as tints on bike
        // 0's materials.
        Do("click BodyColorButtons/3", "click WheelColorButtons/5");
        Assert.Equal((Paint(0).BodyIndex[2], Paint(0).WheelIndex[4]), (Paint(0).BodyMaterial.color, Paint(0).WheelMaterial.color));
        Do("click Next", "click Next", "click Next", "click BodyColorButtons/2", "click WheelColorButtons/4");
        // Bike 3 is textured rather than tinted: the texture name joins the bike and button
        // numbers, and the body colour stays white.
        Assert.Equal(("Body3-2", "Wheel3-4"), (Paint(3).BodyMaterial.mainTexture.name, Paint(3).WheelMaterial.mainTexture.name));
        Assert.Equal(Color.white, Paint(3).BodyMaterial.color);
    }

    [Fact]
    public void Job05_UpgradesShowLevelBarPriceAndChargeIt()
    {
        Launch();
        // With 1500 coins, MaxSpeed costs 1000, leaving 500. It raises level 0 to 1, which fills
        // the bar 1/5 = 0.2, and the next price shows 2000.
        PlayerPrefs.SetInt("Coin", 1500);
        Do("click Upgrade");
        // The upgrade panel hides the showroom's Next button.
        Assert.Equal((true, false), (Shown("UpGardePanel"), Shown("Next")));
        Assert.Equal(new[] { "1000", "500", "800", "800" }, new[] { "MaxSpeed", "Acceleration", "Handling", "Brake" }.Select(s => Text(s + "/Coin/Text")));
        Do("click MaxSpeed");
        Assert.Equal((500, 1, "1", 0.2f, "2000"), (Coins, PlayerPrefs.GetInt("Bike0SpeedLevel"), Text("MaxSpeed/LevelNo/Text"), Get<Image>("MaxSpeed/Slider/Fill").fillAmount, Text("MaxSpeed/Coin/Text")));
        // Brake at 800 is more than the 500 left, so the level stays 0 and a message explains.
        Do("click Brake");
        Assert.Equal((500, 0, true), (Coins, PlayerPrefs.GetInt("Bike0BrakeLevel"), Shown("MessagePanel")));
        Assert.Contains("Don't have enough coin", Text(Message));
    }

    [Fact]
    public void Job06_MapsChooseAndBuyForest()
    {
        Launch();
        // Forest costs 5000, taking 6000 down to 1000.
        PlayerPrefs.SetInt("Coin", 6000);
        Do("click FreeRide");
        // FreeRide opens the map list with City selected and playable.
        Assert.Equal((true, false, true), (Shown("Road"), Shown("Firstpanel"), Shown("Road/CityPlay")));
        Do("click Road/Forest");
        // A locked map shows its lock and selected marker in place of a play button.
        Assert.Equal((false, true, true), (Shown("Road/CityPlay"), Shown("Road/ForestLock"), Shown("Road/ForestSelected")));
        Do("click Road/ForestLock");
        Assert.True(Shown("ForestPanel/Panel"));
        Do("click ForestPanel/Panel/Buy");
        Assert.Equal((1000, 1), (Coins, PlayerPrefs.GetInt("ForestUnlock")));
        Assert.Equal((true, true, true), (Shown("Road/ForestPlay"), Shown("ForestPanel/Unlocked"), Shown("MessagePanel")));
        // Selecting Snow hides Forest's play button, since only the selected map's state is shown.
        Do("click Road/Snow");
        Assert.Equal((false, true), (Shown("Road/ForestPlay"), Shown("Road/SnowLock")));
    }

    [Fact]
    public void Job07_LevelsOpenByStatusSelectAndPage()
    {
        // Setting 4LevelStatus to 1 before launch opens level 4, while level 5 stays closed.
        PlayerPrefs.SetInt("4LevelStatus", 1);
        Launch();
        Do("click Levels", "frames 1");
        // Open levels show the blue image and are interactable.
        Assert.All(new[] { "1", "3", "4" }, n => Assert.True(Shown("Content/" + n + "/BlueImage") && Get<Button>("Content/" + n).interactable));
        Assert.False(Shown("Content/5/BlueImage") || Get<Button>("Content/5").interactable);
        // Level 5 is clicked first to check that a closed level does not become SelectedLevel;
        // only level 2's click counts.
        Do("click Content/5", "click Content/2");
        Assert.Equal(2, PlayerPrefs.GetInt("SelectedLevel"));
        // Of the 14 level previews, only the selected one is shown.
        Assert.Equal(Enumerable.Range(1, 14).Select(n => n == 2), Enumerable.Range(1, 14).Select(n => Shown("level/" + n)));
        // NextPage moves the list one page, to −850.
        Do("click NextPage");
        Assert.Equal(-850, ContentX);
        // The first Back only resets the page to 0 and stays on the level panel; the second leaves
        // the panel.
        Do("click Levels/Back");
        Assert.Equal((0f, true), (ContentX, Shown("LevelPanel")));
        Do("click Levels/Back");
        Assert.Equal((false, true), (Shown("LevelPanel"), Shown("Firstpanel")));
    }

    [Fact]
    public void Job08_RewardVideoOpensGetCoinWhichAdds700()
    {
        Launch();
        // After the extra frame the GetCoin panel is up and the loader hidden; Collect adds 700 to
        // the first-launch 2000.
        Do("click FreeCoins", "frames 1");
        Assert.Equal((true, false), (Shown("GetCoin"), Shown("LoaderPanel")));
        Do("click GetCoin/Collect");
        Assert.Equal((2700, false), (Coins, Shown("GetCoin")));
    }

    [Fact]
    public void Job09_CoinPacksGoToTheStoreWhichAnswersUnpaid()
    {
        Launch();
        // The store reports each failed pack on the console with its product id, which Log
        // captures.
        string log = Log(() => Do("click BuyCoin1", "click BuyCoin2", "click BuyCoin3", "click BuyCoin4"));
        Assert.All(new[] { 1, 2, 3, 4 }, n => Assert.Contains("OnPurchaseFailed: FAIL. Product: 'com.coins." + n + "'", log));
        // A failed store answer credits nothing, so the first-launch 2000 stays.
        Assert.Equal(2000, Coins);
    }

    [Fact]
    public void Job10_GoogleAdsAtStartBannerAndInterstitial()
    {
        // Home is opened without Launch so that the first frame's log can be captured.
        Host.Open("Home");
        Assert.Contains("Interstitial shown", Log(() => Do("frames 1")));
        // Leaving the first panel closes the interstitial and shows the banner; "Bottom" in this
        // casing tells it apart from the "BOTTOM" of AdType1GoesThroughAudienceNetwork.
        string log = Log(() => Do("click FreeRide"));
        Assert.Contains("Interstitial closed", log);
        Assert.Contains("Banner shown at Bottom", log);
        // Going back from the map list destroys the banner view.
        Assert.Contains("AdViewTest was destroyed!", Log(() => Do("click Road/Back")));
        Assert.Contains("Interstitial shown", Log(() => Do("click Levels")));
    }

    [Fact]
    public void Job11_GameServiceStoresSettingsAndListsMoreGames()
    {
        // Six frames give the game service's replies time to arrive before anything is read.
        Launch(6);
        Assert.Equal(2, MoreGames.Length);
        // These prefs hold the served settings, with version read back as a float.
        Assert.Equal((1f, 0, 1, 0, "True", 1), (PlayerPrefs.GetFloat("version"), PlayerPrefs.GetInt("ad_type"), PlayerPrefs.GetInt("is_home_ad"), PlayerPrefs.GetInt("force_update"), PlayerPrefs.GetString("status"), PlayerPrefs.GetInt("FistTime")));
        Assert.False(Shown("NoInterNetConnectionPanel"));
        // A round trip to City and back must not add entries: the list still holds exactly these
        // two games.
        Do("open City", "frames 5", "open Home", "frames 2", "click MoreGames");
        Assert.Equal(new[] { "Example Puzzle", "Example Racer" }, MoreGames.Select(g => g.transform.Find("Name").GetComponent<Text>().text).OrderBy(n => n));
        Assert.All(MoreGames, g => Assert.NotNull(g.transform.Find("Icon").GetComponent<Image>().sprite));
        Assert.False(Shown("MoreGameParent/Empty"));
        Button get = MoreGame("Example Puzzle").transform.Find("Button").GetComponent<Button>();
        Assert.Equal("Get", get.GetComponentInChildren<Text>().text);
        // Clicking Get logs an OpenURL to the store page for that game's package.
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.example.puzzle", Log(() => Host.Click(get.gameObject)));
    }

    [Fact]
    public void Job12_CountriesFileIsReadAtStart()
    {
        Launch();
        // jsonstring is private, so it is read by reflection from the jsonData object.
        object json = typeof(jsonData).GetField("jsonstring", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Get<jsonData>("jsonData"));
        Assert.Contains("Afghanistan", (string)json);
    }

    [Fact]
    public void BikeGatesChargeNothingWithoutCoinsOrLevel()
    {
        Launch();
        // Bike 2 needs SelectedLevel 8. With 2000 coins and level 7 both checks fail, and the coin
        // message is the one shown.
        PlayerPrefs.SetInt("SelectedLevel", 7);
        Do("click Next", "click Next", "click DownPanel1/Buy");
        Assert.Equal((2000, 0, true), (Coins, PlayerPrefs.GetInt("Bike2Unlock"), Shown("MessagePanel")));
        Assert.Contains("Don't have enough coin", Text(Message));
        // With enough coins, level 7 is still refused and nothing is charged.
        PlayerPrefs.SetInt("Coin", 30000);
        Do("click DownPanel1/Buy");
        Assert.Equal((30000, 0, true), (Coins, PlayerPrefs.GetInt("Bike2Unlock"), Shown("LockImage")));
        Assert.Contains("Please, level unlock first", Text(Message));
        // At level 8 the purchase goes through: 30000 − 25000 = 5000.
        PlayerPrefs.SetInt("SelectedLevel", 8);
        Do("click DownPanel1/Buy");
        Assert.Equal((5000, 1), (Coins, PlayerPrefs.GetInt("Bike2Unlock")));
    }

    [Fact]
    public void UpgradeStopsAtLevel5()
    {
        // Starting at level 4, one Acceleration upgrade costs 2500 (9000 → 6500) and reaches level
        // 5, a full bar. The button then turns off and its price hides.
        PlayerPrefs.SetInt("Bike0AccelerationLevel", 4);
        Launch();
        PlayerPrefs.SetInt("Coin", 9000);
        Do("click Upgrade", "click Acceleration");
        Assert.Equal((6500, 5, "5", 1f), (Coins, PlayerPrefs.GetInt("Bike0AccelerationLevel"), Text("Acceleration/LevelNo/Text"), Get<Image>("Acceleration/Slider/Fill").fillAmount));
        Assert.Equal((false, false), (Get<Button>("Acceleration").interactable, Shown("Acceleration/Coin")));
        // A further click changes nothing and opens no message.
        Do("click Acceleration");
        Assert.Equal((6500, 5, false), (Coins, PlayerPrefs.GetInt("Bike0AccelerationLevel"), Shown("MessagePanel")));
    }

    [Fact]
    public void SnowChargesItsOwnPrice()
    {
        Launch();
        PlayerPrefs.SetInt("Coin", 6000);
        // 6000 is short of Snow's price. Buying with 9000 leaves 1000, so Snow costs 8000, apart
        // from Forest's 5000.
        Do("click FreeRide", "click Road/Snow", "click Road/SnowLock", "click SnowPanel/Panel/Buy");
        Assert.Equal((6000, 0, false), (Coins, PlayerPrefs.GetInt("SnowUnlock"), Shown("Road/SnowPlay")));
        Assert.Contains("Don't have enough coin", Text(Message));
        PlayerPrefs.SetInt("Coin", 9000);
        Do("click SnowPanel/Panel/Buy");
        Assert.Equal((1000, 1, true, true), (Coins, PlayerPrefs.GetInt("SnowUnlock"), Shown("Road/SnowPlay"), Shown("SnowPanel/Unlocked")));
    }

    [Fact]
    public void Bike0IsTheStarterAndLockedBikesAreNotSelected()
    {
        Launch();
        // Browsing to a locked bike leaves the saved selection on bike 0.
        Do("click Next");
        Assert.Equal(0, PlayerPrefs.GetInt("SelectedBike"));
        Do("click Prev");
        Assert.Equal((true, false, true, false, 0), (Shown("Bikes/Bike0"), Shown("LockImage"), Shown("DownPanel0"), Shown("DownPanel1"), PlayerPrefs.GetInt("SelectedBike")));
    }

    [Fact]
    public void SelectorsWriteTheSceneToLoad()
    {
        Launch();
        Do("click FreeRide");
        // FreeRide writes City as the scene to load.
        Assert.Equal("City", PlayerPrefs.GetString("SceneName"));
        // Select is lazy, so each click happens as Assert.Equal reads the sequence, right before
        // that element's SceneName is read.
        Assert.Equal(new[] { "Forest", "Snow", "City" }, new[] { "Forest", "Snow", "City" }.Select(s => { Do("click Road/" + s); return PlayerPrefs.GetString("SceneName"); }));
        Do("click Road/Back", "click Levels");
        // Opening the level list writes "level" as the scene to load.
        Assert.Equal("level", PlayerPrefs.GetString("SceneName"));
    }

    [Fact]
    public void HandlingUpgradeSetsTheShownBikesTurningSpeed()
    {
        // With bike 2 unlocked, showing it makes its Handling[0] the TurningSpeed pref.
        PlayerPrefs.SetInt("Bike2Unlock", 1);
        Launch();
        Do("click Next", "click Next", "frames 1");
        BikeUpgrade bike = Get<BikeUpgrade>("Bikes/Bike2");
        Assert.Equal(bike.Handling[0], PlayerPrefs.GetFloat("TurningSpeed"));
        Do("click Upgrade", "click Handling");
        // The first Handling upgrade costs 800 (2000 → 1200) and sets TurningSpeed to Handling[1].
        Assert.Equal((1200, 1, bike.Handling[1]), (Coins, PlayerPrefs.GetInt("Bike2HandlingLevel"), PlayerPrefs.GetFloat("TurningSpeed")));
    }

    [Fact]
    public void GameServiceUnreachableStoresAndListsNothing()
    {
        // Going offline before launch makes every service call fail from the first frame.
        Online(false);
        Launch(3);
        // No served setting is stored, no panel opens, and the More Games list shows its empty
        // placeholder.
        Assert.False(new[] { "version", "ad_type", "status", "FistTime" }.Any(PlayerPrefs.HasKey));
        Assert.False(Shown("NoInterNetConnectionPanel"));
        Do("click MoreGames");
        Assert.Equal((0, true), (MoreGames.Length, Shown("MoreGameParent/Empty")));
    }

    [Fact]
    public void NewerServedVersionShowsTheUpdatePanel()
    {
        // An app version below the served one makes the launch open the update panel with only its
        // second button.
        Application.version = "0.9";
        Launch(3);
        Assert.Equal((true, false, true), (Shown("NoInterNetConnectionPanel"), Shown("NoInterNetConnectionPanel/Box/Button1"), Shown("NoInterNetConnectionPanel/Box/Button2")));
        Assert.Equal("\"Update available\nDownload Now\"", Text("NoInterNetConnectionPanel/Box/Message"));
    }

    [Fact]
    public void InstalledGameIsMarkedAndRewarded()
    {
        // The device stub reports this package as installed before Home builds the list.
        AndroidJavaObject.InstalledPackages.Add("com.example.racer");
        Launch(6);
        Button racer = MoreGame("Example Racer").transform.Find("Button").GetComponent<Button>();
        Assert.Equal(("Installed", false), (racer.GetComponentInChildren<Text>().text, racer.interactable));
        Assert.True(MoreGame("Example Puzzle").transform.Find("Button").GetComponent<Button>().interactable);
        // Reward sets the App-plus-package flag to 1 for the installed game and leaves the other
        // at 0.
        Do("click Reward");
        Assert.Equal((1, 0), (PlayerPrefs.GetInt("Appcom.example.racer"), PlayerPrefs.GetInt("Appcom.example.puzzle")));
    }

    [Fact]
    public void StoredGamesAreReadAsIdNameAndPackage_AndOtherFilesSkipped()
    {
        // The stored file's name holds id, name and package separated by dashes; offline, the game
        // is still listed by the name Moto-X.
        File.Copy(Path.Combine(AppContext.BaseDirectory, "www/games-service.example/icons/1.png"), Path.Combine(Application.persistentDataPath, "7-Moto-X-com.example.motox"));
        File.WriteAllText(Path.Combine(Application.persistentDataPath, "notes.txt"), "");
        AndroidJavaObject.InstalledPackages.Add("com.example.motox");
        Online(false);
        Launch(3);
        Do("click Reward");
        Assert.Equal("Installed", Assert.Single(MoreGames, g => g.transform.Find("Name").GetComponent<Text>().text == "Moto-X").transform.Find("Button").GetComponentInChildren<Text>().text);
        Assert.Equal(1, PlayerPrefs.GetInt("Appcom.example.motox"));
    }

    [Fact]
    public void FreeCoinsWithoutConnectionSaysSo()
    {
        Launch();
        // Going offline only after launch makes the free-coins request fail: the no-connection
        // panel opens, GetCoin stays hidden and coins stay at 2000.
        Online(false);
        Do("click FreeCoins", "frames 1");
        Assert.Equal((true, false, false), (Shown("NoInterNetConnectionPanel"), Shown("LoaderPanel"), Shown("GetCoin")));
        Assert.Equal("No InterNet Connection please try again", Text("NoInterNetConnectionPanel/Box/Message"));
        Assert.Equal(2000, Coins);
    }

    [Fact]
    public void AdType1GoesThroughAudienceNetwork()
    {
        // ad_type is set to 1 before Home opens, so the first frame already goes through Audience
        // Network, whose banner logs "BOTTOM" in capitals.
        PlayerPrefs.SetInt("ad_type", 1);
        string log = Log(() => { Host.Open("Home"); Do("frames 1", "click FreeRide"); });
        Assert.All(new[] { "Interstitial ad loaded.", "Banner loaded.", "Interstitial shown", "Interstitial ad logged impression.", "Banner shown at BOTTOM", "Banner logged impression." }, m => Assert.Contains(m, log));
        Assert.DoesNotContain("Banner shown at Bottom", log);
        Assert.Contains("Banner shown at BOTTOM", Log(() => Do("click Road/Back", "click FreeRide")));
        // One more frame lets the service reply overwrite the pref with its served ad_type 0.
        Do("frames 1");
        Assert.Equal(0, PlayerPrefs.GetInt("ad_type"));
        // Under the new type the interstitial was never loaded, so the call logs that it is not
        // ready and no exception appears in the log.
        log = Log(() => Do("click Road/Back", "click Levels"));
        Assert.Contains("Interstitial is not ready yet", log);
        Assert.DoesNotContain("Exception", log);
    }

    [Fact]
    public void AudienceNetworksLayoutBridgeIsAndroidsOnlyOnAndroid()
    {
        // The bridge type is looked up by name and createInstance is called by reflection because
        // neither is public.
        Type bridge = typeof(AdsManager).Assembly.GetType("AudienceNetwork.Utility.AdUtilityBridge");
        // Setting the platform inside the lambda works because Select runs it as Assert.Equal
        // reads each element.
        Func<RuntimePlatform, Type> pick = platform =>
        {
            Application.platform = platform;
            return bridge.GetMethod("createInstance", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null).GetType();
        };
        // Android gets the Android subclass; iPhone gets the base bridge itself.
        Assert.Equal(new[] { typeof(AudienceNetwork.Utility.AdUtilityBridgeAndroid), bridge }, new[] { RuntimePlatform.Android, RuntimePlatform.IPhonePlayer }.Select(pick));
    }

    [Fact]
    public void ProcessedPurchasesCreditEachPack()
    {
        Launch();
        var shop = UnityEngine.Object.FindObjectOfType<Purchaser>();
        Func<string, int> credit = id =>
        {
            int before = Coins;
            // Calls ProcessPurchase directly with a stub product, so the store is bypassed and
            // only the crediting is measured.
            shop.ProcessPurchase(new PurchaseEventArgs(new Product(new ProductDefinition(id, ProductType.Consumable))));
            return Coins - before;
        };
        // Packs 1 to 4 credit 1000, 2200, 3500 and 5000; an unknown id credits nothing.
        Assert.Equal(new[] { 1000, 2200, 3500, 5000, 0 }, new[] { "com.coins.1", "com.coins.2", "com.coins.3", "com.coins.4", "com.coins.9" }.Select(credit));
    }

    [Fact]
    public void RestorePurchasesOnlyOnApple()
    {
        Launch();
        // On Android the restore is refused with the current platform in the message; switching to
        // iPhone lets it start.
        Assert.Contains("RestorePurchases FAIL. Not supported on this platform. Current = Android", Log(() => Do("click RestorePurchases")));
        Application.platform = RuntimePlatform.IPhonePlayer;
        string log = Log(() => Do("click RestorePurchases"));
        Assert.Contains("RestorePurchases started", log);
        Assert.Contains("RestorePurchases continuing: True", log);
    }
}
