/*
 * Spawns number tips and charge effects from the pool named TipPool and despawns them back into
 * it. The pool must be registered with PoolManager before Start runs. TipItemData calls Recycle
 * when its animation ends.
 */
using UnityEngine;
using PathologicalGames;

public class TipPoolManager : MonoBehaviour {

    public static TipPoolManager Instance;
    SpawnPool TipPool;
    Transform TipTran;

    string tipSymbol;
    Vector3 tipPos;

    public void Start () {
        Instance = this;
        TipPool = PoolManager.Pools["TipPool"];
    }

    /// <summary>
    /// Each TipType picks its prefab, a sign and a start position, which are passed to the spawned
    /// item's Show. Only ReducePower uses a minus sign: ReducePower with 5 shows -5, starting at
    /// (60, 0, 0).
    /// </summary>
    public void ShowTextTip(TipType type,int num)
    {
        switch (type) {
            case TipType.Destroy:
                TipTran = TipPool.Spawn("DestroyTipItem");
                tipSymbol = "+";
                tipPos = new Vector3(-130, 0, 0);
                break;
            case TipType.Continue:
                TipTran = TipPool.Spawn("ContinueTipItem");
                tipSymbol = "+";
                tipPos = new Vector3(70, 150, 0);
                break;
            case TipType.Coin:
                TipTran = TipPool.Spawn("CoinTipItem");
                tipSymbol = "+";
                tipPos = new Vector3(-130, 0, 0);
                break;
            case TipType.Score:
                TipTran = TipPool.Spawn("ScoreTipItem");
                tipSymbol = "+";
                tipPos = new Vector3(-130, 0, 0);
                break;
            case TipType.AddPower:
                TipTran = TipPool.Spawn("AddPowerTipItem");
                tipSymbol = "+";
                tipPos = new Vector3(-130, 0, 0);
                break;
            case TipType.ReducePower:
                TipTran = TipPool.Spawn("ReducePowerTipItem");
                tipSymbol = "-";
                tipPos = new Vector3(60, 0, 0);
                break;
        }

        TipTran.GetComponent<TipItemData>().Show(type, tipSymbol, num, tipPos);
    }

    public void ShowChengNeng(Vector3 pos)
    {
        // No charge effect spawns once the game is won.
        if (!GameData.Instance.isWin) {
            TipPool.Spawn("ChongNengItem").GetComponent<ChongNengItem>().Show(pos);
        }
    }

    public void Recycle(Transform tipTran)
    {
        TipPool.Despawn(tipTran);
    }
}
