/*
 * Holds the static Instance and the "ItemPool" spawn pool, both set in Start. Recycle despawns a
 * transform into that pool and drops it from coinList when present.
 */
using UnityEngine;
using System.Collections.Generic;
using PathologicalGames;

public class CollectEffectManager : MonoBehaviour
{
    public static CollectEffectManager Instance;
    SpawnPool itemPool;
    int maxNum=7;
    List<Transform> coinList=new List<Transform>();//记录当前生成中的金币

 

    void Start()
    {
        Instance = this;
        itemPool = PoolManager.Pools["ItemPool"];
        coinList.Clear();
    }

    public void Place(string name,Vector3 pos)
    {
    }

    public void Recycle(Transform tran)
    {
        itemPool.Despawn(tran);
        if (coinList.Contains(tran))
        {
            coinList.Remove(tran);
        }
    }

}
