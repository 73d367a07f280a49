// Stand-in for DOTween Pro (DG.Tweening): DOTweenAnimation and DOTweenPath, components whose tween their prefab fields describe.
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;
using UnityEngine.Events;

namespace DG.Tweening.Core
{
    public enum DOTweenAnimationType { Move, Scale }

    // The tween is made in Awake (or at the first call), paused unless autoPlay, and never auto-killed.
    public abstract class ABSAnimationComponent : MonoBehaviour
    {
        public float duration = 1;
        public bool autoPlay;
        public UnityEvent onComplete = new UnityEvent();
        Tweener tween;
        Tweener T => tween ??= Setup(Make());
        internal abstract Tweener Make();
        Tweener Setup(Tweener t)
        {
            t.SetAutoKill(false).OnComplete(() => onComplete.Invoke());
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
        internal override Tweener Make() => animationType == DOTweenAnimationType.Scale ? transform.DOScale(endValueV3, duration) : transform.DOMove(endValueV3, duration);
    }

    public class DOTweenPath : ABSAnimationComponent
    {
        public List<Vector3> wps = new List<Vector3>();
        internal override Tweener Make() => ShortcutExtensions.Path(transform, false, wps.ToArray(), duration, PathType.Linear);
    }
}
