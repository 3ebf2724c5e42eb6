using UnityEngine;

public class AnyKey : MonoBehaviour {
	public GameObject one;
	public PausaMenu pm;
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		//One touch would do
		if(Input.touchCount == 1){ // 터치시
			one.SetActive(false);
			pm.enabled = false;
			// Disabling itself stops Update, so the screen is dismissed only once.
			this.enabled = false;
		}



	}
}
