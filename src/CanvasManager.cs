using UnityEngine;

public class CanvasManager : MonoBehaviour
{
    public static CanvasManager instance;
    // Metres per second to km/h.
    public float KMPValue = 3.6f;

    void Awake()
    {
        instance = this;
    }
}
