using UnityEngine;

public class CoinRotation : MonoBehaviour {
	public float rotation;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Turns by rotation degrees about local Z every frame, so spin speed follows the frame
		// rate.
		transform.Rotate (0, 0, rotation);
	}
}
