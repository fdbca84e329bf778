/*
 * Runs the home-menu UI: a five-bike carousel, coin purchases of bikes and the Forest and Snow
 * scenes, stat upgrades, the level scroller and the player name. The coin balance, unlock flags
 * and selections are kept in PlayerPrefs, so they persist between sessions. The field i is the
 * current bike index and is shared by the carousel, lock, colour and upgrade methods. Prices are
 * handed between methods through UI Text: BikeLock and upgrade write them, and the purchase
 * methods parse them back. Button handlers find the clicked control through
 * EventSystem.current.currentSelectedGameObject.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class HomeSceneController : MonoBehaviour {

    /// <summary>
    /// Index 0 is shown for an owned bike and index 1 for a locked one. Index 1 must have children
    /// "Coin" and "Image", whose first child's Text holds the price and the required level.
    /// </summary>
    public GameObject[] DownPanel;
    /// <summary>
    /// Needs at least eight entries. Indices 0, 1 and 2 are shown when City, Forest or Snow is
    /// playable, 3 and 4 when Forest or Snow is locked, and 5 to 7 mark which of City, Forest or
    /// Snow is selected.
    /// </summary>
    public GameObject[] Button;
    /// <summary>
    /// GenerateBike indexes entries 0 to 4, so at least five are needed. Position N pairs with the
    /// PlayerPrefs key "BikeNUnlock".
    /// </summary>
    public List<GameObject> Bike = new List<GameObject>();
    /// <summary>
    /// The first six children are tinted from the current bike's ColorChange.BodyIndex.
    /// WheelColorButtons works the same way with WheelIndex.
    /// </summary>
    public GameObject BodyColorButtons;
    public GameObject WheelColorButtons;
    /// <summary>
    /// Each upgrade row, like the three that follow, needs children "LevelNo", "Slider" and "Coin"
    /// and a Button component, which upgrade() reads and sets.
    /// </summary>
    public GameObject MaxSpeedObj;
    public GameObject AccelerationObj;
    public GameObject HandlingObj;
    public GameObject BrakeObj;
    public GameObject LockImage;
    /// <summary>
    /// Child 0 is the locked view and child 1 the unlocked view. The Text on child 2 of "Panel"
    /// holds the unlock price, and SnowPanel has the same layout.
    /// </summary>
    public GameObject ForestPanel;
    public GameObject SnowPanel;
    /// <summary>
    /// GetChild(0).GetChild(0) holds the message Text. Its child 0 is shown on a coin shortfall and
    /// child 1 on a successful purchase.
    /// </summary>
    public GameObject MessagePanel;
    public GameObject Firstpanel;
    public GameObject LevelPanel;
    public GameObject Road;
    /// <summary>
    /// Its anchoredPosition.x is the current page offset of the level list.
    /// </summary>
    public GameObject ScrollContent;
    public GameObject LoadingScreen;

    public InputField PName;
    public Text PlayerName;
    public Text inputfiedtext;
    /// <summary>
    /// The current bike index, 0 to 4. It starts from the serialized value and is not read back
    /// from "SelectedBike" here.
    /// </summary>
    public int i;


    // Use this for initialization
    void Start () {
        // The stored name already carries the "Hi," prefix that playername adds, and both the
        // label and the input field show it.
        PlayerName.text = PlayerPrefs.GetString("PlayerName");
        PName.text = PlayerPrefs.GetString("PlayerName");
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        // "PlayerNameee" is set to 1 by playername. Until then the name-entry panel is shown on
        // every launch.
        if (PlayerPrefs.GetInt("PlayerNameee") == 1)
        {
            GameObject.Find("PlayModeCanvas").transform.Find("PlayerPanel").gameObject.SetActive(false);

        }
        else
        {
            GameObject.Find("PlayModeCanvas").transform.Find("PlayerPanel").gameObject.SetActive(true);

        }
        // "CoinGet" is a first-run flag. When it is missing, the player gets 2000 coins and bike 0
        // is unlocked, and the flag is then set so the grant happens only once.
        if (PlayerPrefs.GetInt("CoinGet") == 1)
        {
        }
        else
        {
            PlayerPrefs.SetInt("Coin", 2000);
            PlayerPrefs.SetInt("Bike0Unlock", 1);
            PlayerPrefs.SetInt("CoinGet", 1);
        }
        // When this static flag is set, the level panel reopens on load. It is cleared afterwards
        // so the next load shows the normal menu.
        if (AdsManager.Completelevel)
        {
            GameObject.Find("PlayModeCanvas").transform.Find("LevelPanel").gameObject.SetActive(true);
            ScrollContent.GetComponent<RectTransform>().anchoredPosition = new Vector2(-850, 0);
            GameObject.Find("PlayModeCanvas").transform.Find("LevelPanel").GetComponentInChildren<ScrollRect>().enabled = true;
            // Child 0 is hidden before the chosen level's child is shown, so level 1 keeps its own.
            GameObject.Find("PlayModeCanvas").transform.Find("LevelPanel").GetChild(0).GetChild(2).GetChild(0).gameObject.SetActive(false);
            // Child index is SelectedLevel - 1, so level 3 shows child 2. "SelectedLevel" must be
            // at least 1 here.
            GameObject.Find("PlayModeCanvas").transform.Find("LevelPanel").GetChild(0).GetChild(2).GetChild(PlayerPrefs.GetInt("SelectedLevel") - 1).gameObject.SetActive(true);
            AdsManager.Completelevel = false;
        }
        StopAllCoroutines();
    }
    /// <summary>
    /// Here the parameter i is an x offset, not the bike index, and it hides the field. Both scene
    /// and way keys are set to "level".
    /// </summary>
    public void ScrollContentLevel(int i)
    {
        PlayerPrefs.SetString("SceneName", "level");
        PlayerPrefs.SetString("WayPanel", "level");
        // Only when the list is already at offset 0 and 0 is requested again does the view go back
        // to the first panel. Any other call just scrolls, so -850 moves the content to x = -850.
        if (ScrollContent.GetComponent<RectTransform>().anchoredPosition.x == 0 && i == 0)
        {
            Firstpanel.SetActive(true);
            LevelPanel.SetActive(false);
        
        }
        ScrollContent.GetComponent<RectTransform>().anchoredPosition = new Vector2(i, 0);
    }
    public void playername()
    {
        // The "Hi," prefix is saved as part of the name, and the flag stops the name panel from
        // showing on later launches.
        PlayerName.text = "Hi," +PName.text;
        PlayerPrefs.SetString("PlayerName", PlayerName.text);
        PlayerPrefs.SetInt("PlayerNameee", 1);
    }

    public void SetPlayerName()
    {
    }
    /// <summary>
    /// Steps forward through the five bikes and wraps 4 back to 0.
    /// </summary>
    public void Next()
    {
        i++;
        if (i >= 5)
        {
            i = 0;
        }
        GenerateBike();
    }
    /// <summary>
    /// Steps backward and wraps 0 round to 4.
    /// </summary>
    public void Prev()
    {
        i--;
        if (i < 0)
        {
            i = 4;
        }
        GenerateBike();
    }
    /// <summary>
    /// Shows only Bike[i], then refreshes the lock panel and the colour swatches. BikeLock must run
    /// before BikeUnlock because it writes the price texts that BikeUnlock parses.
    /// </summary>
    public void GenerateBike()
    {
        for (int I = 0; I < 5; I++)
        {
            Bike[I].SetActive(false);
        }
        Bike[i].SetActive(true);
        BikeLock();
        BodyColorButton();
        WheelColorButton();
    }
    public void BikeLock()
    {
        // The key is built from the index, so bike 2 checks "Bike2Unlock". An owned bike also
        // becomes "SelectedBike" just by being browsed to.
        if (PlayerPrefs.GetInt("Bike" + i.ToString() + "Unlock") == 1)
        {
            LockImage.SetActive(false);
            DownPanel[0].SetActive(true);
            DownPanel[1].SetActive(false);
            PlayerPrefs.SetInt("SelectedBike", i);
        }
        else
        {
            LockImage.SetActive(true);
            DownPanel[1].SetActive(true);
            DownPanel[0].SetActive(false);
            // Fills the locked panel's coin price and required-level texts. No case exists for 0,
            // since bike 0 is unlocked on first run, so a locked bike 0 would keep the previous
            // texts.
            switch (i)
            {
                case 1:
                    DownPanel[1].transform.Find("Coin").transform.GetChild(0).GetComponent<Text>().text = "15000";
                    DownPanel[1].transform.Find("Image").transform.GetChild(0).GetComponent<Text>().text = "3";
                    break;
                case 2:
                    DownPanel[1].transform.Find("Coin").transform.GetChild(0).GetComponent<Text>().text = "25000";
                    DownPanel[1].transform.Find("Image").transform.GetChild(0).GetComponent<Text>().text = "5";
                    break;
                case 3:
                    DownPanel[1].transform.Find("Coin").transform.GetChild(0).GetComponent<Text>().text = "50000";
                    DownPanel[1].transform.Find("Image").transform.GetChild(0).GetComponent<Text>().text = "7";
                    break;
                case 4:
                    DownPanel[1].transform.Find("Coin").transform.GetChild(0).GetComponent<Text>().text = "75000";
                    DownPanel[1].transform.Find("Image").transform.GetChild(0).GetComponent<Text>().text = "9";
                    break;
            }
        }
    }
    public void Play()
    {
        // Records the current index whether or not that bike is unlocked.
        PlayerPrefs.SetInt("SelectedBike", i);
    }
    public void BikeUnlock()
    {
        // The price comes from the Text that BikeLock wrote, so it is valid only for the bike
        // BikeLock last showed.
        if (PlayerPrefs.GetInt("Coin") >= int.Parse(DownPanel[1].transform.Find("Coin").transform.GetChild(0).GetComponent<Text>().text))
        {
            // SelectedLevel minus 3 must reach the required level. Bike 1 needs "3", so
            // SelectedLevel must be at least 6.
            if (PlayerPrefs.GetInt("SelectedLevel")-3 >= int.Parse(DownPanel[1].transform.Find("Image").transform.GetChild(0).GetComponent<Text>().text))
            {
                // Deducts the price, saves the unlock, swaps to the owned panel and selects the
                // bike, then shows the success icon.
                PlayerPrefs.SetInt("Coin", PlayerPrefs.GetInt("Coin") - int.Parse(DownPanel[1].transform.Find("Coin").transform.GetChild(0).GetComponent<Text>().text));
                PlayerPrefs.SetInt("Bike" + i.ToString() + "Unlock", 1);
                LockImage.SetActive(false);
                DownPanel[0].SetActive(true);
                DownPanel[1].SetActive(false);
                PlayerPrefs.SetInt("SelectedBike", i);
                MessagePanel.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = " \"Congratulation, You have Purchase New Bike\" ";
                MessagePanel.transform.GetChild(0).GetChild(0).GetChild(1).transform.gameObject.SetActive(true);
                MessagePanel.SetActive(true);
            }
            else
            {
                // A level shortfall shows the message only and turns on neither icon.
                MessagePanel.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = " \"Please, level unlock first\" ";
                MessagePanel.SetActive(true);
            }
        }
        else
        {

            MessagePanel.SetActive(true);
            MessagePanel.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = " \"Sorry, You Don't have enough coin\" ";
            MessagePanel.transform.GetChild(0).GetChild(0).GetChild(0).transform.gameObject.SetActive(true);

        }
    }

    /// <summary>
    /// Brings the forest panel in line with the saved "ForestUnlock" flag.
    /// </summary>
    public void ForestLock()
    {
        if (PlayerPrefs.GetInt("ForestUnlock") == 1)
        {
            ForestPanel.transform.GetChild(1).gameObject.SetActive(true);
            ForestPanel.transform.GetChild(0).gameObject.SetActive(false);
        }
        else
        {
            ForestPanel.transform.GetChild(1).gameObject.SetActive(false);
            ForestPanel.transform.GetChild(0).gameObject.SetActive(true);
        }
    }
    public void ForestUnLock()
    {

        // The price is parsed from the panel's own Text. On success the coins are deducted, the
        // flag is saved and the forest play button, Button[1], is enabled.
        if (PlayerPrefs.GetInt("Coin") >= int.Parse(ForestPanel.transform.Find("Panel").transform.GetChild(2).GetComponent<Text>().text))
        {

            PlayerPrefs.SetInt("Coin", PlayerPrefs.GetInt("Coin") - int.Parse(ForestPanel.transform.Find("Panel").transform.GetChild(2).GetComponent<Text>().text));
            PlayerPrefs.SetInt("ForestUnlock", 1);
            Button[1].SetActive(true);
            ForestPanel.transform.GetChild(0).gameObject.SetActive(false);
            ForestPanel.transform.GetChild(1).gameObject.SetActive(true);
            MessagePanel.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = " \" Congratulations ,You have unlock new scene\" ";
            MessagePanel.transform.GetChild(0).GetChild(0).GetChild(1).transform.gameObject.SetActive(true);
            MessagePanel.SetActive(true);
        }
        else
        {
            MessagePanel.SetActive(true);
            MessagePanel.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = " \"Sorry, You Don't have enough coin\" ";
            MessagePanel.transform.GetChild(0).GetChild(0).GetChild(0).transform.gameObject.SetActive(true);
        }
    }
    public void SnowLock()
    {
        if (PlayerPrefs.GetInt("SnowUnlock") == 1)
        {
            SnowPanel.transform.GetChild(1).gameObject.SetActive(true);
            SnowPanel.transform.GetChild(0).gameObject.SetActive(false);
        }
        else
        {
            SnowPanel.transform.GetChild(1).gameObject.SetActive(false);
            SnowPanel.transform.GetChild(0).gameObject.SetActive(true);
        }
    }
    public void SnowUnLock()
    {

        // Mirrors ForestUnLock for the snow scene, with "SnowUnlock" and Button[2].
        if (PlayerPrefs.GetInt("Coin") >= int.Parse(SnowPanel.transform.Find("Panel").transform.GetChild(2).GetComponent<Text>().text))
        {
            PlayerPrefs.SetInt("Coin", PlayerPrefs.GetInt("Coin") - int.Parse(SnowPanel.transform.Find("Panel").transform.GetChild(2).GetComponent<Text>().text));
            PlayerPrefs.SetInt("SnowUnlock", 1);
            Button[2].SetActive(true);
            SnowPanel.transform.GetChild(0).gameObject.SetActive(false);
            SnowPanel.transform.GetChild(1).gameObject.SetActive(true);
            MessagePanel.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = " \"Congratulations ,You have unlock new scene\" ";
            MessagePanel.transform.GetChild(0).GetChild(0).GetChild(1).transform.gameObject.SetActive(true);
            MessagePanel.SetActive(true);
        }
        else
        {
            MessagePanel.SetActive(true);
            MessagePanel.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = " \"Sorry,You Don't have enough coin\" ";
            MessagePanel.transform.GetChild(0).GetChild(0).GetChild(0).transform.gameObject.SetActive(true);
        }
    }


    /// <summary>
    /// Saves Forest as the chosen scene and marks it with Button[6]. The play button, Button[1], is
    /// shown if the scene is unlocked, and the locked button, Button[3], otherwise.
    /// </summary>
    public void ForestSceneUnlock()
    {
        PlayerPrefs.SetString("SceneName", "Forest");
        Button[5].SetActive(false);
        Button[6].SetActive(true);
        Button[7].SetActive(false);
        if (PlayerPrefs.GetInt("ForestUnlock") == 1)
        {
            Button[0].SetActive(false);
            Button[1].SetActive(true);
            Button[2].SetActive(false);
            Button[3].SetActive(false);
            Button[4].SetActive(false);
        }
        else
        {
            Button[0].SetActive(false);
            Button[1].SetActive(false);
            Button[2].SetActive(false);
            Button[3].SetActive(true);
            Button[4].SetActive(false);
        }
    }
    /// <summary>
    /// Saves Snow as the chosen scene and marks it with Button[7]. Button[2] is shown when unlocked
    /// and Button[4] when locked.
    /// </summary>
    public void SnowSceneUnlock()
    {
        PlayerPrefs.SetString("SceneName", "Snow");
        Button[5].SetActive(false);
        Button[6].SetActive(false);
        Button[7].SetActive(true);
        if (PlayerPrefs.GetInt("SnowUnlock") == 1)
        {
            Button[0].SetActive(false);
            Button[1].SetActive(false);
            Button[2].SetActive(true);
            Button[3].SetActive(false);
            Button[4].SetActive(false);
        }
        else
        {
            Button[0].SetActive(false);
            Button[1].SetActive(false);
            Button[2].SetActive(false);
            Button[3].SetActive(false);
            Button[4].SetActive(true);
        }
    }
    /// <summary>
    /// City needs no unlock flag, so its play button, Button[0], and its marker, Button[5], are
    /// always shown.
    /// </summary>
    public void CitySceneUnlock()
    {
        PlayerPrefs.SetString("SceneName", "City");
        Button[0].SetActive(true);
        Button[1].SetActive(false);
        Button[2].SetActive(false);
        Button[3].SetActive(false);
        Button[4].SetActive(false);
        Button[5].SetActive(true);
        Button[6].SetActive(false);
        Button[7].SetActive(false);
    }
    /// <summary>
    /// General helpers for wiring UI events to any object.
    /// </summary>
    public void SetTrue(GameObject obj)
    {
        obj.gameObject.SetActive(true);
    }
    public void SetFalse(GameObject obj)
    {
        obj.gameObject.SetActive(false);
    }
    public void BodyColorchange()
    {
        // Bike 3 uses textures chosen by the button's name, so a button named "2" picks index 1,
        // and such button names must be numeric. Other bikes take the swatch's Image color, set by
        // BodyColorButton. FindObjectOfType depends on the shown bike being the active one, as
        // GenerateBike leaves only Bike[i] active.
        if (i == 3)
        {
            FindObjectOfType<ColorChange>().BodyChangeTexture(int.Parse(EventSystem.current.currentSelectedGameObject.name) - 1);
        }
        else
        {
            FindObjectOfType<ColorChange>().BodyColorchange(EventSystem.current.currentSelectedGameObject.GetComponent<Image>().color);
        }
    }
    public void WheelColorChange()
    {
        // Works like BodyColorchange but applies to the wheels.
        if (i == 3)
        {
            FindObjectOfType<ColorChange>().WheelChangeTexture(int.Parse(EventSystem.current.currentSelectedGameObject.name) - 1);
        }
        else
        {
            FindObjectOfType<ColorChange>().WheelColorChange(EventSystem.current.currentSelectedGameObject.GetComponent<Image>().color);
        }
    }
    public void BodyColorButton()
    {
        // The loop i hides the field, so this.i picks the bike and i picks the swatch. BodyIndex
        // needs at least six entries.
        for (int i = 0; i < 6; i++)
        {
            BodyColorButtons.transform.GetChild(i).GetComponent<Image>().color = Bike[this.i].GetComponent<ColorChange>().BodyIndex[i];
        }
    }
    public void WheelColorButton()
    {
        for (int i = 0; i < 6; i++)
        {
            WheelColorButtons.transform.GetChild(i).GetComponent<Image>().color = Bike[this.i].GetComponent<ColorChange>().WheelIndex[i];
        }
    }
    public void upgrade()
    {
        // Each stat reads its level from the BikeUpgrade object's name plus the stat's "Level"
        // key. The fill is level × 0.2 and the price is (level + 1) × base: 1000 for speed, 500
        // for acceleration and 800 for handling and brake. Speed level 2 gives a 0.4 fill and a
        // price of 3000.
        MaxSpeedObj.transform.Find("LevelNo").GetChild(0).GetComponent<Text>().text = PlayerPrefs.GetInt(FindObjectOfType<BikeUpgrade>().name + "SpeedLevel").ToString();
        MaxSpeedObj.transform.Find("Slider").GetChild(0).GetComponent<Image>().fillAmount = PlayerPrefs.GetInt(FindObjectOfType<BikeUpgrade>().name + "SpeedLevel", 0) * 0.2f;
        MaxSpeedObj.transform.Find("Coin").GetChild(0).GetComponent<Text>().text = ((PlayerPrefs.GetInt(FindObjectOfType<BikeUpgrade>().name + "SpeedLevel", 0) + 1) * 1000).ToString();

        // At level 5 the bar is full, so the button is disabled and the price hidden. The purchase
        // handlers check that hidden Coin object.
        if (MaxSpeedObj.transform.Find("LevelNo").GetChild(0).GetComponent<Text>().text == 5.ToString())
        {
            MaxSpeedObj.GetComponent<Button>().interactable = false;
            MaxSpeedObj.transform.Find("Coin").gameObject.SetActive(false);
        }
        else
        {
            MaxSpeedObj.transform.Find("Coin").gameObject.SetActive(true);
            MaxSpeedObj.GetComponent<Button>().interactable = true;
        }

        // Acceleration uses a 500 base, so level 0 costs 500.
        AccelerationObj.transform.Find("LevelNo").GetChild(0).GetComponent<Text>().text = PlayerPrefs.GetInt(FindObjectOfType<BikeUpgrade>().name + "AccelerationLevel", 0).ToString();
        AccelerationObj.transform.Find("Slider").GetChild(0).GetComponent<Image>().fillAmount = PlayerPrefs.GetInt(FindObjectOfType<BikeUpgrade>().name + "AccelerationLevel", 0) * 0.2f;
        AccelerationObj.transform.Find("Coin").GetChild(0).GetComponent<Text>().text = ((PlayerPrefs.GetInt(FindObjectOfType<BikeUpgrade>().name + "AccelerationLevel", 0) + 1) * 500).ToString();

        if (AccelerationObj.transform.Find("LevelNo").GetChild(0).GetComponent<Text>().text == 5.ToString())
        {
            AccelerationObj.GetComponent<Button>().interactable = false;
            AccelerationObj.transform.Find("Coin").gameObject.SetActive(false);
        }
        else
        {

            AccelerationObj.GetComponent<Button>().interactable = true;
            AccelerationObj.transform.Find("Coin").gameObject.SetActive(true);
        }

        // Handling and brake both use an 800 base, so level 1 costs 1600.
        HandlingObj.transform.Find("LevelNo").GetChild(0).GetComponent<Text>().text = PlayerPrefs.GetInt(FindObjectOfType<BikeUpgrade>().name + "HandlingLevel", 0).ToString();
        HandlingObj.transform.Find("Slider").GetChild(0).GetComponent<Image>().fillAmount = PlayerPrefs.GetInt(FindObjectOfType<BikeUpgrade>().name + "HandlingLevel", 0) * 0.2f;
        HandlingObj.transform.Find("Coin").GetChild(0).GetComponent<Text>().text = ((PlayerPrefs.GetInt(FindObjectOfType<BikeUpgrade>().name + "HandlingLevel", 0) + 1) * 800).ToString();

        if (HandlingObj.transform.Find("LevelNo").GetChild(0).GetComponent<Text>().text == 5.ToString())
        {
            HandlingObj.GetComponent<Button>().interactable = false;
            HandlingObj.transform.Find("Coin").gameObject.SetActive(false);
        }

        else
        {
            HandlingObj.GetComponent<Button>().interactable = true;
            HandlingObj.transform.Find("Coin").gameObject.SetActive(true);
        }

        BrakeObj.transform.Find("LevelNo").GetChild(0).GetComponent<Text>().text = PlayerPrefs.GetInt(FindObjectOfType<BikeUpgrade>().name + "BrakeLevel", 0).ToString();
        BrakeObj.transform.Find("Slider").GetChild(0).GetComponent<Image>().fillAmount = PlayerPrefs.GetInt(FindObjectOfType<BikeUpgrade>().name + "BrakeLevel", 0) * 0.2f;
        BrakeObj.transform.Find("Coin").GetChild(0).GetComponent<Text>().text = ((PlayerPrefs.GetInt(FindObjectOfType<BikeUpgrade>().name + "BrakeLevel", 0) + 1) * 800).ToString();

        if (BrakeObj.transform.Find("LevelNo").GetChild(0).GetComponent<Text>().text == 5.ToString())
        {
            BrakeObj.GetComponent<Button>().interactable = false;
            BrakeObj.transform.Find("Coin").gameObject.SetActive(false);
        }

        else
        {
            BrakeObj.GetComponent<Button>().interactable = true;
            BrakeObj.transform.Find("Coin").gameObject.SetActive(true);
        }
    }
    public void SpeedUpgarde()
    {
        // The handler acts only on a control whose parent is "UpGardePanel" and whose price is
        // still visible, which blocks a stat already at level 5.
        if (EventSystem.current.currentSelectedGameObject.transform.parent.name == "UpGardePanel" && EventSystem.current.currentSelectedGameObject.transform.Find("Coin").gameObject.activeSelf)
        {
            if (PlayerPrefs.GetInt("Coin") >= int.Parse(EventSystem.current.currentSelectedGameObject.transform.Find("Coin").transform.GetChild(0).GetComponent<Text>().text.ToString()))
            {
                // Coins are spent only if BikeUpgrade accepts the upgrade. The saved counter key
                // is the clicked control's name plus the bike index, so a control named X on bike
                // 2 increments "X2".
                if (FindObjectOfType<BikeUpgrade>().SpeedUpgarde())
                {
                    PlayerPrefs.SetInt(EventSystem.current.currentSelectedGameObject.name + i, PlayerPrefs.GetInt(EventSystem.current.currentSelectedGameObject.name + i, 0) + 1);
                    // The price is read before upgrade() rewrites it, so the player pays the
                    // pre-upgrade cost.
                    PlayerPrefs.SetInt("Coin", PlayerPrefs.GetInt("Coin") - int.Parse(EventSystem.current.currentSelectedGameObject.transform.Find("Coin").transform.GetChild(0).GetComponent<Text>().text));
                    upgrade();
                }
            }
            else
            {
                MessagePanel.SetActive(true);
                MessagePanel.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = " \"Sorry,You Don't have enough coin\" ";
                MessagePanel.transform.GetChild(0).GetChild(0).GetChild(0).transform.gameObject.SetActive(true);
            }
        }
    }
    /// <summary>
    /// Same flow as SpeedUpgarde, but gated by BikeUpgrade.AccelerationUpgarde.
    /// </summary>
    public void AccelerationUpgarde()
    {
        if (EventSystem.current.currentSelectedGameObject.transform.parent.name == "UpGardePanel" && EventSystem.current.currentSelectedGameObject.transform.Find("Coin").gameObject.activeSelf)
        {
            if (PlayerPrefs.GetInt("Coin") >= int.Parse(EventSystem.current.currentSelectedGameObject.transform.Find("Coin").transform.GetChild(0).GetComponent<Text>().text.ToString()))
            {
                if (FindObjectOfType<BikeUpgrade>().AccelerationUpgarde())
                {
                    PlayerPrefs.SetInt(EventSystem.current.currentSelectedGameObject.name + i, PlayerPrefs.GetInt(EventSystem.current.currentSelectedGameObject.name + i, 0) + 1);
                    PlayerPrefs.SetInt("Coin", PlayerPrefs.GetInt("Coin") - int.Parse(EventSystem.current.currentSelectedGameObject.transform.Find("Coin").transform.GetChild(0).GetComponent<Text>().text));
                    upgrade();
                }
            }
            else
            {
                MessagePanel.SetActive(true);
                MessagePanel.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = " \"Sorry, You Don't have enough coin\" ";
                MessagePanel.transform.GetChild(0).GetChild(0).GetChild(0).transform.gameObject.SetActive(true);
            }
        }
    }
    /// <summary>
    /// Same flow, gated by BikeUpgrade.HandlingUpgarde.
    /// </summary>
    public void HandlingUpgarde()
    {
        if (EventSystem.current.currentSelectedGameObject.transform.parent.name == "UpGardePanel" && EventSystem.current.currentSelectedGameObject.transform.Find("Coin").gameObject.activeSelf)
        {
            if (PlayerPrefs.GetInt("Coin") >= int.Parse(EventSystem.current.currentSelectedGameObject.transform.Find("Coin").transform.GetChild(0).GetComponent<Text>().text.ToString()))
            {
                if (FindObjectOfType<BikeUpgrade>().HandlingUpgarde())
                {
                    PlayerPrefs.SetInt(EventSystem.current.currentSelectedGameObject.name + i, PlayerPrefs.GetInt(EventSystem.current.currentSelectedGameObject.name + i, 0) + 1);
                    PlayerPrefs.SetInt("Coin", PlayerPrefs.GetInt("Coin") - int.Parse(EventSystem.current.currentSelectedGameObject.transform.Find("Coin").transform.GetChild(0).GetComponent<Text>().text));
                    upgrade();
                }
            }
            else
            {
                MessagePanel.SetActive(true);
                MessagePanel.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = " \"Sorry,You Don't have enough coin\" ";
                MessagePanel.transform.GetChild(0).GetChild(0).GetChild(0).transform.gameObject.SetActive(true);

            }

        }
    }

    /// <summary>
    /// Same flow, gated by BikeUpgrade.BrakeUpgarde.
    /// </summary>
    public void BrekeUpgarde()
    {
        if (EventSystem.current.currentSelectedGameObject.transform.parent.name == "UpGardePanel" && EventSystem.current.currentSelectedGameObject.transform.Find("Coin").gameObject.activeSelf)
        {
            if (PlayerPrefs.GetInt("Coin") >= int.Parse(EventSystem.current.currentSelectedGameObject.transform.Find("Coin").transform.GetChild(0).GetComponent<Text>().text.ToString()))
            {
                if (FindObjectOfType<BikeUpgrade>().BrakeUpgarde())
                {
                    PlayerPrefs.SetInt(EventSystem.current.currentSelectedGameObject.name + i, PlayerPrefs.GetInt(EventSystem.current.currentSelectedGameObject.name + i, 0) + 1);
                    PlayerPrefs.SetInt("Coin", PlayerPrefs.GetInt("Coin") - int.Parse(EventSystem.current.currentSelectedGameObject.transform.Find("Coin").transform.GetChild(0).GetComponent<Text>().text));
                    upgrade();
                }
            }
            else
            {
                MessagePanel.SetActive(true);
                MessagePanel.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = " \"Sorry,You Don't have enough coin\" ";
                MessagePanel.transform.GetChild(0).GetChild(0).GetChild(0).transform.gameObject.SetActive(true);

            }
        }
    }

    public void LevelBackButton()
    {
        // Hides the children named "1" to "14" under "level". Each must exist, and "LevelPanel"
        // must be a direct child of this object's root. The loop i hides the field.
        for (int i = 1; i <= 14; i++)
        {
            transform.root.transform.Find("LevelPanel").GetChild(0).Find("level").Find(i.ToString()).gameObject.SetActive(false);
        }
        // Shows the first child again once every numbered child is hidden.
        transform.root.transform.Find("LevelPanel").GetChild(0).Find("level").GetChild(0).gameObject.SetActive(true);
    }
    public void GetCoin()
    {
        // Adds a flat 700 coins for each call, with no upper limit.
        PlayerPrefs.SetInt("Coin", PlayerPrefs.GetInt("Coin") + 700);
    }
}
