/*
 * Waits startTime seconds in a coroutine, then fades the Image's alpha to endVal over fadeTime
 * with fadeEase. Callers can change endVal before each DoFadeMethod.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class SwitchFade : MonoBehaviour {
    public Image image;
    public float fadeTime;
    public float endVal = 0f;
    public Ease fadeEase;
    public float startTime = 0;
    public void DoFadeMethod()
    {
        StartCoroutine(SwitchFadeMethod());
    }

    IEnumerator SwitchFadeMethod()
    {
        yield return new WaitForSeconds(startTime);
        image.DOFade(endVal, fadeTime).SetEase(fadeEase);
    }
}
