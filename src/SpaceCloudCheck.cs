/*
 * Trigger handler that despawns a cloud's parent when it touches a leave marker, and spawns a new
 * cloud at height 1000 when it touches an enter marker, unless clouds have been ended.
 */
using UnityEngine;
using PathologicalGames;

public class SpaceCloudCheck : MonoBehaviour {

	void OnTriggerEnter(Collider col)
	{
		if (col.CompareTag ("SpaceCloudLeave")   ) { 
			PoolManager.Pools["SpaceCloud"].Despawn (col.transform.parent );
		}

		if (col.CompareTag ("SpaceCloudEnter") &&!SpaceCreateItemGroupManager.Instance.isCloudEnd ) {

			Transform cloudTran = PoolManager.Pools ["SpaceCloud"].Spawn ("Cloud" + GetRandomIndex ());
			cloudTran.position =  new Vector3 (0, 1000, 0);
	
		}

	}

	/// <summary>
	/// 随机获取云朵的种类
	/// </summary>
	/// <returns>The random index.</returns>
	public static int  GetRandomIndex(){

			// With equal bounds the integer Range returns 1, so every spawn uses the Cloud1
			// prefab.
			return UnityEngine.Random.Range (1, 1);

	}
}
