/*
 * Plays a pooled energy effect. Show converts a world position from the main camera into UI camera
 * space and places the object there. Effect then runs a timed sequence: rise, fly to the fixed
 * endPos, swap particle systems, and recycle to TipPoolManager after about 2.2 seconds. Both
 * cameras are looked up once and cached, with the UI camera found by the name "UICamera".
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class ChongNengItem : MonoBehaviour
{
    public ParticleSystem ChongNeng;
    public ParticleSystem NengLiang;

    private Camera playerCamera; //角色相机
    private Camera uiCamera; //UI相机
    private Vector3 endPos=new Vector3(180,-265,0);

    public void Show(Vector3 pos)
    {
        if (playerCamera == null)
        {
            playerCamera = Camera.main;
        }
        if (uiCamera == null)
        {
            uiCamera = GameObject.Find("UICamera").GetComponent<Camera>();
        }
        Vector3 screenPos = playerCamera.WorldToScreenPoint(pos);
        // Depth is zeroed before the conversion and again after it, so the effect sits at z 0 in
        // UI space.
        screenPos.z = 0;
        Vector3 uiPos = uiCamera.ScreenToWorldPoint(screenPos);
        uiPos.z = 0;
        transform.position = uiPos;
        StartCoroutine(Effect());
    }

    IEnumerator Effect()
    {
        NengLiang.gameObject.SetActive(true);
        NengLiang.Play();
        transform.DOLocalMove(transform.position + Vector3.up*200,0.5f,false);//飞向中间
        // The 0.7 second wait outlasts the 0.5 second rise by 0.2 seconds before the next move
        // starts.
        yield return new WaitForSeconds(0.7f);
        transform.DOLocalMove(endPos, 0.5f, false);//飞向成就按钮
        yield return new WaitForSeconds(0.5f);
        NengLiang.Stop();
        NengLiang.gameObject.SetActive(false);
        ChongNeng.gameObject.SetActive(true);
        ChongNeng.Play();
        // The ChongNeng particles play for one second before the object goes back to the pool.
        yield return new WaitForSeconds(1);
        Recycle();
    }

    void Recycle()
    {
        TipPoolManager.Instance.Recycle(transform);
    }
}
