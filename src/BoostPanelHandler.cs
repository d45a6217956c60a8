using UnityEngine;

public class BoostPanelHandler : MonoBehaviour {

    public UILabel[] labelsCost;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
