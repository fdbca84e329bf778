/*
 * Runs one level-select button, whose GameObject name must parse as its level number. Start marks
 * levels 1 to 3 unlocked, then enables the button and shows its BlueImage child only when that
 * level's LevelStatus key is 1. A click saves SelectedLevel and shows just that level's preview.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelUnlock : MonoBehaviour
{
    public static LevelUnlock instance;

    public int ButtonNo;

    void Start()
    {
        instance = this;
        ButtonNo = int.Parse(gameObject.name.ToString());
        PlayerPrefs.SetInt("1LevelStatus", 1);
        PlayerPrefs.SetInt("2LevelStatus", 1);
        PlayerPrefs.SetInt("3LevelStatus", 1);

        transform.GetComponent<Button>().onClick.AddListener(() => ButtonClick());
        if (PlayerPrefs.GetInt(int.Parse(gameObject.name.ToString())+"LevelStatus", 0) == 1)
        {
            transform.Find("BlueImage").gameObject.SetActive(true);
            GetComponent<Button>().interactable = true;
        }
        else
        {
            transform.Find("BlueImage").gameObject.SetActive(false);
            GetComponent<Button>().interactable = false;
        }
    }
    public void ButtonClick()
    {
        PlayerPrefs.SetInt("SelectedLevel", ButtonNo);
        // Previews are children named 1 to 14 under LevelPanel; all are hidden before the chosen
        // one is shown.
        for (int i = 1; i <= 14; i++)
        {
            transform.root.transform.Find("LevelPanel").GetChild(0).Find("level").Find(i.ToString()).gameObject.SetActive(false);
        }
        transform.root.transform.Find("LevelPanel").GetChild(0).Find("level").Find(ButtonNo.ToString()).gameObject.SetActive(true);
    }
}
