/*
 * Spawns pooled pickups named by ItemType, and short particle effects, at world positions. Init
 * caches the pool and starts a coroutine that runs for the life of the object. That coroutine
 * checks the oldest tracked gift once per frame and despawns it once the player is more than 30
 * units past it in z, or right away if it is inactive. Particles are despawned on their own timer
 * after 3 seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;

public class MagicGiftController : MonoBehaviour
{
    public static MagicGiftController Instance;

    private SpawnPool itemPool;

    private Transform giftTran;

    private Transform particleTran;

    private List<Transform> magicGiftList = new List<Transform>();

    void Awake()
    {
        Instance = this;
    }

    public void Init()
    {
        if (itemPool == null)
        {
            itemPool = PoolManager.Pools["ItemPool"];
        }

        StartCoroutine("RecycleMagicGift");
    }

    /// <summary>
    /// PinkPackage and Coin also fire a particle burst; other types spawn only the gift prefab.
    /// </summary>
    public void MagicGift(ItemType type, Vector3 pos)
    {
        switch (type)
        {
            case ItemType.PinkPackage:
                MagicParticle(MagicParticleType.BombParticle, pos);
                break;
            case ItemType.Coin:
                MagicParticle(MagicParticleType.CoinParticle, pos);
                break;
        }

        giftTran = itemPool.Spawn(type.ToString());
        giftTran.GetComponent<ItemBase>().Init();
        giftTran.position = pos;

        magicGiftList.Add(giftTran);
    }


    public void MagicParticle(MagicParticleType type, Vector3 pos)
    {
        particleTran = itemPool.Spawn(type.ToString());

        particleTran.position = pos;
        particleTran.GetComponent<ParticleSystem>().Play();
        StartCoroutine(RecycleParticle(particleTran));
    }

    IEnumerator RecycleParticle(Transform itemTran)
    {
        yield return new WaitForSeconds(3f);

        itemPool.Despawn(itemTran);
    }

    IEnumerator RecycleMagicGift()
    {
        while (true)
        {
            // While the front gift is still ahead of the player it stays at index 0, so the gifts
            // behind it wait until it is cleared.
            while (magicGiftList.Count > 0)
            {
                Transform itemTran = magicGiftList[0];
                if (itemTran.gameObject.activeInHierarchy)
                {
                    if (PlayerController.Instance.transform.position.z - 30f > itemTran.transform.position.z)
                    {
                        itemTran.GetComponent<ItemBase>().Reset();

                        magicGiftList.Remove(itemTran);
                        itemPool.Despawn(itemTran);
                    }
                }
                else
                {
                    // Inactive gifts are despawned without calling ItemBase.Reset.
                    magicGiftList.Remove(itemTran);
                    itemPool.Despawn(itemTran);
                }

                yield return new WaitForEndOfFrame();
            }

            // Checks again every 5 seconds once the list is empty.
            yield return new WaitForSeconds(5f);
        }
    }
}
