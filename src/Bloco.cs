/*
 * Fills a track block with up to three random spawns (grade, items or skeleton enemies) each time
 * it is enabled, parenting each to the block and recording it in content. Randomize picks one
 * spawn per anchor point, with a range that shifts as Gameplay distance grows. The Clean coroutine
 * destroys the spawns and disables the block, so the next enable starts over.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Bloco : MonoBehaviour
{
	public Transform ponto1;
	public Transform ponto2;
	public Transform ponto3;
	/// <summary>
	/// Spawns owned by this block: created empty in Awake, filled by the Cria methods, emptied by
	/// Clean.
	/// </summary>
	public List<GameObject> content;
	
	void Awake ()
	{
		content = new List<GameObject> ();
	}
	
	void OnEnable ()
	{
		Randomize ();
	}
	
	/// <summary>
	/// Skips entries already destroyed elsewhere, then clears the list and deactivates the block;
	/// all of this happens before the first yield.
	/// </summary>
	public IEnumerator Clean ()
	{
		foreach (GameObject go in content) {
			if (go != null) {
				Destroy (go);
			}
		}
		content.Clear ();
		this.gameObject.SetActive (false);
		yield return null;
	}
	
	void Randomize ()
	{
		int rand = 0;
		int dif = 4;
		int starter = 1;
		
		// Without a Gameplay instance the block stays empty.
		if (Gameplay.Instancia != null) {
			// Tiers: below 200 gives Range(1, 4), so 1 to 3; between 200 and 400 gives 1 to 4;
			// above 400 gives 2 to 5. A distance of exactly 200 or 400 matches no branch and keeps
			// the defaults 1 to 3.
			if (Gameplay.Instancia.distancia < 200.0f) {
				dif = 4;
				starter = 1;
			} else if (Gameplay.Instancia.distancia > 200.0f && Gameplay.Instancia.distancia < 400.0f) {
				dif = 5;
				starter = 1;
			} else if (Gameplay.Instancia.distancia > 400.0f) {
				dif = 6;
				starter = 2;
			}
		} else {
			return;
		}
		
		
		
		
		// Example: at distance 450, Range(2, 6) yields 2 to 5, so point 1 gets an item or one of
		// three skeleton kinds, never a grade.
		rand = Random.Range (starter, dif);
		switch (rand) {
		case 0:
			break;
		case 1:
			CriaGrade (ponto1);
			break;
		case 2:
			CriaItem (ponto1);
			break;
		case 3:
			CriaEsqueleto (ponto1);
			break;
		case 4:
			CriaEsqueletoMago (ponto1);
			break;
		case 5:
			CriaEsqueletoCarrasco (ponto1);
			break;
		}
		
		rand = Random.Range (starter, dif);
		switch (rand) {
		case 0:
			break;
		case 1:
			CriaGrade (ponto2);
			break;
		case 2:
			CriaItem (ponto2);
			break;
		case 3:
			CriaEsqueleto (ponto2);
			break;
		case 4:
			CriaEsqueletoMago (ponto2);
			break;
		case 5:
			CriaEsqueletoCarrasco (ponto2);
			break;
		}
		
		// The third point swaps cases 1 and 2, so at low distance it can place an item where the
		// others place a grade.
		rand = Random.Range (starter, dif);
		switch (rand) {
		case 0:
			break;
		case 1:
			CriaItem (ponto3);
			break;
		case 2:
			CriaGrade (ponto3);
			break;
		case 3:
			CriaEsqueleto (ponto3);
			break;
		case 4:
			CriaEsqueletoMago (ponto3);
			break;
		case 5:
			CriaEsqueletoCarrasco (ponto3);
			break;
		}
		
	}
	
	void CriaEsqueleto (Transform pos)
	{
		GameObject obj = Instantiate (Recursos.Instancia.inimigoEsqueleto, pos.position, Quaternion.identity) as GameObject;
		
		obj.transform.parent = this.transform;
		content.Add (obj);
	}
	
	void CriaEsqueletoCarrasco (Transform pos)
	{
		GameObject obj = Instantiate (Recursos.Instancia.inimigoEsqueletoCarrasco, pos.position, Quaternion.identity) as GameObject;
		
		obj.transform.parent = this.transform;
		content.Add (obj);
	}
	
	void CriaEsqueletoMago (Transform pos)
	{
		GameObject obj = Instantiate (Recursos.Instancia.inimigoEsqueletoMago, pos.position, Quaternion.identity) as GameObject;
		
		obj.transform.parent = this.transform;
		content.Add (obj);
	}
	
	void CriaGrade (Transform pos)
	{
		GameObject obj = Instantiate (Recursos.Instancia.grade, pos.position, Quaternion.identity) as GameObject;
		
		obj.transform.parent = this.transform;
		content.Add (obj);
	}
	
	void CriaItem (Transform pos)
	{
		// Picks a random entry of itensDisponiveis and uses its value, 0 to 6, as the item kind;
		// other values spawn nothing, and an empty list makes the index lookup throw.
		int rand = Random.Range (0, Gameplay.Instancia.itensDisponiveis.Count);
		rand = Gameplay.Instancia.itensDisponiveis [rand];
		switch (rand) {
		case 0:
			GameObject obj = Instantiate (Recursos.Instancia.itemEspada, pos.position, Quaternion.identity) as GameObject;
			obj.transform.parent = this.transform;
			content.Add (obj);
			break;
		case 1:
			obj = Instantiate (Recursos.Instancia.itemCajado, pos.position, Quaternion.identity) as GameObject;
			obj.transform.parent = this.transform;
			content.Add (obj);
			break;
		case 2:
			obj = Instantiate (Recursos.Instancia.itemArco, pos.position, Quaternion.identity) as GameObject;
			obj.transform.parent = this.transform;
			content.Add (obj);
			break;
		case 3:
			obj = Instantiate (Recursos.Instancia.itemCutelo, pos.position, Quaternion.identity) as GameObject;
			obj.transform.parent = this.transform;
			content.Add (obj);
			break;
		case 4:
			obj = Instantiate (Recursos.Instancia.itemBardiche, pos.position, Quaternion.identity) as GameObject;
			obj.transform.parent = this.transform;
			content.Add (obj);
			break;
		case 5:
			obj = Instantiate (Recursos.Instancia.itemAxe, pos.position, Quaternion.identity) as GameObject;
			obj.transform.parent = this.transform;
			content.Add (obj);
			break;
		case 6:
			obj = Instantiate (Recursos.Instancia.itemGarfo, pos.position, Quaternion.identity) as GameObject;
			obj.transform.parent = this.transform;
			content.Add (obj);
			break;
		}
		
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
}
