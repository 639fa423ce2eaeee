/*
 * Reveals the child objects one at a time in random order, 0.05 s apart, then after a further 0.5
 * s loads scene index 1.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Spash_IF : MonoBehaviour {

	public GameObject[] IF_Childs;

	List<int> hiddenIndexes = new List<int>();

	// Use this for initialization
	void Start () {

		for (int a = 0; a< IF_Childs.Length ; a++) 
		{
			hiddenIndexes.Add(a);
		}
		StartCoroutine(FlashIF());
	}
	
	IEnumerator FlashIF()
	{
		// Draws only from indexes not yet shown, so each child is activated exactly once.
		int childIndex = hiddenIndexes[Random.Range(0,hiddenIndexes.Count)];
		
		IF_Childs[childIndex].SetActive(true);
		
		hiddenIndexes.RemoveAt(hiddenIndexes.IndexOf(childIndex));

		yield return new WaitForSeconds(0.05f);

		if(hiddenIndexes.Count != 0)
		{
		StartCoroutine(FlashIF());
		}else{
			
			yield return new WaitForSeconds(0.5f);

			
			Application.LoadLevel(1);
		}
	}
}
