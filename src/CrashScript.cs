/*
 * Ends the game when this trigger touches an object tagged SideCollider, but only on saved levels
 * 6, 8, 10 and 14.
 */
using UnityEngine;

public class CrashScript : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}
	void OnTriggerEnter(Collider other)
	{
		print ("crash game object name ................" + gameObject.name);
		// Any other level ignores side contact entirely.
		if (PlayerPrefs.GetInt ("SelectedLevel", 0) == 6 || PlayerPrefs.GetInt ("SelectedLevel", 0) == 10 || PlayerPrefs.GetInt ("SelectedLevel", 0) == 8 ||PlayerPrefs.GetInt ("SelectedLevel", 0) == 14) {
			print ("Collider touch1111111111111...............");
			if (other.gameObject.tag == "SideCollider") {
				print ("Collider touch22222222222222222...............");
				LookAt.inst.Gameover ();

			}
		}
	}
}
