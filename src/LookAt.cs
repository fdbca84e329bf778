/*
 * Guides a ride: the object turns toward the current road point, its yaw is copied to an on-screen
 * arrow, and a progress slider eases toward CountDistance's covered distance. SelectedLevel looks
 * up the current point by the static index l in a per-level list of child names under the Level
 * object, and each matching RoadPoint trigger advances l. The slider's milestone children switch
 * at 10, 50 and 95 percent of the distance. GameWin and Gameover each run once, fill in their
 * panel, add coins to PlayerPrefs and freeze time.
 */
using UnityEngine;
using UnityEngine.UI;

public class LookAt : MonoBehaviour
{
    public GameObject Arrow;
    public GameObject target;
    public GameObject WinPanel;
    public GameObject Gameoverpanel;
    public GameObject Slider;
    [HideInInspector]
    private float FinalDistance;
    /// <summary>
    /// Index of the current road point in the active level's list, advanced by OnTriggerEnter.
    /// </summary>
    public static int l=0;
    public static LookAt inst = null;
    CountDistance dc;
    /// <summary>
    /// True only when the saved SceneName is "level"; gates the turning in Update.
    /// </summary>
    bool traget;
    int j;
    /// <summary>
    /// Each list gives child names under Level in visiting order; its last entry names the object
    /// SelectedLevel activates when l reaches the second-to-last index, so the route ends on it.
    /// Levels 4 and 5 share one list, as do 12 and 13.
    /// </summary>
    private int[]   Level3 = new int[]   {1, 3, 2, 23, 4, 5, 10 ,9, 16, 13, 111};
    private int[]   Level4 = new int[]    { 1, 2, 3, 4, 5, 6, 7, 211 };
    private int[]   Level5 = new int[]    { 1, 2, 3, 4, 5, 6, 7, 211 };
    private int[]   Level6 = new int[]    { 1, 2, 3, 4, 5, 6, 7, 8, 411 };
    private int[]   Level7 = new int[]    { 1, 2, 14, 15, 13, 16, 8, 17, 511 };
    private int[]   Level8 = new int[]    { 13, 12, 11, 10, 9, 411 };
    private int[]   Level9 = new int[]    { 3, 4, 5, 6, 7, 411 };
    private int[]  Level10 = new int[]    { 15, 14, 13, 12, 11, 10, 811 };
    private int[]  Level11 = new int[]    { 1, 2, 3, 4, 5, 6, 7, 8, 411 };
    private int[]  Level12 = new int[]    { 1, 12, 10, 7, 8, 16, 11, 22, 1011 };
    private int[]  Level13 = new int[]    { 1, 12, 10, 7, 8, 16, 11, 22, 1011 };
    private int[]  Level14 = new int[]    { 9, 10, 11, 12, 13, 14, 1211 };

    /// <summary>
    /// One-shot guards: each result method runs its body once, then clears its flag.
    /// </summary>
    private bool gamewin=true, gameover=true;
    void Start()
    {
        // l is static, so it keeps its value across scene loads unless reset here before
        // SelectedLevel reads it.
        l = 0;
        inst = this;
        WinPanel = GameObject.Find("PlayModeCanvas").transform.Find("WinPanel").gameObject;
        Gameoverpanel = GameObject.Find("PlayModeCanvas").transform.Find("GameOverPanel").gameObject;

        Slider = GameObject.Find("Slider");
        SelectedLevel();
        // The slider spans 0 to the level's total distance, so SliderValue's percentages are
        // fractions of that distance.
        Slider.GetComponent<Slider>().maxValue = FindObjectOfType<CountDistance>().Distance;
        dc = FindObjectOfType<CountDistance>();
        if (PlayerPrefs.GetString("SceneName") == "level")
        {
            traget = true;
        }
    }
    void Update()
    {
        if (traget)
        {
            transform.LookAt(target.transform);
        }
        // Only the yaw is copied, so the arrow stays flat whatever pitch LookAt gives this object.
        Arrow.transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
        // Each frame the slider closes Time.deltaTime*5 of the gap to the covered distance, e.g.
        // about 8% at 60 fps (0.0167*5).
        Slider.GetComponent<Slider>().value = Mathf.Lerp(Slider.GetComponent<Slider>().value, dc.CoveredDistance, Time.deltaTime * 5);
    }
    void FixedUpdate()
    {
     

        // Milestone checks run on the physics step; they only toggle children, so repeating them
        // after a threshold is passed changes nothing.
        SliderValue();
    }
    public void GameWin()
    {
       if(gamewin)
        {
         WinPanel.SetActive(true);
         // The labels are reached through fixed GetChild indexes under WinPane, so rearranging
         // that hierarchy changes which Text is written.
         WinPanel.transform.Find("WinPane").transform.GetChild(3).transform.GetChild(1).transform.GetChild(1).GetComponent<Text>().text = RMCRealisticMotorcycleController.Inst.TotalDistance.ToString("00.00")+"KM";
         // Coins for distance: e.g. 3.2 km gives 320, shown as "+0320" by the 0000 format.
         float num = RMCRealisticMotorcycleController.Inst.TotalDistance * 100;
         WinPanel.transform.Find("WinPane").transform.GetChild(3).transform.GetChild(1).transform.GetChild(2).GetComponent<Text>().text = "+"+num.ToString("0000");
            WinPanel.transform.Find("WinPane").transform.GetChild(2).transform.GetChild(1).transform.GetChild(1).GetComponent<Text>().text = "+" + SceneController.instance.TaskCompleteScore[SceneController.instance.taskScore];
            // The distance bonus is parsed back from that label; int.Parse accepts the leading +,
            // so "+0320" adds 320, plus the task bonus indexed by SceneController's taskScore.
            PlayerPrefs.SetInt("Coin", PlayerPrefs.GetInt("Coin") + int.Parse(WinPanel.transform.Find("WinPane").transform.GetChild(3).transform.GetChild(1).transform.GetChild(2).GetComponent<Text>().text) + SceneController.instance.TaskCompleteScore[SceneController.instance.taskScore]);
            // The int sum binds before the concatenation: SelectedLevel 5 writes "6LevelStatus" =
            // 1, which LevelUnlock reads to enable button 6.
            PlayerPrefs.SetInt(PlayerPrefs.GetInt("SelectedLevel") + 1 + "LevelStatus", 1);
            // Time.timeScale 0 pauses time-scaled updates while the panel is shown.
            Time.timeScale = 0;
            AdsManager.Completelevel = true;
            gamewin = false;
        }
    
    }
    public void Gameover()
    {
        if (gameover)
        {
           Gameoverpanel.SetActive(true);
            Gameoverpanel.transform.Find("GameOverPane").transform.GetChild(1).transform.GetChild(1).transform.GetChild(1).GetComponent<Text>().text = RMCRealisticMotorcycleController.Inst.TotalDistance.ToString("00.00") + "KM";
            float num = RMCRealisticMotorcycleController.Inst.TotalDistance * 100;
            Gameoverpanel.transform.Find("GameOverPane").transform.GetChild(1).transform.GetChild(1).transform.GetChild(2).GetComponent<Text>().text = "+" + num.ToString("0000");
            // Same coin path as GameWin but with only the distance bonus; no task bonus,
            // next-level unlock or ads flag.
            PlayerPrefs.SetInt("Coin", PlayerPrefs.GetInt("Coin") + int.Parse(Gameoverpanel.transform.Find("GameOverPane").transform.GetChild(1).transform.GetChild(1).transform.GetChild(2).GetComponent<Text>().text));
            Time.timeScale = 0;
            gameover = false;
        }
    }

    public void SliderValue()
    {
        // Thresholds are percentages of maxValue: with a distance of 200 they are 20, 100 and 190.
        if (Slider.GetComponent<Slider>().value >= (Slider.GetComponent<Slider>().maxValue * 10) / 100)
        {
            Slider.transform.GetChild(0).gameObject.SetActive(false);
            Slider.transform.GetChild(1).gameObject.SetActive(true);
        }
        if (Slider.GetComponent<Slider>().value >= (Slider.GetComponent<Slider>().maxValue * 50) / 100)
        {
            // Levels 4, 5, 12 and 13 also hide the checkpoint text at the halfway mark.
            if (PlayerPrefs.GetInt("SelectedLevel", 0) == 4 || PlayerPrefs.GetInt("SelectedLevel", 0) == 5 || PlayerPrefs.GetInt("SelectedLevel", 0) == 12 || PlayerPrefs.GetInt("SelectedLevel", 0) == 13)
            {
                SceneController.instance.CheckpointText.gameObject.SetActive(false);
                Slider.transform.GetChild(2).gameObject.SetActive(false);
                Slider.transform.GetChild(3).gameObject.SetActive(true);
            }
            else
            {
                Slider.transform.GetChild(2).gameObject.SetActive(false);
                Slider.transform.GetChild(3).gameObject.SetActive(true);
            }
        }
        if (Slider.GetComponent<Slider>().value >= (Slider.GetComponent<Slider>().maxValue * 95) / 100)
        {
            Slider.transform.GetChild(4).gameObject.SetActive(false);
            Slider.transform.GetChild(5).gameObject.SetActive(true);
        }
    }
    private void OnTriggerEnter(Collider other)
    {
        // target converts to bool through Unity's object check; only a RoadPoint-tagged collider
        // named like the current target counts, so passing other points out of order does nothing.
        if (target && other.tag == "RoadPoint" && other.name == target.name)
        {
            l++;
            SelectedLevel();
        }
    }
   
    public void SelectedLevel()
    {
        // Without a saved SelectedLevel it falls back to level 3; values outside 3 to 14 leave
        // target unchanged.
        switch (PlayerPrefs.GetInt("SelectedLevel", 3))
        {
            case 3:
                target = GameObject.Find("Level").transform.Find(Level3[l].ToString()).gameObject;
                // j is the second-to-last index; when l equals it, the list's final object is
                // switched on.
                j = Level3.Length - 2;
                if (l == j)
                {
                    GameObject.Find("Level").transform.Find("111").gameObject.SetActive(true);
                }
                break;
            case 4:
                target = GameObject.Find("Level").transform.Find(Level4[l].ToString()).gameObject;
                // Example: level 4's 8 entries give j = 6, so while point "7" is targeted "211" is
                // activated, and the next trigger makes it the target.
                j = Level4.Length - 2;
                if (l == j)
                {
                    GameObject.Find("Level").transform.Find("211").gameObject.SetActive(true);
                }
                break;
            case 5:
                target = GameObject.Find("Level").transform.Find(Level5[l].ToString()).gameObject;
                j = Level5.Length - 2;
                if (l == j)
                {
                    GameObject.Find("Level").transform.Find("211").gameObject.SetActive(true);
                }
                break;
            case 6:
                target = GameObject.Find("Level").transform.Find(Level6[l].ToString()).gameObject;
                j = Level6.Length - 2;
                if (l == j)
                {
                    GameObject.Find("Level").transform.Find("411").gameObject.SetActive(true);
                }
                break;
            case 7:
                target = GameObject.Find("Level").transform.Find(Level7[l].ToString()).gameObject;
                j = Level7.Length - 2;
                if (l == j)
                {
                    GameObject.Find("Level").transform.Find("511").gameObject.SetActive(true);
                }
                break;
            case 8:
                target = GameObject.Find("Level").transform.Find(Level8[l].ToString()).gameObject;
                j = Level8.Length - 2;
                if (l == j)
                {
                    GameObject.Find("Level").transform.Find("411").gameObject.SetActive(true);
                }
                break;
            case 9:
                target = GameObject.Find("Level").transform.Find(Level9[l].ToString()).gameObject;
                j = Level9.Length - 2;
                if (l == j)
                {
                    GameObject.Find("Level").transform.Find("411").gameObject.SetActive(true);
                }
                break;
            case 10:
                target = GameObject.Find("Level").transform.Find(Level10[l].ToString()).gameObject;
                j = Level10.Length - 2;
                if (l == j)
                {
                    GameObject.Find("Level").transform.Find("811").gameObject.SetActive(true);
                }
                break;
            case 11:
                target = GameObject.Find("Level").transform.Find(Level11[l].ToString()).gameObject;
                j = Level11.Length - 2;
                if (l == j)
                {
                    GameObject.Find("Level").transform.Find("411").gameObject.SetActive(true);
                }
                break;
            case 12:
                target = GameObject.Find("Level").transform.Find(Level12[l].ToString()).gameObject;
                j = Level12.Length - 2;
                if (l == j)
                {
                    GameObject.Find("Level").transform.Find("1011").gameObject.SetActive(true);
                }
                break;
            case 13:
                target = GameObject.Find("Level").transform.Find(Level13[l].ToString()).gameObject;
                j = Level13.Length - 2;
                if (l == j)
                {
                    GameObject.Find("Level").transform.Find("1011").gameObject.SetActive(true);
                }
                break;
            case 14:
                target = GameObject.Find("Level").transform.Find(Level14[l].ToString()).gameObject;
                j = Level14.Length - 2;
                if (l == j)
                {
                    GameObject.Find("Level").transform.Find("1211").gameObject.SetActive(true);
                }
                break;
        }
    }
}
