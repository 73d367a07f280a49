// Stand-in for DOTween Pro (DG.Tweening): DOTweenAnimation and DOTweenPath, components whose tween their prefab fields describe.
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace DG.Tweening.Core
{
    public enum DOTweenAnimationType { Move, LocalMove, AnchorPos, Rotate, LocalRotate, Scale, Fade, FillAmount, ShakePosition }

    // The tween is made in Awake (or at the first call), paused unless autoPlay, and never auto-killed.
    public abstract class ABSAnimationComponent : MonoBehaviour
    {
        public float duration = 1;
        public float delay;
        public Ease easeType = Ease.OutQuad;
        public int loops = 1;
        public LoopType loopType;
        public bool autoPlay;
        public UnityEvent onComplete = new UnityEvent();
        Tweener tween;
        Tweener T => tween ??= Setup(Make());
        internal abstract Tweener Make();
        Tweener Setup(Tweener t)
        {
            t.SetDelay(delay).SetEase(easeType).SetLoops(loops, loopType).SetAutoKill(false).OnComplete(() => onComplete.Invoke());
            return autoPlay ? t : t.Pause();
        }
        protected void Awake() => _ = T;
        public void DOPlay() => T.Play();
        public void DOPause() => T.Pause();
        public void DOPlayBackwards() { T.backwards = true; T.complete = false; T.Play(); }
        public void DORestart() => T.Restart();
    }
}

namespace DG.Tweening
{
    public class DOTweenAnimation : ABSAnimationComponent
    {
        public DOTweenAnimationType animationType;
        public Vector3 endValueV3;
        public float endValueFloat;
        public bool isRelative;
        public bool isFrom;
        internal override Tweener Make()
        {
            var tr = transform;
            var img = GetComponent<Image>();
            var t = animationType switch
            {
                DOTweenAnimationType.Move => tr.DOMove(endValueV3, duration),
                DOTweenAnimationType.LocalMove => tr.DOLocalMove(endValueV3, duration),
                DOTweenAnimationType.AnchorPos => Tweener.Make(tr, () => ((RectTransform)tr).anchoredPosition, v => ((RectTransform)tr).anchoredPosition = new Vector2(v.x, v.y), endValueV3, duration),
                DOTweenAnimationType.Rotate => tr.DORotate(endValueV3, duration, RotateMode.FastBeyond360),
                DOTweenAnimationType.LocalRotate => tr.DOLocalRotate(endValueV3, duration, RotateMode.FastBeyond360),
                DOTweenAnimationType.Scale => tr.DOScale(endValueV3, duration),
                DOTweenAnimationType.Fade => img.DOFade(endValueFloat, duration),
                DOTweenAnimationType.FillAmount => Tweener.Make(img, () => new Vector3(img.fillAmount, 0, 0), v => img.fillAmount = v.x, new Vector3(endValueFloat, 0, 0), duration),
                _ => tr.DOShakePosition(duration, endValueV3),
            };
            t.relative |= isRelative;
            return isFrom ? t.From() : t;
        }
    }

    public class DOTweenPath : ABSAnimationComponent
    {
        public List<Vector3> wps = new List<Vector3>();
        public PathType pathType;
        public bool isLocal;
        internal override Tweener Make() => ShortcutExtensions.Path(transform, isLocal, wps.ToArray(), duration, pathType);
    }
}
