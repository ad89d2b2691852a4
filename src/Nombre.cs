/*
 * Shows `nombreAAfficher` as a row of digit images. It hides every slot in `nombres`, then turns
 * on one slot per digit and gives it a sprite from the parent's affichageChiffre: the chiffreJ set
 * when `type` is G or g, chiffreB otherwise.
 */
using UnityEngine;

public class Nombre : MonoBehaviour {

	public string type;
	public string mode;
	public int nombreAAfficher;
	public GameObject[] nombres;
	affichageChiffre mesChiffresData;

	void Awake () {
		// The parent object must carry an affichageChiffre.
		mesChiffresData = transform.parent.GetComponent<affichageChiffre>();
	}

	public void AfficherNombre(){
		int chiffres;
		chiffres = affichageChiffre.NombreChiffre (nombreAAfficher);
		foreach(GameObject g in nombres){
			g.SetActive(false);
		}
		
		// Slot `chiffre` gets the digit at power chiffres-(chiffre+1), so slot 0 holds the most
		// significant digit: for 472, slots 0, 1 and 2 get 4, 7 and 2.
		for (int chiffre = chiffres-1; chiffre >= 0; chiffre--) {
			Sprite nextChiffreSprite;
			if(type.Equals("G") || type.Equals("g")){
				nextChiffreSprite = ChoisirSprite (affichageChiffre.ChoisirChiffre(chiffres-(chiffre+1),nombreAAfficher),'J');
			}else{
				nextChiffreSprite = ChoisirSprite (affichageChiffre.ChoisirChiffre(chiffres-(chiffre+1),nombreAAfficher),'B');
			}
			// `nombres` needs at least as many slots as the number has digits.
			nombres[chiffre].SetActive(true);
			nombres[chiffre].GetComponent<UnityEngine.UI.Image>().sprite = nextChiffreSprite;
		}
	}
	
	public Sprite ChoisirSprite(int chiffre, char couleur){
		if (couleur == 'J')
			return mesChiffresData.chiffreJ [chiffre];
		else
			return mesChiffresData.chiffreB [chiffre];
	}
}
