using UnityEngine;

public class BikeUpgrade : MonoBehaviour
{
    // Each stat at levels 0 to 5; the level is kept in PlayerPrefs under the bike's name.
    public float[] MaxSpeed;
    public float[] Acceleration;
    public float[] Handling;
    public float[] Brakeing;

    void Awake()
    {
        // The controller steers by "TurningSpeed", so the bike's handling is written there.
        PlayerPrefs.SetFloat("TurningSpeed", Handling[PlayerPrefs.GetInt(name + "HandlingLevel", 0)]);
    }
    public bool SpeedUpgarde()
    {
        return LevelUp("SpeedLevel");
    }
    public bool AccelerationUpgarde()
    {
        return LevelUp("AccelerationLevel");
    }
    public bool HandlingUpgarde()
    {
        if (LevelUp("HandlingLevel"))
        {
            PlayerPrefs.SetFloat("TurningSpeed", Handling[PlayerPrefs.GetInt(name + "HandlingLevel", 0)]);
            return true;
        }
        return false;
    }
    public bool BrakeUpgarde()
    {
        return LevelUp("BrakeLevel");
    }
    /// <summary>
    /// Raises the level by one while it is below 5 and says whether it did.
    /// </summary>
    private bool LevelUp(string key)
    {
        int level = PlayerPrefs.GetInt(name + key, 0);
        if (level >= 5)
        {
            return false;
        }
        PlayerPrefs.SetInt(name + key, level + 1);
        return true;
    }
}
