/*
 * Runs one puzzle level as a chain of timed UI animations built from DOTween sequences. Awake
 * starts a looping fight scene in which four props are thrown on staggered timers. Clicking the
 * cloud stops the throws and unlocks the next clickable images. Each later handler changes which
 * GameObjects are active and which Images accept raycasts, so the enabled click targets decide the
 * order in which handlers can run. Every handler builds a paused sequence, then either queues it
 * behind the shared mainSeq when animing is true, or kills mainSeq and plays the new sequence at
 * once.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class Level20 : LevelBase
{
    /// <summary>
    /// Sequence shared by every click handler. While animing is true, a handler appends a callback
    /// to its end, so the new sequence starts only when mainSeq's timeline reaches that point.
    /// Otherwise the handler kills mainSeq without completing it and plays the new sequence
    /// immediately.
    /// </summary>
    Sequence mainSeq;
    bool animing;//true表示永远动画影响操作,false表示动画影响操作直接改路程

    /// <summary>
    /// Fetched from WindowManager at the start of clickMaster1, clickMaster2 and the three
    /// clickWukongFaint handlers.
    /// </summary>
    Window_Bag windowBag;

    [Header("云")]
    public GameObject go_Tra_CloundFight;
    /// <summary>
    /// The four prop transforms are launched by the timers started in Awake. Each snaps back to its
    /// local origin after its 1.5 second flight, so every throw starts from the same point.
    /// </summary>
    public RectTransform go_Tra_Wrench;
    public RectTransform go_Tra_BaseballBat;
    public RectTransform go_Tra_Wrench2;
    public RectTransform go_Tra_BaseballBat2;

    float localY;
    float localX;
    float timeZ;
    float timeD;

    [Header("师傅，棒子拖住吧？")]
    public GameObject go_Tra_MasterStopFight;
    public GameObject image_MasterStopFight1;
    public GameObject image_MasterStopFight2;
    /// <summary>
    /// Both master click targets start taking raycasts only when the clickClound sequence runs.
    /// image_ClickMaster1's position is also where the props thrown in clickMaster1 and
    /// clickMaster2 land.
    /// </summary>
    public Image image_ClickMaster1;
    public Image image_ClickMaster2;
    public GameObject image_FlyBaseballBat;
    public GameObject image_FlyWrench;

    [Header("悟空抗干扰出现")]
    public GameObject image_WukongResist;
    public GameObject image_WukongFaint;
    public GameObject image_WukongReady;

    [Header("点击悟空昏倒")]
    public Image image_ClickWukongFaint1;
    public Image image_ClickWukongFaint2;
    public Image image_ClickWukongFaint3;
    public GameObject go_Tra_WukongSoul;


    [Header("上天知道")]
    public GameObject go_Tra_CloundGoHeaven;
    public GameObject image_PigGoHeaven;
    public GameObject image_GoldBowl;
    public GameObject image_FlyPig;
    public RectTransform image_GoHeaven;

    [Header("金钵盂1")]
    public GameObject image_FlyGoldBowl;
    public GameObject image_FakeWukongReady;
    public Image image_SetGoldBowl;
    public GameObject image_LightCircle;
    public GameObject image_LightCircleRight;
    [Header("假悟空恐惧")]
    public GameObject image_FakeWukongFear;
    public Image image_ClickFearFakeWukong;
    public GameObject go_Tra_CloundFightFakeWukong;

    [Header("假悟空昏倒")]
    public GameObject image_FakeWukongFain;
    public GameObject image_Ball;
    /// <summary>
    /// Refilled in clickFearFakeWukong with the DOTweenAnimation components on image_Ball, then
    /// played by playAnimation.
    /// </summary>
    List<DOTweenAnimation> doTweenAnimationList;
    [Header("金禅子转世")]
    public GameObject image_WukongResurgence;
    public GameObject image_FlyBall;
    public GameObject image_FakeWukongAttackLeft;
    public GameObject image_FakeWukongAttackRight;
    public Image image_WaterLeft;
    public Image image_WaterRight;
    public Image image_Water;
    public GameObject image_WukongReadyLeft;
    public GameObject image_WukongReadyRight;
    public GameObject image_WukongFearRight;
    public GameObject image_WukongFearLeft;
    public GameObject image_WukongFaintLeft;
    public GameObject image_WukongFaintRight;
    public GameObject go_Tra_WukongSoulLeft;
    public GameObject go_Tra_WukongSoulRight;
    /// <summary>
    /// Both clickMaster handlers switch these off, so the ready poses stop taking clicks once the
    /// faint stage is shown.
    /// </summary>
    public Image image_ClickWukongReadyLeft;
    public Image image_ClickWukongReadyRight;


    private void Awake()
    {
        // Calls switchSprit on the fight cloud before the throws begin.
        go_Tra_CloundFight.GetComponent<SwitchSprit>().switchSprit();
        // The four timers share a 3 second period but start 1 second apart: wrench at 0, 3, 6 s;
        // bat at 1, 4, 7 s; second wrench at 2, 5, 8 s; second bat at 3, 6, 9 s. From 3 s on, the
        // first wrench and the second bat launch together. All four keep running until
        // CancelInvoke in clickClound.
        InvokeRepeating("throwWrench",0,3);
        InvokeRepeating("throwBaseballBat",1,3);
        InvokeRepeating("throwWrench2",2,3);
        InvokeRepeating("throwBaseballBat2",3,3);
        // Created here so clickFearFakeWukong can Clear and refill it without a null check.
        doTweenAnimationList = new List<DOTweenAnimation>();
        // The looping fight sound started here is stopped by StopEffectLoop at the start of
        // clickClound.
        SoundManager.Instance.PlayEffect(SoundName.effect_fight, true);
    }

    public void clickClound()
    {
        // The loop stops as soon as the cloud is clicked, even when the rest of the work is queued
        // behind mainSeq.
        SoundManager.Instance.StopEffectLoop();
        // Runs 1 s after the click. CancelInvoke with no arguments cancels every InvokeRepeating
        // timer on this component, which ends all four throws. The master pose is then animated
        // and its two click targets are enabled.
        DG.Tweening.Sequence tweener = DOTween.Sequence().AppendInterval(1).AppendCallback(() =>
        {
            CancelInvoke();
            go_Tra_MasterStopFight.GetComponent<SwitchSprit>().switchSprit();
            image_WukongReadyLeft.GetComponent<DOTweenAnimation>().DOPlay();
            image_WukongReadyRight.GetComponent<DOTweenAnimation>().DOPlay();
            image_ClickMaster1.raycastTarget = true;
            image_ClickMaster2.raycastTarget = true;
        }).SetAutoKill(false).Pause();
        // Queue branch: the loading background becomes a raycast target, the pointer tween pauses,
        // and the new sequence is chained after mainSeq instead of interrupting it.
        if (animing)
        {
            UIRoot.Instance.m_LoadingBG.raycastTarget = true;
            m_WindowGame.m_PointerTrans.DOPause();
#pragma warning disable CS0618 // 类型或成员已过时
            mainSeq.AppendCallback(() =>
            {
                tweener.Play();
            });
#pragma warning restore CS0618 // 类型或成员已过时
            return;
        }
        // Kill branch: Kill(false) stops mainSeq where it is without jumping to its end state, and
        // the new sequence starts now.
        mainSeq.Kill(false);
        tweener.Play();
    }
    public void clickMaster1()
    {
        windowBag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        // Timeline: at 0 s the master pose stops and the wrench spins toward image_ClickMaster1
        // for 0.3 s. At 0.3 s the hit sound plays and the resist pose replaces the ready pose. At
        // 0.8 s the faint pose shows, and clicks move from the ready images to the faint images
        // and the gold bowl.
        DG.Tweening.Sequence tweener = DOTween.Sequence().AppendCallback(() =>
        {
            go_Tra_MasterStopFight.GetComponent<SwitchSprit>().Stop();
            image_WukongReadyLeft.GetComponent<DOTweenAnimation>().DOPause();
            image_WukongReadyRight.GetComponent<DOTweenAnimation>().DOPause();
            image_FlyWrench.transform.DOMove(image_ClickMaster1.transform.position, 0.3f);
            // FastBeyond360 with a 360 degree target gives one complete turn during the 0.3 second
            // flight, instead of treating 360 as no change.
            image_FlyWrench.transform.DOLocalRotate(new Vector3(0, 0, 360), 0.3f, RotateMode.FastBeyond360);
        }).AppendInterval(0.3f).AppendCallback(() =>
        {
            SoundManager.Instance.PlayEffect(SoundName.effect_hit, 1, false);
            image_FlyWrench.SetActive(false); image_WukongReady.SetActive(false); image_WukongResist.SetActive(true);
        }).AppendInterval(0.5f).AppendCallback(() =>
        {
            image_WukongReadyLeft.SetActive(false);
            image_FakeWukongReady.SetActive(true);
            image_WukongResist.SetActive(false);
            image_WukongFaint.SetActive(true);
            image_ClickWukongFaint1.raycastTarget = true;
            image_ClickWukongFaint2.raycastTarget = true;
            image_ClickWukongFaint3.raycastTarget = true;
            image_SetGoldBowl.raycastTarget = true;
            image_ClickWukongReadyLeft.raycastTarget = false;
            image_ClickWukongReadyRight.raycastTarget = false;
        }).SetAutoKill(false).Pause();
        // Same queue-or-kill choice as in clickClound.
        if (animing)
        {
            UIRoot.Instance.m_LoadingBG.raycastTarget = true;
            m_WindowGame.m_PointerTrans.DOPause();
#pragma warning disable CS0618 // 类型或成员已过时
            mainSeq.AppendCallback(() =>
            {
                tweener.Play();
            });
#pragma warning restore CS0618 // 类型或成员已过时
            return;
        }
        mainSeq.Kill(false);
        tweener.Play();
    }
    public void clickMaster2()
    {
        windowBag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        // Same 0.8 second timeline as clickMaster1, with the bat as the thrown prop. The bat also
        // lands at image_ClickMaster1's position.
        DG.Tweening.Sequence tweener = DOTween.Sequence().AppendCallback(() =>
        {
            image_FlyBaseballBat.transform.DOMove(image_ClickMaster1.transform.position, 0.3f);
            image_FlyBaseballBat.transform.DOLocalRotate(new Vector3(0, 0, 360), 0.3f, RotateMode.FastBeyond360);
            go_Tra_MasterStopFight.GetComponent<SwitchSprit>().Stop();
            image_WukongReadyLeft.GetComponent<DOTweenAnimation>().DOPause();
            image_WukongReadyRight.GetComponent<DOTweenAnimation>().DOPause();
        }).AppendInterval(0.3f).AppendCallback(() =>
        {
            SoundManager.Instance.PlayEffect(SoundName.effect_hit, 1, false);
            image_FlyBaseballBat.SetActive(false);
            image_WukongReady.SetActive(false);
            image_WukongResist.SetActive(true);
        }).AppendInterval(0.5f).AppendCallback(() =>
        {
            image_WukongReadyLeft.SetActive(false);
            image_FakeWukongReady.SetActive(true);
            image_WukongResist.SetActive(false);
            image_WukongFaint.SetActive(true);
            image_ClickWukongFaint1.raycastTarget = true;
            image_ClickWukongFaint2.raycastTarget = true;
            image_ClickWukongFaint3.raycastTarget = true;
            image_SetGoldBowl.raycastTarget = true;
            image_ClickWukongReadyLeft.raycastTarget = false;
            image_ClickWukongReadyRight.raycastTarget = false;
        }).SetAutoKill(false).Pause();
        if (animing)
        {
            UIRoot.Instance.m_LoadingBG.raycastTarget = true;
            m_WindowGame.m_PointerTrans.DOPause();
#pragma warning disable CS0618 // 类型或成员已过时
            mainSeq.AppendCallback(() =>
            {
                tweener.Play();
            });
#pragma warning restore CS0618 // 类型或成员已过时
            return;
        }
        mainSeq.Kill(false);
        tweener.Play();
    }
    public void clickWukongFaint1()
    {
        windowBag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        // Failed and GetAchieve run in the first callback at 0 s, ahead of the flight. The hit and
        // shake follow at 0.3 s, and the soul leaves at 1.3 s.
        DG.Tweening.Sequence tweener = DOTween.Sequence().AppendCallback(() =>
        {
            Failed(0, 0, 3);
            GetAchieve(1);
            image_FlyWrench.transform.DOMove(image_ClickWukongFaint1.transform.position, 0.3f);
            image_FlyWrench.transform.DOLocalRotate(new Vector3(0, 0, 360), 0.3f, RotateMode.FastBeyond360);
        }).AppendInterval(0.3f).AppendCallback(() =>
        {
            SoundManager.Instance.PlayEffect(SoundName.effect_hit, 1, false);
            image_FlyWrench.SetActive(false);
            // Shakes for 1 second with strength 2 on each axis, which matches the 1 second
            // interval before the soul step.
            image_WukongFaint.transform.DOShakePosition(1, new Vector3(2, 2, 2)); 
        }).AppendInterval(1).AppendCallback(() =>
        {
            SoundManager.Instance.PlayEffect(SoundName.effect_dead, 1, false);
            go_Tra_WukongSoul.GetComponent<SwitchSprit>().switchSprit();
            // Two separate tweens move Y and X independently. Y climbs linearly to 2400 over 8 s.
            // X uses an InElastic ease, so it wobbles near its start and then jumps toward 2000
            // close to the 5 s mark. For the last 3 s only Y is still moving.
            go_Tra_WukongSoul.transform.DOLocalMoveY(2400, 8).SetEase(Ease.Linear);
            go_Tra_WukongSoul.transform.DOLocalMoveX(2000, 5).SetEase(Ease.InElastic);
        }).SetAutoKill(false).Pause();
        if (animing)
        {
            UIRoot.Instance.m_LoadingBG.raycastTarget = true;
            m_WindowGame.m_PointerTrans.DOPause();
#pragma warning disable CS0618 // 类型或成员已过时
            mainSeq.AppendCallback(() =>
            {
                tweener.Play();
            });
#pragma warning restore CS0618 // 类型或成员已过时
            return;
        }
        mainSeq.Kill(false);
        tweener.Play();
    }
    public void clickWukongFaint2()
    {
        windowBag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        // Mirrors clickWukongFaint1 with the bat, which also lands at image_ClickWukongFaint1's
        // position.
        DG.Tweening.Sequence tweener = DOTween.Sequence().AppendCallback(() =>
        {
            Failed(0, 0, 3);
            GetAchieve(1);
            image_FlyBaseballBat.transform.DOMove(image_ClickWukongFaint1.transform.position, 0.3f);
            image_FlyBaseballBat.transform.DOLocalRotate(new Vector3(0, 0, 360), 0.3f, RotateMode.FastBeyond360);
        }).AppendInterval(0.3f).AppendCallback(() =>
        {
            SoundManager.Instance.PlayEffect(SoundName.effect_hit, 1, false);
            image_FlyBaseballBat.SetActive(false);
            image_WukongFaint.transform.DOShakePosition(1, new Vector3(2, 2, 2));
        }).AppendInterval(1).AppendCallback(() =>
        {
            SoundManager.Instance.PlayEffect(SoundName.effect_dead, 1, false);
            go_Tra_WukongSoul.GetComponent<SwitchSprit>().switchSprit();
            go_Tra_WukongSoul.transform.DOLocalMoveY(2400, 8).SetEase(Ease.Linear);
            go_Tra_WukongSoul.transform.DOLocalMoveX(2000, 5).SetEase(Ease.InElastic);
        }).SetAutoKill(false).Pause();
        if (animing)
        {
            UIRoot.Instance.m_LoadingBG.raycastTarget = true;
            m_WindowGame.m_PointerTrans.DOPause();
#pragma warning disable CS0618 // 类型或成员已过时
            mainSeq.AppendCallback(() =>
            {
                tweener.Play();
            });
#pragma warning restore CS0618 // 类型或成员已过时
            return;
        }
        mainSeq.Kill(false);
        tweener.Play();
    }
    public void clickWukongFaint3()
    {
        windowBag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        // The one handler in this class that calls Success. The ball lands at
        // image_ClickWukongFaint1's position, and at 0.3 s the faint pose is replaced by the
        // resurgence pose; there are no further steps.
        DG.Tweening.Sequence tweener = DOTween.Sequence().AppendCallback(() =>
        {
            Success(1, 1, 2);
            GetAchieve(0);
            image_FlyBall.transform.DOMove(image_ClickWukongFaint1.transform.position, 0.3f);
            image_FlyBall.transform.DOLocalRotate(new Vector3(0, 0, 360), 0.3f, RotateMode.FastBeyond360);
        }).AppendInterval(0.3f).AppendCallback(() =>
        {
            image_FlyBall.SetActive(false);
            image_WukongFaint.SetActive(false);
            image_WukongResurgence.SetActive(true);
        }).SetAutoKill(false).Pause();
        if (animing)
        {
            UIRoot.Instance.m_LoadingBG.raycastTarget = true;
            m_WindowGame.m_PointerTrans.DOPause();
#pragma warning disable CS0618 // 类型或成员已过时
            mainSeq.AppendCallback(() =>
            {
                tweener.Play();
            });
#pragma warning restore CS0618 // 类型或成员已过时
            return;
        }
        mainSeq.Kill(false);
        tweener.Play();
    }

    public void setPig()
    {
        // The pig flies to image_GoHeaven's world position in 0.3 s. Then the pig-in-cloud pose
        // appears and the cloud's sprite switch and DOTweenAnimation start. At 1.3 s
        // image_GoldBowl becomes visible.
        DG.Tweening.Sequence tweener = DOTween.Sequence().AppendCallback(() =>
        {
            image_FlyPig.transform.DOMove(image_GoHeaven.position, 0.3f);
        }).AppendInterval(0.3f).AppendCallback(() =>
        {
            image_FlyPig.SetActive(false);
            image_PigGoHeaven.SetActive(true);
            go_Tra_CloundGoHeaven.GetComponent<SwitchSprit>().switchSprit();
            go_Tra_CloundGoHeaven.GetComponent<DOTweenAnimation>().DOPlay();
        }).AppendInterval(1).AppendCallback(() =>
        {
            image_GoldBowl.SetActive(true);
        }).SetAutoKill(false).Pause();
        if (animing)
        {
            UIRoot.Instance.m_LoadingBG.raycastTarget = true;
            m_WindowGame.m_PointerTrans.DOPause();
#pragma warning disable CS0618 // 类型或成员已过时
            mainSeq.AppendCallback(() =>
            {
                tweener.Play();
            });
#pragma warning restore CS0618 // 类型或成员已过时
            return;
        }
        mainSeq.Kill(false);
        tweener.Play();
    }

    public void setGlodBowl()
    {
        // The bowl lands on the fake ready pose at 0.3 s and both are hidden. The light circle and
        // fear pose appear, and image_ClickFearFakeWukong starts taking clicks, which opens the
        // way to clickFearFakeWukong.
        DG.Tweening.Sequence tweener = DOTween.Sequence().AppendCallback(() =>
        {
            image_FlyGoldBowl.transform.DOMove(image_FakeWukongReady.transform.position, 0.3f);
        }).AppendInterval(0.3f).AppendCallback(() =>
        {
            image_FlyGoldBowl.SetActive(false);
            image_FakeWukongReady.SetActive(false);
            image_LightCircle.SetActive(true);
            image_FakeWukongFear.SetActive(true);
            image_ClickFearFakeWukong.raycastTarget = true;
        }).SetAutoKill(false).Pause();
        if (animing)
        {
            UIRoot.Instance.m_LoadingBG.raycastTarget = true;
            m_WindowGame.m_PointerTrans.DOPause();
#pragma warning disable CS0618 // 类型或成员已过时
            mainSeq.AppendCallback(() =>
            {
                tweener.Play();
            });
#pragma warning restore CS0618 // 类型或成员已过时
            return;
        }
        mainSeq.Kill(false);
        tweener.Play();
    }

    public void clickFearFakeWukong()
    {
        DG.Tweening.Sequence tweener = DOTween.Sequence().AppendCallback(() =>
        {
            go_Tra_CloundFightFakeWukong.GetComponent<SwitchSprit>().switchSprit();
            // Plays once here because its loop argument is false, unlike the looping fight sound
            // started in Awake.
            SoundManager.Instance.PlayEffect(SoundName.effect_fight, 1, false);
            image_MasterStopFight2.SetActive(false);
            image_LightCircle.SetActive(false);
        }).AppendInterval(2).AppendCallback(() =>
        {   
            // At 2 s the second master image returns, and the fake faint pose and the ball appear.
            image_FakeWukongFear.SetActive(false);
            image_MasterStopFight2.SetActive(true);
            image_FakeWukongFain.SetActive(true);
            image_Ball.SetActive(true);
            // Cleared before AddRange so a repeated call leaves one entry per component instead of
            // piling up duplicates.
            doTweenAnimationList.Clear();
            doTweenAnimationList.AddRange(image_Ball.GetComponents<DOTweenAnimation>());
            playAnimation();
        }).SetAutoKill(false).Pause();
        if (animing)
        {
            UIRoot.Instance.m_LoadingBG.raycastTarget = true;
            m_WindowGame.m_PointerTrans.DOPause();
#pragma warning disable CS0618 // 类型或成员已过时
            mainSeq.AppendCallback(() =>
            {
                tweener.Play();
            });
#pragma warning restore CS0618 // 类型或成员已过时
            return;
        }
        mainSeq.Kill(false);
        tweener.Play();
    }


    public void clickFakeWukongFaint()
    {
        // Failed and GetAchieve run at 0 s. The water attack starts at 0.3 s, the shake at 2.3 s
        // and the soul exit at 3.3 s.
        DG.Tweening.Sequence tweener = DOTween.Sequence().AppendCallback(() =>
        {
            Failed(0, 0, 5);
            GetAchieve(2);
            image_FlyBall.transform.DOMove(image_FakeWukongFain.transform.position, 0.3f);
        }).AppendInterval(0.3f).AppendCallback(() =>
        {
            SoundManager.Instance.PlayEffect(SoundName.effect_outWater, 1);
            image_FlyBall.SetActive(false);
            image_FakeWukongFain.SetActive(false);
            image_FakeWukongAttackLeft.SetActive(true);
            // SetLoops(-1, Restart) repeats the 1 second shake without end; this class keeps no
            // reference to the tween.
            image_FakeWukongAttackLeft.transform.DOShakePosition(1, new Vector3(2, 2, 2)).SetLoops(-1, LoopType.Restart);
            // The tween reads fillAmount when it starts and restarts from that value on each loop.
            // If fillAmount starts at 0, the water fills from 0 to 1 every second; if it starts at
            // 1, it stays full.
            DOTween.To(() => image_Water.fillAmount, x => image_Water.fillAmount = x, 1, 1).SetLoops(-1, LoopType.Restart);

        }).AppendInterval(2).AppendCallback(() =>
        {
            // Same shake and soul exit as clickWukongFaint1, shifted later by the 2 second water
            // interval.
            image_FlyWrench.SetActive(false);
            image_WukongFaint.transform.DOShakePosition(1, new Vector3(2, 2, 2));
        }).AppendInterval(1).AppendCallback(() =>
        {
            SoundManager.Instance.PlayEffect(SoundName.effect_dead, 1, false);
            go_Tra_WukongSoul.GetComponent<SwitchSprit>().switchSprit();
            go_Tra_WukongSoul.transform.DOLocalMoveY(2400, 8).SetEase(Ease.Linear);
            go_Tra_WukongSoul.transform.DOLocalMoveX(2000, 5).SetEase(Ease.InElastic);
        }).SetAutoKill(false).Pause();
        if (animing)
        {
            UIRoot.Instance.m_LoadingBG.raycastTarget = true;
            m_WindowGame.m_PointerTrans.DOPause();
#pragma warning disable CS0618 // 类型或成员已过时
            mainSeq.AppendCallback(() =>
            {
                tweener.Play();
            });
#pragma warning restore CS0618 // 类型或成员已过时
            return;
        }
        mainSeq.Kill(false);
        tweener.Play();
    }

    public void setGlodBowlForWukongLeft()
    {
        // Timeline: at 0 s Failed runs, the poses stop and the bowl flies to the left ready pose.
        // At 0.3 s the light circle and left fear pose show. At 1.1 s the right attack and looping
        // right water start. At 2.6 s the left faint pose shows, and at 4.1 s the left soul
        // leaves.
        DG.Tweening.Sequence tweener = DOTween.Sequence().AppendCallback(() =>
        {
            Failed(0, 0, 6);
            go_Tra_MasterStopFight.GetComponent<SwitchSprit>().Stop();
            image_WukongReadyLeft.GetComponent<DOTweenAnimation>().DOPause();
            image_WukongReadyRight.GetComponent<DOTweenAnimation>().DOPause();
            image_FlyGoldBowl.transform.DOMove(image_WukongReadyLeft.transform.position, 0.3f);
        }).AppendInterval(0.3f).AppendCallback(() =>
        {
            image_FlyGoldBowl.SetActive(false);
            image_LightCircle.SetActive(true);
            image_WukongReadyLeft.SetActive(false);
            image_WukongFearLeft.SetActive(true);
        }).AppendInterval(0.8f).AppendCallback(() =>
        {
            SoundManager.Instance.PlayEffect(SoundName.effect_outWater, 1);
            image_FakeWukongAttackRight.SetActive(true);
            image_WukongReadyRight.SetActive(false);
            // Same looping fill as in clickFakeWukongFaint, applied to the right-hand water image.
            DOTween.To(() => image_WaterRight.fillAmount, x => image_WaterRight.fillAmount = x, 1, 1).SetLoops(-1, LoopType.Restart);
        }).AppendInterval(1.5f).AppendCallback(() =>
        {

            image_WukongFaintLeft.SetActive(true);
            image_WukongFearLeft.SetActive(false);
        }).AppendInterval(1.5f).AppendCallback(() =>
        {
            SoundManager.Instance.PlayEffect(SoundName.effect_dead, 1, false);
            go_Tra_WukongSoulLeft.GetComponent<SwitchSprit>().switchSprit();
            go_Tra_WukongSoulLeft.transform.DOLocalMoveY(2400, 8).SetEase(Ease.Linear);
            go_Tra_WukongSoulLeft.transform.DOLocalMoveX(2000, 5).SetEase(Ease.InElastic);
        }).SetAutoKill(false).Pause();
        if (animing)
        {
            UIRoot.Instance.m_LoadingBG.raycastTarget = true;
            m_WindowGame.m_PointerTrans.DOPause();
#pragma warning disable CS0618 // 类型或成员已过时
            mainSeq.AppendCallback(() =>
            {
                tweener.Play();
            });
#pragma warning restore CS0618 // 类型或成员已过时
            return;
        }
        mainSeq.Kill(false);
        tweener.Play();
    }

    public void setGlodBowlForWukongRight()
    {
        // Mirror of the left handler on the same 0.3, 1.1, 2.6 and 4.1 s schedule: bowl to the
        // right ready pose, right light circle, left attack and water, then the right faint pose
        // and right soul.
        DG.Tweening.Sequence tweener = DOTween.Sequence().AppendCallback(() =>
        {
            Failed(0, 0, 6);
            go_Tra_MasterStopFight.GetComponent<SwitchSprit>().Stop();
            image_WukongReadyLeft.GetComponent<DOTweenAnimation>().DOPause();
            image_WukongReadyRight.GetComponent<DOTweenAnimation>().DOPause();
            image_FlyGoldBowl.transform.DOMove(image_WukongReadyRight.transform.position, 0.3f);
        }).AppendInterval(0.3f).AppendCallback(() =>
        {
            image_FlyGoldBowl.SetActive(false);
            image_LightCircleRight.SetActive(true);
            image_WukongReadyRight.SetActive(false);
            image_WukongFearRight.SetActive(true);
        }).AppendInterval(0.8f).AppendCallback(() =>
        {
            image_FakeWukongAttackLeft.SetActive(true);
            image_WukongReadyLeft.SetActive(false);
            DOTween.To(() => image_WaterLeft.fillAmount, x => image_WaterLeft.fillAmount = x, 1, 1).SetLoops(-1, LoopType.Restart);
        }).AppendInterval(1.5f).AppendCallback(() =>
        {
            image_WukongFaintRight.SetActive(true);
            image_WukongFearRight.SetActive(false);
        }).AppendInterval(1.5f).AppendCallback(() =>
        {
            SoundManager.Instance.PlayEffect(SoundName.effect_dead, 1, false);
            go_Tra_WukongSoulRight.GetComponent<SwitchSprit>().switchSprit();
            go_Tra_WukongSoulRight.transform.DOLocalMoveY(2400, 8).SetEase(Ease.Linear);
            go_Tra_WukongSoulRight.transform.DOLocalMoveX(2000, 5).SetEase(Ease.InElastic);
        }).SetAutoKill(false).Pause();
        if (animing)
        {
            UIRoot.Instance.m_LoadingBG.raycastTarget = true;
            m_WindowGame.m_PointerTrans.DOPause();
#pragma warning disable CS0618 // 类型或成员已过时
            mainSeq.AppendCallback(() =>
            {
                tweener.Play();
            });
#pragma warning restore CS0618 // 类型或成员已过时
            return;
        }
        mainSeq.Kill(false);
        tweener.Play();
    }
    public void throwWrench()
    {
        // Activated before each flight, so a throw shows even if the prop was inactive.
        go_Tra_Wrench.gameObject.SetActive(true);
        // Random.Range with int arguments returns an int with an exclusive upper bound, so Y is a
        // whole number from 200 to 499.
        float localY = Random.Range(200, 500);
        // Picks the side. A draw from 200..499 is compared by magnitude with a draw from
        // -500..-201. If the first is larger, a fresh X is drawn from 200..499; otherwise from
        // -500..-201. For example, 350 against -300 sends the prop right, 250 against -420 sends
        // it left, and a tie such as 300 against -300 sends it left.
        float localX = Mathf.Abs(Random.Range(200, 500)) > Mathf.Abs(Random.Range(-500, -200)) ? Random.Range(200, 500) : Random.Range(-500, -200);
        // Snapping to Vector3.zero when the 1.5 s move completes readies the prop for its next
        // throw 3 s later.
        go_Tra_Wrench.DOLocalMove(new Vector3(localX, localY, 0), 1.5f).OnComplete(() =>
        {
            go_Tra_Wrench.localPosition = Vector3.zero;
        });
        // FastBeyond360 with a 720 degree target gives two full turns over 1.6 s, so the spin runs
        // 0.1 s past the move and ends at the origin.
        go_Tra_Wrench.DOLocalRotate(new Vector3(0, 0, 720), 1.6f, RotateMode.FastBeyond360);
    }

    public void throwBaseballBat()
    {
        // Same flight as throwWrench for the bat, started 1 s later by its timer.
        go_Tra_BaseballBat.gameObject.SetActive(true);
        float localY = Random.Range(200, 500);
        float localX = Mathf.Abs(Random.Range(200, 500)) > Mathf.Abs(Random.Range(-500, -200)) ? Random.Range(200, 500) : Random.Range(-500, -200);
        go_Tra_BaseballBat.DOLocalMove(new Vector3(localX, localY, 0), 1.5f).OnComplete(() =>
        {
            go_Tra_BaseballBat.localPosition = Vector3.zero;
        });
        go_Tra_BaseballBat.DOLocalRotate(new Vector3(0, 0, 720), 1.6f, RotateMode.FastBeyond360);
    }
    public void throwWrench2()
    {
        // Same flight as throwWrench for the second wrench, started 2 s after the first.
        go_Tra_Wrench2.gameObject.SetActive(true);
        float localY = Random.Range(200, 500);
        float localX = Mathf.Abs(Random.Range(200, 500)) > Mathf.Abs(Random.Range(-500, -200)) ? Random.Range(200, 500) : Random.Range(-500, -200);
        go_Tra_Wrench2.DOLocalMove(new Vector3(localX, localY, 0), 1.5f).OnComplete(() =>
        {
            go_Tra_Wrench2.localPosition = Vector3.zero;
        });
        go_Tra_Wrench2.DOLocalRotate(new Vector3(0, 0, 720), 1.6f, RotateMode.FastBeyond360);
    }

    public void throwBaseballBat2()
    {
        // Same flight as throwWrench for the second bat; from 3 s on it launches together with the
        // first wrench.
        go_Tra_BaseballBat2.gameObject.SetActive(true);
        float localY = Random.Range(200, 500);
        float localX = Mathf.Abs(Random.Range(200, 500)) > Mathf.Abs(Random.Range(-500, -200)) ? Random.Range(200, 500) : Random.Range(-500, -200);
        go_Tra_BaseballBat2.DOLocalMove(new Vector3(localX, localY, 0), 1.5f).OnComplete(() =>
        {
            go_Tra_BaseballBat2.localPosition = Vector3.zero;
        });
        go_Tra_BaseballBat2.DOLocalRotate(new Vector3(0, 0, 720), 1.6f, RotateMode.FastBeyond360);
    }

    public void playAnimation()
    {
        // Plays each DOTweenAnimation collected in clickFearFakeWukong; an empty list does
        // nothing.
        foreach (DOTweenAnimation d in doTweenAnimationList)
        {
            d.DOPlay();
        }
    }
}
