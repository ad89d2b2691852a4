/*
 * Reports the achievement named in succesAndroid as fully complete when this object starts.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class succesDecouverte : MonoBehaviour {

	public string succesAndroid;

	// Use this for initialization
	void Start () {
		Social.ReportProgress(succesAndroid, 100.0, (bool success)=>{});
	}
}
