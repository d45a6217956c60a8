using UnityEngine;

public class UISpinner : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		Vector3 eulerAngles = transform.localEulerAngles;

		// Turns at 300 degrees per second clockwise, scaled by frame time so speed does not depend
		// on frame rate.
		eulerAngles.z -= 300f * Time.deltaTime;

		transform.localEulerAngles = eulerAngles;
	
	}


}
