/*
 * Holds the ride scene's task rewards, checkpoint text and point marker, reachable through the
 * static instance that Awake sets.
 */
using UnityEngine;
using UnityEngine.UI;

public class SceneController : MonoBehaviour
{
    public static SceneController instance;
    // LookAt.GameWin pays TaskCompleteScore[taskScore].
    public int[] TaskCompleteScore;
    public int taskScore;
    public Text CheckpointText;
    public GameObject point;

    void Awake()
    {
        instance = this;
    }
}
