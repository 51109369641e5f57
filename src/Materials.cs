/*
 * Holds material arrays on a singleton component and swaps materials across a transform hierarchy
 * by base name, the part of a material name before '#'. ChangeMaterial(Transform, int) picks one
 * of three scene arrays by number and passes it to the recursive overload, which gives each
 * renderer the array entry with the same base name and then descends into the children.
 */
using UnityEngine;

public class Materials : MonoBehaviour {
	private static Materials _instance;
	public Material[] huaMaterial;
	public Material[] changjingMaterial1;
	public Material[] changjingMaterial2;
	public Material[] changjingMaterial3;
	
	
	public static Materials Instance {
		get
		{
			if (_instance == null) 
			{
				// An object already named "(Singleton)Materials" is reused, so one placed in the
				// scene keeps its filled arrays.
				var singletonObject = GameObject.Find("(Singleton)"+typeof(Materials).ToString());
				
				if ( singletonObject == null)
				{
					singletonObject = new GameObject ();
					singletonObject.name = "(Singleton)"+typeof(Materials).ToString();
					_instance = singletonObject.AddComponent<Materials> ();
				}else
				{
					_instance = singletonObject.GetComponent<Materials>();
				}
			}
			return _instance;
		} 
	}
	

	
	
	public static string GetBaseMaterialName(string name)
	{
		// Names without '#' give null and are never matched, e.g. "Rock#1" gives "Rock".
		int signIndex = name.IndexOf ('#');
		if (signIndex != -1) {
			return name.Substring (0, name.IndexOf ('#'));
		}
		return null;
	}
	
	public static Material GetTargetMaterial(string sourceBaseName,Material[] targetMaterials)
	{
		foreach (Material targetMaterial in targetMaterials) {
			if(targetMaterial == null)
				continue;
			string tarName = targetMaterial.name;
			string baseName = GetBaseMaterialName(tarName);
			if( baseName!= null && baseName == sourceBaseName)
			{
				return targetMaterial;
			}
		}
		return null;
		
	}
	
	public static void ChangeMaterial(Transform parent,Material[] targetMaterials)
	{
		if (parent.GetComponent<Renderer> () != null && parent.GetComponent<Renderer> ().sharedMaterial != null) {
			Material material = parent.GetComponent<Renderer> ().sharedMaterial;
			string name = material.name;
			string baseName = GetBaseMaterialName (name);
			if (baseName != null) {
				Material target = GetTargetMaterial (baseName, targetMaterials);
				if (target != null)
				{
					// During play a renderer that already uses the target ends the recursion for
					// its whole subtree; otherwise the children are still visited.
					if (target!=material)
					{
						parent.GetComponent<Renderer> ().material = target;
					}
					else if(Application.isPlaying)
					{
						return;
					}
				}
			}
			
		}
		
		for (int i = 0; i < parent.childCount; i++) {
			Transform tf = parent.GetChild(i);
			ChangeMaterial(tf, targetMaterials);
		}
	}
	
	public static void ChangeMaterial(Transform parent,int vsn)
	{
		// Numbers other than 1, 2 or 3 change nothing.
		switch(vsn)
		{
		case 1:
			ChangeMaterial(parent,Instance.changjingMaterial1);
			break;
		case 2:
			ChangeMaterial(parent,Instance.changjingMaterial2);
			break;
		case 3:
			ChangeMaterial(parent,Instance.changjingMaterial3);
			break;
		}
	}
	
	
}
