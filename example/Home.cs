/*
 * Builds the Home scene object by object and wires each button to the controller, shop, ads or
 * game-service method it triggers. The five showroom bikes are made first, because the colour
 * swatches read bike 0's palettes. Panels are mostly created hidden and switched by
 * SetTrue/SetFalse pairs inside the button lambdas. AdsManager and GameAPI calls go through their
 * static Instent at click time. Shop buttons are bound to the Purchaser made here.
 */
using UnityEngine;
using UnityEngine.UI;

// The Home scene: menu, bike showroom, upgrades, maps, levels, coins, ads and the game service.
public static class Home
{
    public static void Scene()
    {
        Build.Node("Main Camera").AddComponent<HomeCameraController>();
        Build.Node("jsonData").AddComponent<jsonData>();
        AdsManager ads = Build.Node("AdsManager").AddComponent<AdsManager>();
        ads.FBBannerAdsID = "fb-banner";
        ads.FBInterstitialAdsID = "fb-interstitial";
        ads.GoogleInterstitialID = "google-interstitial";
        ads.GoogleRewardBasedVideoID = "google-video";
        Purchaser shop = Build.Node("Purchaser").AddComponent<Purchaser>();

        GameObject canvas = Build.Node("PlayModeCanvas");
        Transform ui = canvas.transform;
        HomeSceneController home = canvas.AddComponent<HomeSceneController>();

        // Only Bike0 starts active; each bike's stats come from Build.Upgrades with its index, and
        // home.Bike keeps them in index order.
        Transform bikes = Build.Node("Bikes").transform;
        for (int i = 0; i < 5; i++)
        {
            GameObject bike = Build.Node("Bike" + i, bikes, i == 0);
            Build.Upgrades(bike, i);
            ColorChange paint = bike.AddComponent<ColorChange>();
            paint.BodyIndex = new Color[6];
            paint.WheelIndex = new Color[6];
            paint.BodyTextures = new Texture[6];
            paint.WheelTextures = new Texture[6];
            for (int k = 0; k < 6; k++)
            {
                // Body swatch k of bike i is (k/5, i/4, 1 − k/5): bike 2, swatch 3 gives (0.6,
                // 0.5, 0.4).
                paint.BodyIndex[k] = new Color(k / 5f, i / 4f, 1 - k / 5f);
                // Wheel swatch of bike 2, swatch 3 gives (0.5, 0.6, 0.3).
                paint.WheelIndex[k] = new Color(i / 4f, k / 5f, k / 10f);
                // Texture names count from 1, so k = 3 of bike 2 is "Body2-4".
                paint.BodyTextures[k] = new Texture2D(4, 4) { name = "Body" + i + "-" + (k + 1) };
                paint.WheelTextures[k] = new Texture2D(4, 4) { name = "Wheel" + i + "-" + (k + 1) };
            }
            paint.BodyMaterial = new Material { name = "Body" + i };
            paint.WheelMaterial = new Material { name = "Wheel" + i };
            home.Bike.Add(bike);
        }

        GameObject names = Build.Node("PlayerPanel", ui);
        home.PName = Build.Add<InputField>("PName", names.transform);
        home.inputfiedtext = Build.Label("Text", home.PName.transform);
        // Saves the typed name through playername before the panel is hidden.
        Build.Tap("OK", names.transform, () => { home.playername(); home.SetFalse(names); });

        home.Firstpanel = Build.Node("Firstpanel", ui);
        Transform menu = home.Firstpanel.transform;
        home.PlayerName = Build.Label("PlayerName", menu);
        Build.Tap("Next", menu, home.Next);
        Build.Tap("Prev", menu, home.Prev);
        home.LockImage = Build.Node("LockImage", menu, false);
        // DownPanel0 holds Upgrade and Play, and DownPanel1, hidden, holds the price labels and
        // Buy; the array order is what the controller indexes.
        home.DownPanel = new[] { Build.Node("DownPanel0", menu), Build.Node("DownPanel1", menu, false) };
        GameObject upgrades = Build.Node("UpGardePanel", ui, false);
        // The upgrades panel is made before this lambda, which captures it, and stays hidden until
        // Upgrade is pressed.
        Build.Tap("Upgrade", home.DownPanel[0].transform, () => { home.SetTrue(upgrades); home.SetFalse(home.Firstpanel); home.upgrade(); });
        Build.Tap("Play", home.DownPanel[0].transform, home.Play);
        // Both labels are named "Text", so a lookup needs "Coin/Text" or "Image/Text".
        foreach (string part in new[] { "Coin", "Image" }) Build.Label("Text", Build.Node(part, home.DownPanel[1].transform).transform, "0");
        Build.Tap("Buy", home.DownPanel[1].transform, home.BikeUnlock);
        // The swatch colours come from bike 0 only and all six buttons call the same method
        // without an argument. This needs the bike loop above to have run.
        home.BodyColorButtons = Swatches("BodyColorButtons", menu, home.BodyColorchange, home.Bike[0].GetComponent<ColorChange>().BodyIndex);
        home.WheelColorButtons = Swatches("WheelColorButtons", menu, home.WheelColorChange, home.Bike[0].GetComponent<ColorChange>().WheelIndex);
        home.MaxSpeedObj = Stat("MaxSpeed", upgrades.transform, home.SpeedUpgarde);
        home.AccelerationObj = Stat("Acceleration", upgrades.transform, home.AccelerationUpgarde);
        home.HandlingObj = Stat("Handling", upgrades.transform, home.HandlingUpgarde);
        home.BrakeObj = Stat("Brake", upgrades.transform, home.BrekeUpgarde);
        Build.Tap("Close", upgrades.transform, () => { home.SetFalse(upgrades); home.SetTrue(home.Firstpanel); });

        home.Road = Build.Node("Road", ui, false);
        Transform maps = home.Road.transform;
        // Entering the map list also selects City and shows the banner; Back reverses the panels
        // and destroys the banner.
        Build.Tap("FreeRide", menu, () => { home.SetFalse(home.Firstpanel); home.SetTrue(home.Road); home.CitySceneUnlock(); AdsManager.Instent.ShowBanner(); });
        Build.Tap("Back", maps, () => { home.SetFalse(home.Road); home.SetTrue(home.Firstpanel); AdsManager.Instent.DestroyBanner(); });
        Build.Tap("City", maps, home.CitySceneUnlock);
        Build.Tap("Forest", maps, home.ForestSceneUnlock);
        Build.Tap("Snow", maps, home.SnowSceneUnlock);
        // The price is only label text; the buy method is bound separately.
        home.ForestPanel = MapPanel("ForestPanel", ui, "5000", home.ForestUnLock);
        home.SnowPanel = MapPanel("SnowPanel", ui, "8000", home.SnowUnLock);
        // Indices 0 to 2 are the City, Forest and Snow play buttons, 3 and 4 the Forest and Snow
        // lock buttons, and 5 to 7 the selection markers. Only City's play button and marker start
        // shown.
        home.Button = new[]
        {
            Build.Tap("CityPlay", maps, home.Play).gameObject,
            Build.Tap("ForestPlay", maps, home.Play, false).gameObject,
            Build.Tap("SnowPlay", maps, home.Play, false).gameObject,
            Build.Tap("ForestLock", maps, () => { home.SetTrue(home.ForestPanel); home.ForestLock(); }, false).gameObject,
            Build.Tap("SnowLock", maps, () => { home.SetTrue(home.SnowPanel); home.SnowLock(); }, false).gameObject,
            Build.Node("CitySelected", maps),
            Build.Node("ForestSelected", maps, false),
            Build.Node("SnowSelected", maps, false),
        };

        home.LevelPanel = Build.Node("LevelPanel", ui, false);
        Transform levels = Build.Node("Levels", home.LevelPanel.transform).transform;
        // Resets the level list to the top, swaps the menu for the level panel and asks for an
        // interstitial.
        Build.Tap("Levels", menu, () => { home.ScrollContentLevel(0); home.SetTrue(home.LevelPanel); home.SetFalse(home.Firstpanel); AdsManager.Instent.ShowInterstitial(); });
        Build.Tap("Back", levels, () => { home.ScrollContentLevel(0); home.LevelBackButton(); });
        GameObject scroll = Build.Node("Scroll", levels);
        scroll.AddComponent<ScrollRect>();
        home.ScrollContent = Build.Node("Content", scroll.transform, true, null, typeof(RectTransform));
        Transform cards = Build.Node("level", levels).transform;
        // Buttons "1" to "14" appear both under Content and under "level", so a path such as
        // "Content/5" or "level/5" picks between them; only card 1 starts shown.
        for (int n = 1; n <= 14; n++)
        {
            GameObject level = Build.Tap(n.ToString(), home.ScrollContent.transform).gameObject;
            level.AddComponent<LevelUnlock>();
            Build.Node("BlueImage", level.transform);
            Build.Tap("Play", Build.Node(n.ToString(), cards, n == 1).transform, home.Play);
        }
        // Scrolls the content to −850.
        Build.Tap("NextPage", levels, () => home.ScrollContentLevel(-850));

        home.MessagePanel = Build.Dialog("MessagePanel", ui);
        GameObject offline = Build.Dialog("NoInterNetConnectionPanel", ui);
        // In a dialog, Box's child 2 is Button2 (after Message and Button1); here it opens a fixed
        // URL with Application.OpenURL.
        offline.transform.GetChild(0).GetChild(2).GetComponent<Button>().onClick.AddListener(() => Application.OpenURL("market://details?id=com.example.bikerace"));
        GameObject loader = Build.Node("LoaderPanel", ui, false);
        GameObject coins = Build.Node("GetCoin", ui, false);
        Build.Tap("Collect", coins.transform, () => { home.GetCoin(); home.SetFalse(coins); });
        // Shows the loader, then requests a rewarded video with the value 700.
        Build.Tap("FreeCoins", menu, () => { home.SetTrue(loader); AdsManager.Instent.GooglShowRewardBasedVideo(700); });
        home.LoadingScreen = Build.Node("LoadingScreen", ui, false);

        // These listeners are bound to the Purchaser instance made above, not looked up at click
        // time.
        Transform store = Build.Node("Shop", menu).transform;
        Build.Tap("BuyCoin1", store, shop.BuyCoin1);
        Build.Tap("BuyCoin2", store, shop.BuyCoin2);
        Build.Tap("BuyCoin3", store, shop.BuyCoin3);
        Build.Tap("BuyCoin4", store, shop.BuyCoin4);
        Build.Tap("RestorePurchases", store, shop.RestorePurchases);

        GameAPI games = Build.Node("GameAPI").AddComponent<GameAPI>();
        // The list and its prefab live under GameAPI, which is kept across scenes.
        games.MoreGameParent = Build.Node("MoreGameParent", games.transform);
        Build.Label("Empty", games.MoreGameParent.transform, "No games yet");
        Build.Tap("MoreGames", menu, () => GameAPI.Instent.MoreGameShow());
        Build.Tap("Reward", menu, () => GameAPI.Instent.ApplicationReword());
        // The template sits under an inactive "Prefabs" node, so it stays hidden although it is
        // active itself.
        games.MoreGamePrefabe = Build.Node("MoreGame", Build.Node("Prefabs", games.transform, false).transform);
        Build.Label("Name", games.MoreGamePrefabe.transform);
        Build.Add<Image>("Icon", games.MoreGamePrefabe.transform);
        Build.Label("Text", Build.Tap("Button", games.MoreGamePrefabe.transform).transform, "Get");
    }

    static GameObject Swatches(string name, Transform parent, UnityEngine.Events.UnityAction paint, Color[] palette)
    {
        GameObject row = Build.Node(name, parent);
        // Buttons are named "1" to "6" and take palette[k], so the palette needs at least six
        // colours.
        for (int k = 0; k < 6; k++) Build.Tap((k + 1).ToString(), row.transform, paint).GetComponent<Image>().color = palette[k];
        return row;
    }

    static GameObject Stat(string name, Transform panel, UnityEngine.Events.UnityAction buy)
    {
        GameObject stat = Build.Tap(name, panel, buy).gameObject;
        // Each stat row holds LevelNo/Text, a Slider/Fill image starting empty, and Coin/Text, all
        // starting at zero.
        Build.Label("Text", Build.Node("LevelNo", stat.transform).transform, "0");
        Build.Add<Image>("Fill", Build.Node("Slider", stat.transform).transform).fillAmount = 0;
        Build.Label("Text", Build.Node("Coin", stat.transform).transform, "0");
        return stat;
    }

    // Child 0 "Panel" is the locked view with the price at its child 2; child 1 the unlocked view.
    static GameObject MapPanel(string name, Transform parent, string price, UnityEngine.Events.UnityAction buy)
    {
        GameObject panel = Build.Node(name, parent, false);
        GameObject locked = Build.Node("Panel", panel.transform);
        Build.Label("Title", locked.transform, "Locked");
        // Title, Buy, then Price: this creation order is what puts the price at child 2.
        Build.Tap("Buy", locked.transform, buy);
        Build.Label("Price", locked.transform, price);
        // The unlocked view starts hidden; its Close hides the whole panel.
        Build.Tap("Close", Build.Node("Unlocked", panel.transform, false).transform, () => panel.SetActive(false));
        return panel;
    }
}
