/*
 * A single persistent component that loads remote game settings and a cross-promotion list when it
 * starts. The version reply is cached in PlayerPrefs, and that cache decides whether an update
 * panel appears. The games reply wipes persistentDataPath, saves one icon per game under an
 * "id-name-package" file name, and then builds list entries from those files. If that request
 * fails, the list is built from files left by an earlier run. IconDetail parses the file names
 * back, and the Android package manager decides whether each entry's button opens the store page
 * or reads "Installed". ApplicationReword reuses the same files to set one PlayerPrefs flag per
 * installed package.
 */
using LitJson;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class GameAPI : MonoBehaviour
{
    public GameObject MoreGamePrefabe;
    public GameObject MoreGameParent;
   
    string VersionURL;
    string TokenURL;
    string MoreGameURL;
   
    int GameID = 5;
    public static GameAPI Instent { get; set; }

    /// <summary>
    /// The first instance keeps itself across scene loads, and any later copy destroys its own
    /// GameObject.
    /// </summary>
    void Awake()
    {
        if (Instent != null)
        {
            Destroy(gameObject);
        }
        else
        {
            Instent = this;
            DontDestroyOnLoad(gameObject);
        }
    }

    void Start()
    {
        VersionURL = "http://games-service.example/service/version/" + GameID;
        TokenURL = "http://games-service.example/service/counter/" + GameID;
        MoreGameURL = "http://games-service.example/service/more_game/"+ GameID+"/1";
        // Both requests run side by side, and their replies may arrive in either order.
        StartCoroutine(VersionAPIcalling());
        StartCoroutine(MoreGameAPIcalling());
        if (PlayerPrefs.GetInt("FistTime", 0) == 0)
        {
            // "FistTime" stays 0 until a counter request succeeds, so a failed call is repeated on
            // the next launch.
            StartCoroutine(TokanAPIcalling());
        }
    }



    public IEnumerator VersionAPIcalling()
    {
        WWW www = new WWW(VersionURL);
        yield return www;
        if (www.error == null)
        {

            Processjson(www.text);
        }

        // This check also runs when the request failed, using the cached value or 1.0. For
        // example, a cached 1.2 against Application.version "1.1" shows the panel.
        if (PlayerPrefs.GetFloat("version", 1.0f) > float.Parse(Application.version, CultureInfo.InvariantCulture))
        {
            // The panel is reused: the first grandchild's text is replaced, grandchild 1 is hidden
            // and grandchild 2 is shown.
            GameObject.Find("PlayModeCanvas").transform.Find("NoInterNetConnectionPanel").gameObject.SetActive(true);
            GameObject.Find("PlayModeCanvas").transform.Find("NoInterNetConnectionPanel").GetChild(0).GetChild(0).GetComponent<Text>().text = "\"Update available\nDownload Now\"";
            GameObject.Find("PlayModeCanvas").transform.Find("NoInterNetConnectionPanel").GetChild(0).GetChild(1).gameObject.SetActive(false);
            GameObject.Find("PlayModeCanvas").transform.Find("NoInterNetConnectionPanel").GetChild(0).GetChild(2).gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Fields are stored in order, so a value that fails to parse throws and leaves the later keys
    /// unchanged.
    /// </summary>
    public void Processjson(string JsonString)
    {
        JsonData jsonvale = JsonMapper.ToObject(JsonString);
        PlayerPrefs.SetString("status", jsonvale["status"].ToString());
        PlayerPrefs.SetFloat("version", float.Parse(jsonvale["version"].ToString(), CultureInfo.InvariantCulture));
        PlayerPrefs.SetInt("ad_type", int.Parse(jsonvale["ad_type"].ToString()));
        PlayerPrefs.SetInt("is_home_ad", int.Parse(jsonvale["is_home_ad"].ToString()));
        PlayerPrefs.SetInt("force_update", int.Parse(jsonvale["force_update"].ToString()));
    }


    public IEnumerator TokanAPIcalling()
    {
        WWW www = new WWW(TokenURL);
        yield return www;
        if (www.error == null)
        {

            JsonData jsonvale = JsonMapper.ToObject(www.text);
            PlayerPrefs.SetInt("FistTime", 1);

        }
    }


    public IEnumerator MoreGameAPIcalling()
    {
        WWW www = new WWW(MoreGameURL);
        yield return www;
        if (www.error == null)
        {

            JsonData jsonvale = JsonMapper.ToObject(www.text);
            // A false status leaves the old icon files and the list untouched.
            bool Status = (bool)jsonvale["status"];
            if (Status)
            {

               
                // Every file here is deleted, so ShowMoreGame lists only the icons from this
                // reply.
                DirectoryInfo dir = new DirectoryInfo(Application.persistentDataPath);
                FileInfo[] info = dir.GetFiles().ToArray();
                if (info.Length > 0)
                {
                    for (int i = 0; i < info.Length; i++)
                    {

                      File.Delete(Application.persistentDataPath + "/" + info[i].Name);
                    }

                }



                for (int i = 0; i < jsonvale["games"].Count; i++)
                {
                    // Each icon is stored before the next is asked for, so the list is built once all are
                    // in, unless the player already opened it.
                    yield return StartCoroutine(StoreIcon(jsonvale["games"][i]["icon"].ToString(), int.Parse(jsonvale["games"][i]["game_id"].ToString()), jsonvale["games"][i]["game"].ToString(), jsonvale["games"][i]["package_name"].ToString()));
                    if (i == jsonvale["games"].Count - 1)
                    {
                        MoreGameShow();
                    }
                }
            }
        }
        else
        {
            // With no reply, any icons saved by an earlier successful run are shown.
            ShowMoreGame();
        }
    }

    public IEnumerator StoreIcon(string Url, int id, string Name, string PackageName)
    {
        // The server values become part of the file name. If the resolved folder is not
        // persistentDataPath itself, the icon is skipped, so a Name of "a/b" is never written.
        string path = Application.persistentDataPath + "/" + (id + "-" + Name+"-"+PackageName).ToString();
        string baseDir = Path.GetFullPath(Application.persistentDataPath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
        if (Path.GetDirectoryName(Path.GetFullPath(path)) != baseDir)
        {
            yield break;
        }
        WWW www = new WWW(Url);
        yield return www;
        // A failed download writes nothing, so that game is missing from the list.
        if (www.error != null)
        {
            yield break;
        }
        // The image is saved as PNG bytes under a name without an extension.
        Texture2D texture = new Texture2D(www.texture.height, www.texture.width);
        www.LoadImageIntoTexture(texture);
        File.WriteAllBytes(path, texture.EncodeToPNG());
    }

    void ShowMoreGame() {

        DirectoryInfo dir = new DirectoryInfo(Application.persistentDataPath);
        FileInfo[] info = dir.GetFiles().ToArray();

        if (info.Length > 0)
        {

            // The parent's first child is hidden as soon as any file exists, even one that
            // IconDetail later rejects.
            MoreGameParent.transform.GetChild(0).gameObject.SetActive(false);

            for (int i = 0; i < info.Length; i++)
            {
                Texture2D SampleTexture = new Texture2D(1, 1);


                // The file is read before its name is checked, so rejected files are loaded and
                // then skipped.
                SampleTexture.LoadImage(File.ReadAllBytes(Application.persistentDataPath + "/" + info[i].Name));

                string filename = info[i].Name;

                string[] detail = IconDetail(filename);
                if (detail == null)
                {
                    continue;
                }

                Sprite NewSprite = Sprite.Create(SampleTexture, new Rect(0, 0, SampleTexture.width, SampleTexture.height), new Vector2(0, 0));
                GameObject NewGame = Instantiate(MoreGamePrefabe, MoreGameParent.transform);

                NewGame.transform.Find("Name").GetComponent<Text>().text = detail[1];

                NewGame.transform.Find("Icon").GetComponent<Image>().sprite = NewSprite;

               Button Btn = NewGame.transform.Find("Button").GetComponent<Button>();


                if (IsAppInstalled(detail[2]))
                {

                    Btn.interactable = false;
                    Btn.transform.GetComponentInChildren<Text>().text = "Installed";
                }
                else
                {
                     // detail is declared inside the loop, so each button opens its own package's
                     // store page.
                     Btn.onClick.AddListener(() =>
                    {
                        Application.OpenURL("https://play.google.com/store/apps/details?id=" + detail[2]);
                    });
                }
               





            }



        }




    }



    // A stored icon is named id-name-package: the name may hold hyphens, a package name holds none.
    // Any other file gives null.
    static string[] IconDetail(string filename)
    {
        // "5-Bike-Race-com.a.b" gives first 1 and last 11, so the result is "5", "Bike-Race" and
        // "com.a.b". Zero or one hyphen makes first and last equal.
        int first = filename.IndexOf('-'), last = filename.LastIndexOf('-');
        if (first == last)
        {
            return null;
        }
        return new[] { filename.Substring(0, first), filename.Substring(first + 1, last - first - 1), filename.Substring(last + 1) };
    }

    public void MoreGameShow()
    {
        // The list is built only while the parent holds at most its first child, so it is never
        // built twice.
        if (MoreGameParent.transform.childCount <= 1)
            ShowMoreGame();
    }

    /// <summary>
    /// This needs the Android player. If the package has a launch intent it counts as installed,
    /// and an exception counts as not installed.
    /// </summary>
    public bool IsAppInstalled(string bundleID)
    {
        AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject ca = up.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject packageManager = ca.Call<AndroidJavaObject>("getPackageManager");
        Debug.Log(" ********LaunchOtherApp ");
        AndroidJavaObject launchIntent = null;
        try
        {

            launchIntent = packageManager.Call<AndroidJavaObject>("getLaunchIntentForPackage", bundleID);
        }
        catch
        {
        }
        if (launchIntent == null)
            return false;
        return true;
    }

    public void ApplicationReword()
    {

        DirectoryInfo dir = new DirectoryInfo(Application.persistentDataPath);
        FileInfo[] info = dir.GetFiles().ToArray();
        if (info.Length > 0)
        {
            for (int i = 0; i < info.Length; i++)
            {
                string PackageName = info[i].Name;
                string[] detail = IconDetail(PackageName);
                if (detail != null && IsAppInstalled(detail[2]))
                {
                    // The flag "App" plus the package is only ever set to 1 and never cleared
                    // here.
                    if (PlayerPrefs.GetInt("App" + detail[2], 0) == 0)
                    {
                        PlayerPrefs.SetInt("App" + detail[2], 1);
                    }
                }
            }
        }
    }


}
