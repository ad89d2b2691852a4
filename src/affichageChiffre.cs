/*
 * Holds the two digit sprite sets that Nombre picks from, along with static helpers that split an
 * integer into digits.
 */
using UnityEngine;

public class affichageChiffre : MonoBehaviour {

	public Sprite[] chiffreB ;
	public Sprite[] chiffreJ ;

	/// <summary>
	/// Counts decimal digits recursively: 472 goes to 47, then 4, giving 3, and 0 gives 1.
	/// </summary>
	public static int NombreChiffre(int nombre){
		if(nombre/10 == 0)
			return 1;
		return 1+NombreChiffre(nombre/10);
	}

	/// <summary>
	/// Returns the digit at position `rangChiffre` counted from the units: (1, 472) gives 472/10 =
	/// 47.2, cast to 47, and 47 % 10 = 7.
	/// </summary>
	public static int ChoisirChiffre(int rangChiffre, int nombre){
		return (int) (nombre /Mathf.Pow(10,rangChiffre)) % 10;
	}
}
