/*
 * After a 0.5 second delay, types a fixed string into testText over one second using DOText.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class TestText : MonoBehaviour {
    public Text testText;
    void Start()
    {
        DOTween.Sequence().AppendInterval(0.5f).AppendCallback(() =>
        {
            testText.DOText("nihaoa", 1);
        }).SetAutoKill(false);
    }
}
