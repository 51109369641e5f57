/*
 * Animates a TextMesh as a typing prompt. A coroutine clears the text, then adds the prompt one
 * character per step, then up to three trailing dots, holds for three steps and restarts itself.
 * OnEnable starts it and OnDisable stops it by name.
 */
using UnityEngine;
using System.Collections;

public class EnptyLableControl : MonoBehaviour
{
    private TextMesh EnptyLable;
    private float DelayTime;

    void OnEnable()
    {
        DelayTime = 0.3f;
        // The TextMesh is cached across enable cycles, while DelayTime is reset on every enable.
        if (EnptyLable == null)
        {
            EnptyLable = gameObject.GetComponent<TextMesh>();
        }
        FlashEnptyLableText();
    }

    void OnDisable()
    { 
        StopCoroutine("Flash");
    }

    void FlashEnptyLableText()
    {
        StartCoroutine("Flash");
    }

    IEnumerator Flash()
    {
        EnptyLable.text = string.Empty;
        yield return new WaitForSeconds(DelayTime);
        EnptyLable.text = "请";
        yield return new WaitForSeconds(DelayTime);
        EnptyLable.text = "请输";
        yield return new WaitForSeconds(DelayTime);
        EnptyLable.text = "请输入";
        yield return new WaitForSeconds(DelayTime);
        EnptyLable.text = "请输入兑";
        yield return new WaitForSeconds(DelayTime);
        EnptyLable.text = "请输入兑换";
        yield return new WaitForSeconds(DelayTime);
        EnptyLable.text = "请输入兑换码";
        yield return new WaitForSeconds(DelayTime);
        EnptyLable.text = "请输入兑换码。";
        yield return new WaitForSeconds(DelayTime);
        EnptyLable.text = "请输入兑换码。。";
        yield return new WaitForSeconds(DelayTime);
        EnptyLable.text = "请输入兑换码。。。";
        yield return new WaitForSeconds(DelayTime*3);
        // The restart goes through StartCoroutine by name, so StopCoroutine("Flash") also reaches
        // the newest run. One cycle is 12 steps of 0.3 s, which is 3.6 s.
        FlashEnptyLableText();
    }
}
