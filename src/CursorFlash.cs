/*
 * Blinks a TextMesh cursor by tweening only its alpha. It fades in over 0.8 s and out over 0.5 s,
 * and each tween's OnComplete starts the other. Every tween carries this component as its id.
 */
using UnityEngine;
using DG.Tweening;

public class CursorFlash : MonoBehaviour
{

    private TextMesh Cursor;

    void OnEnable()
    {
        Cursor = gameObject.GetComponent<TextMesh>();
        // The cursor starts fully transparent, so the first tween is a fade-in.
        Cursor.color = new Color(212f / 255f, 184f / 255f, 28f / 255f, 0f);
        FlashToShow();
    }

    // The flash chain runs until it is killed; OnEnable starts it again.
    void OnDisable()
    {
        DOTween.Kill(this);
    }


    void FlashToShow()
    {
        DOTween.To(() => Cursor.color, x => Cursor.color = x, new Color(212f / 255f, 184f / 255f, 28f / 255f, 1f), 0.8f).SetId(this).OnComplete(FlashToHide);
    }


    void FlashToHide()
    {
        DOTween.To(() => Cursor.color, x => Cursor.color = x, new Color(212f / 255f, 184f / 255f, 28f / 255f, 0f), 0.5f).SetId(this).OnComplete(FlashToShow);
    }

    
}
