/*
 * Handles a UI click by finding the object tagged Boutique and asking its Purchaser to buy no-ads;
 * if no such object exists, it only logs.
 */
using UnityEngine;

public class BoutonNoAds : MonoBehaviour {
	public void OnClick(){
		GameObject boutique = GameObject.FindGameObjectWithTag ("Boutique");
		Debug.Log ("Boutique Shearching..");
		if (boutique != null) {
			Debug.Log ("Boutique Done..");
			boutique.GetComponent<Purchaser>().BuyNoAds();
		}
	}
}
