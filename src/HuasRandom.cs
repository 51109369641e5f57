/*
 * On every enable, activates one randomly chosen direct child and deactivates all the others.
 */
using UnityEngine;

public class HuasRandom : MonoBehaviour {

	private Transform tf;
	void Awake()
	{
		tf=transform;
	}

	void OnEnable()
	{
		int len = tf.childCount;
		// With no children the loop never runs.
		int index = UnityEngine.Random.Range (0, len);

		for (int i = 0; i < len; i++) {
			if(i==index)
			{
				tf.GetChild (i).gameObject.SetActive (true);
			}else
			{
				tf.GetChild (i).gameObject.SetActive (false);
			}
		}
	}   

	
}
