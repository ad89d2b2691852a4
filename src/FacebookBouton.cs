/*
 * Share button for the death menu. At Start it reads the score from the parent's menuMort
 * component. On press it opens a native Facebook feed share that contains that score, and it logs
 * whether the user cancelled or the error the result returned.
 */
using UnityEngine;
using Facebook.Unity;

public class FacebookBouton : Bouton
{
	bool connection;
	int score;
	
	public override void Start ()
	{
		base.Start ();
		connection = false;
		// The parent must carry a menuMort component, and the score is copied into this int once,
		// at Start.
		score = transform.parent.GetComponent<menuMort> ().score;
	}

	
	public override void OnMouseDown ()
	{
		base.OnMouseDown ();
		FeedStory ();
	}
	
	void FeedStory ()
	{
		// The share mode is set to native before every share.
		FB.Mobile.ShareDialogMode = ShareDialogMode.NATIVE;
		System.Uri link=new System.Uri("http://studio.example/touch-or-die.php");
		FB.FeedShare ("", link,
			"Touch or Die",
			"Touch or Die, the funniest game !",
			"I did "+score+" ! Can you beat me ?!\nDownload now on \nAndroid : https://play.google.com/store/apps/details?id=com.example.TouchOrDie \nIos : https://itunes.apple.com/us/app/touch-or-die/id947816872?l=fr&ls=1&mt=8", 
			new System.Uri ("http://studio.example/Images/Games/Touch-or-Die/Touch-or-Die-Logo.png"),
			string.Empty,
			OnFeedBack);
	}
	
	void OnFeedBack (IShareResult result)
	{
		if (result.Cancelled) {
			Debug.Log ("UserCanceled to feed story");
		} else {
			Debug.Log (result.Error);
		}
		
	}
}
