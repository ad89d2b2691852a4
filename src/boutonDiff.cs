/*
 * Sets the difficulty and opens StageSelect. Hard mode stays locked until the niveau3Bloque
 * preference is 1. The first hard choice after that saves the unlock and reports an achievement;
 * before that, it shows `panneauHardMode` instead.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class boutonDiff : MonoBehaviour
{
	public bool hardMode;
	public GameObject panneauHardMode;

	public void chargementScene ()
	{

		if(hardMode && PlayerPrefs.GetInt("hardModeUnlocked") == 0){
			if(PlayerPrefs.GetInt("niveau3Bloque") == 1){
				PlayerPrefs.SetInt("hardModeUnlocked", 1);
				Social.ReportProgress("CgkIiaKXg6kbEAIQDQ", 100, (bool success) => {
					});
				difficulte.HardMode = hardMode;
				Application.LoadLevel("StageSelect");
			}else{
				panneauHardMode.SetActive(true);
			}

		}else{
			difficulte.HardMode = hardMode;
			Application.LoadLevel("StageSelect");
		}
	}
}
