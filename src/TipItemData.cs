/*
 * Animates one pooled floating number tip. Show stores its type, sign, value and start position.
 * ShowEffect then sizes the tip by its value, holds it, and raises it. For four tip types it then
 * flies to a fixed corner while shrinking. Finally the tip hands itself back to TipPoolManager for
 * despawn. The enum is shared with TipPoolManager, which picks a prefab per type.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public enum TipType
{
    Coin,
    Score,
    AddPower,
    ReducePower,
    Destroy,
    Continue
}

public class TipItemData : MonoBehaviour
{
    public EasyFontTextMesh numberText;
  
    TipType tipType;
    int tipNumber;
    string tipSymbol;
    Vector3 textPos = Vector3.zero;

    Vector3 upPos;

    public void Show(TipType type,string symbol,int number,Vector3 pos)
    {
        tipType = type;
        tipNumber = number;
        tipSymbol = symbol;
        textPos = pos;
        gameObject.SetActive(true);
        StartCoroutine("ShowEffect");
    }

    IEnumerator ShowEffect()
    {
        numberText.text = tipSymbol + tipNumber;

        // Larger values show bigger and higher. A value of 120 gives scale 1.2, a start 40 units
        // above pos and a 140-unit rise. A value of 60 gives 1.1, +20 and 120. A value of 50 or
        // less gives 1 and 100.
        if (tipNumber > 100) {
            transform.localScale = Vector3.one * 1.2f;
            textPos += new Vector3(0, 40, 0);
            upPos = new Vector3(0, 140, 0);
        }else if (tipNumber > 50) {
            transform.localScale = Vector3.one * 1.1f;
            textPos += new Vector3(0, 20 , 0);
            upPos = new Vector3(0, 120, 0);
        }
        else {
            // Scale is set on every run because a pooled item comes back shrunk to zero by the
            // fly-away tween.
            transform.localScale = Vector3.one;
            upPos = new Vector3(0, 100, 0);
        }

        transform.localPosition = textPos;

        yield return new WaitForSeconds(0.5f);
        transform.DOLocalMove(textPos + upPos, 0.5f).SetEase(Ease.OutCubic);

        yield return new WaitForSeconds(0.5f);

        // ReducePower and Continue match no case, so they are recycled straight after the rise
        // with no fly-away.
        switch (tipType) {
            case TipType.Score:
                transform.DOLocalMove(new Vector3(110, 310, 0), 0.5f);
                transform.DOScale(Vector3.zero, 0.5f);
                yield return new WaitForSeconds(0.5f);
                break;
            case TipType.Coin:
                transform.DOLocalMove(new Vector3(110, 350, 0), 0.5f);
                transform.DOScale(Vector3.zero, 0.5f);
                yield return new WaitForSeconds(0.5f);
                break;
            case TipType.AddPower:
                transform.DOLocalMove(new Vector3(30, 350, 0), 0.5f);
                transform.DOScale(Vector3.zero, 0.5f);
                yield return new WaitForSeconds(0.5f);
                break;
            case TipType.Destroy:
                transform.DOLocalMove(new Vector3(30, 310, 0), 0.5f);
                transform.DOScale(Vector3.zero, 0.5f);
                yield return new WaitForSeconds(0.5f);
                break;
        }
       
        TipPoolManager.Instance.Recycle(transform);
    }
}
