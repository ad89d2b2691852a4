/*
 * Static difficulty flag that each level copies into hardMode when it starts.
 */
using UnityEngine;

public class difficulte : MonoBehaviour {
	
	public static bool HardMode = false;
	
}
