using UnityEngine;

public class AdMobRequest : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Requests an interstitial on scene start; this does nothing if one already exists.
		AdmobManager.InstanceAdmob.requestAdMob ();
	}

}
