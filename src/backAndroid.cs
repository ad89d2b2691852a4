/*
 * Each frame, pressing Escape, which Unity also reports for Android's back button, loads the Home
 * scene.
 */
using UnityEngine;

public class backAndroid : MonoBehaviour {
    public virtual void Update() {
        // GetKeyDown is true only on the frame of the press, not while the key is held.
        if (Input.GetKeyDown(KeyCode.Escape)) Application.LoadLevel("Home");
    }
}
