/*
 * Acts as a splash delay: Start waits three seconds in one coroutine, then a second coroutine
 * loads the Home scene asynchronously.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class Chargement : MonoBehaviour {

	AsyncOperation async;
	void Start () {
		StartCoroutine ("WaitEnd");
	}

	IEnumerator LoadLevel()
	{
		async = SceneManager.LoadSceneAsync("Home");
		yield return async;
	}

	IEnumerator WaitEnd() {
		yield return new WaitForSeconds(3);
		StartCoroutine ("LoadLevel");
	}
}
