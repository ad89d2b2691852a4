using UnityEngine;

public class Instructions : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Reports this achievement as fully complete each time the scene starts; the result is
		// ignored.
		Social.ReportProgress("CgkIiaKXg6kbEAIQAw", 100, (bool success) => {
		});
	}
}
