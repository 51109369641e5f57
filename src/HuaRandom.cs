/*
 * Gives the renderer a random material from Materials.Instance.huaMaterial on every enable.
 */
using UnityEngine;

public class HuaRandom : MonoBehaviour {

	void OnEnable()
	{
		ChangeMaterial ();
	}

	void ChangeMaterial()
	{
		// Random.Range excludes its maximum and starts at 1, so element 0 is never chosen.
		int index = UnityEngine.Random.Range (1, Materials.Instance.huaMaterial.Length);
		Material tarMaterial = Materials.Instance.huaMaterial [index];
		if (tarMaterial != null) {
			GetComponent<Renderer>().sharedMaterial = tarMaterial;
		}
	}   


	
}
