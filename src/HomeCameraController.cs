/*
 * Sets the static Instent on Start and loads SelectedBike, which defaults to 0.
 */
using UnityEngine;

public class HomeCameraController : MonoBehaviour
{
    public static HomeCameraController Instent;
    public int SelectedBike;

    void Start()
    {
        Instent = this;
        SelectedBike = PlayerPrefs.GetInt("SelectedBike", 0);
    }
}
