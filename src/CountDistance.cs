/*
 * Tracks how far the tracked object has travelled along a level's route of waypoint objects. Start
 * picks a route from the saved selected level, shows that level's canvas panel and sums the route
 * length once. Each frame, CoverDis subtracts the length still ahead from that total. Other
 * scripts can read the result through the static instance.
 */
using UnityEngine;

public class CountDistance : MonoBehaviour {
	[SerializeField]
	public LevelNo[] levelNo;
	/// <summary>
	/// Index into levelNo; it stays 0 when the saved level is outside 3 to 14.
	/// </summary>
	int LevelNoint;
	public static CountDistance instance;
	/// <summary>
	/// Start adds the route length onto whatever value this already holds, so any nonzero
	/// serialized value is carried into the total.
	/// </summary>
	public float Distance;
	float remanDis;
	/// <summary>
	/// Total minus the path still ahead, refreshed every frame once a LookAt exists in the scene.
	/// </summary>
	public float CoveredDistance;
	GameObject LoookAt;
	// Use this for initialization
	void Start () {
		instance = this;

		// Each level shares one of three routes and turns on the canvas child named after its
		// number.
		if (PlayerPrefs.GetInt ("SelectedLevel", 0) == 3) {
			LevelNoint = 0;
			GameObject.Find ("PlayModeCanvas").transform.Find ("3").gameObject.SetActive (true);
		} else if (PlayerPrefs.GetInt ("SelectedLevel", 0) == 4) {
			LevelNoint = 0;
			GameObject.Find ("PlayModeCanvas").transform.Find ("4").gameObject.SetActive (true);
		} else if (PlayerPrefs.GetInt ("SelectedLevel", 0) == 5) {
			LevelNoint = 0;
			GameObject.Find ("PlayModeCanvas").transform.Find ("5").gameObject.SetActive (true);
		} else if (PlayerPrefs.GetInt ("SelectedLevel", 0) == 6) {
			LevelNoint = 0;
			// Levels 6 and 10 also hide the second child of each of the four control panels.
			GameObject.Find ("PlayModeCanvas").transform.Find ("ByButton").GetChild (1).gameObject.SetActive (false);
			GameObject.Find ("PlayModeCanvas").transform.Find ("ByTilt").GetChild (1).gameObject.SetActive (false);
			GameObject.Find ("PlayModeCanvas").transform.Find ("ByButtonGas").GetChild (1).gameObject.SetActive (false);
			GameObject.Find ("PlayModeCanvas").transform.Find ("ByTiltGas").GetChild (1).gameObject.SetActive (false);
			GameObject.Find ("PlayModeCanvas").transform.Find ("6").gameObject.SetActive (true);
		} else if (PlayerPrefs.GetInt ("SelectedLevel", 0) == 7) {
			LevelNoint = 1;
			GameObject.Find ("PlayModeCanvas").transform.Find ("7").gameObject.SetActive (true);
		} else if (PlayerPrefs.GetInt ("SelectedLevel", 0) == 8) {
			LevelNoint = 1;
			GameObject.Find ("PlayModeCanvas").transform.Find ("8").gameObject.SetActive (true);
		} else if (PlayerPrefs.GetInt ("SelectedLevel", 0) == 9) {
			LevelNoint = 2;
			GameObject.Find ("PlayModeCanvas").transform.Find ("9").gameObject.SetActive (true);
		}else if (PlayerPrefs.GetInt ("SelectedLevel", 0) == 10) {
			LevelNoint = 1;
			GameObject.Find ("PlayModeCanvas").transform.Find ("ByButton").GetChild (1).gameObject.SetActive (false);
			GameObject.Find ("PlayModeCanvas").transform.Find ("ByTilt").GetChild (1).gameObject.SetActive (false);
			GameObject.Find ("PlayModeCanvas").transform.Find ("ByButtonGas").GetChild (1).gameObject.SetActive (false);
			GameObject.Find ("PlayModeCanvas").transform.Find ("ByTiltGas").GetChild (1).gameObject.SetActive (false);
			GameObject.Find ("PlayModeCanvas").transform.Find ("10").gameObject.SetActive (true);
		}else if (PlayerPrefs.GetInt ("SelectedLevel", 0) == 11) {
			LevelNoint = 0;
			GameObject.Find ("PlayModeCanvas").transform.Find ("11").gameObject.SetActive (true);
		}else if (PlayerPrefs.GetInt ("SelectedLevel", 0) == 12) {
			LevelNoint = 2;
			GameObject.Find ("PlayModeCanvas").transform.Find ("12").gameObject.SetActive (true);
		}else if (PlayerPrefs.GetInt ("SelectedLevel", 0) == 13) {
			LevelNoint = 2;
			GameObject.Find ("PlayModeCanvas").transform.Find ("13").gameObject.SetActive (true);
		}else if (PlayerPrefs.GetInt ("SelectedLevel", 0) == 14) {
			LevelNoint = 2;
			GameObject.Find ("PlayModeCanvas").transform.Find ("14").gameObject.SetActive (true);
		} 
		//calculate total distance
		for (int i = 0; i < levelNo[LevelNoint].Points.Length-1; i++) {
			// Sums the gaps between consecutive points; for points at 0, 10 and 25 along one axis
			// the total is 10 + 15 = 25.
			Distance = Distance + Vector3.Distance (levelNo[LevelNoint].Points [i].transform.position, levelNo[LevelNoint].Points [i + 1].transform.position);
		}
	}
	void Update()
	{
		CoverDis ();
	}
	/// <summary>
	/// Used to track covered distance
	/// </summary>
	void CoverDis()
	{
		// Nothing is measured until a LookAt object is in the scene; its GameObject is cached
		// after the first find.
		if (FindObjectOfType<LookAt> () == null) {
			return;
		}
		if (LoookAt == null) {
			LoookAt = FindObjectOfType<LookAt> ().gameObject;
		}
		remanDis = 0;
		// The target is the point after index LookAt.l, which must stay below Points.Length or the
		// array lookup throws.
		int x = LookAt.l + 1;
		// Remaining path is the straight gap to that point plus every later segment: with total
		// 25, l = 0 and the object 4 units along the first segment, it is 6 + 15 = 21, so 4 is
		// covered.
		remanDis = remanDis + Vector3.Distance (LoookAt.transform.position, levelNo[LevelNoint].Points [x].transform.position);
		for (int i = x; i < levelNo[LevelNoint].Points.Length-1; i++) {
			remanDis = remanDis + Vector3.Distance (levelNo[LevelNoint].Points [i].transform.position, levelNo[LevelNoint].Points [i + 1].transform.position);
		}
		CoveredDistance = Distance - remanDis;
	}
	[System.Serializable]
	public class LevelNo
	{
		public GameObject[] Points;

	}

}
