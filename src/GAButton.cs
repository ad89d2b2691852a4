/*
 * Sends an analytics event with category Button, action click and label nomBouton, using the
 * GA-tagged component cached in Start, so click needs Start to have run.
 */
using UnityEngine;

public class GAButton : MonoBehaviour {
	GoogleAnalyticsV4 googleAnalytics;
	public string nomBouton;
	
	void Start () {
		googleAnalytics = GameObject.FindWithTag ("GA").GetComponent<GoogleAnalyticsV4>();
	}

	public void click() {
		googleAnalytics.LogEvent (new EventHitBuilder ()
			.SetEventCategory ("Button")
				.SetEventLabel (nomBouton)
					.SetEventAction ("click"));
	}
}
