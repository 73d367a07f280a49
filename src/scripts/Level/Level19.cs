/*
 * Drives the scripted scenes of one puzzle level. Each public handler answers a UI click by
 * building a DOTween sequence of callbacks and timed gaps. The sequence shows or hides images,
 * starts sprite cycles and sounds, and opens the next hotspots by turning on their raycastTarget;
 * some handlers end the level through Success or Failed and grant an achievement. Click counters
 * let one handler play a different scene on each press, and m_StepNow records how far the player
 * got. Nearly every handler ends the same way: while animing is set, it blocks input and queues
 * its sequence at the end of mainSeq; otherwise it kills mainSeq and plays its sequence at once.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Level script; m_StepNow, m_WindowGame, Success, Failed and GetAchieve are not declared here, so
/// they come from LevelBase.
/// </summary>
public class Level19 : LevelBase
{
    //-----------------------动画---------------------
    //动画组
    private Sequence mainSeq;
    //--动画用--
    private bool animing;
    //------------------------------------------------
    //------------------------------------------------
    private Window_Bag windowBag;
    #region 天空
    //点击云彩计数
    private int clickCloundCount;
    //天空
    public GameObject go_Tra_CloundInSky, go_Tra_CloundInSkyLeft, go_Tra_CloundInSkyRight, image_Chicken,image_Shop;
    #endregion

    #region 商店
    //包含的动画
    private List<DOTweenAnimation> doTweenAnimationList;
    //点击鸡笼的计数
    private int clickBaskteCount;
    //鸡笼
    public RectTransform image_Basket;
    /// <summary>
    /// The "Mark" objects are only ever switched on by the sequences below, to show a reaction once
    /// a scene step is reached.
    /// </summary>
    public GameObject image_ScorpionPick, image_KingSit, go_Tra_CloundFight, image_ScorpionRunMark, image_ScorpionPickMark, image_KingSitMark;
    /// <summary>
    /// Hotspots for the fight cloud; they stay unclickable until the basket scene turns their
    /// raycastTarget on in its last step.
    /// </summary>
    public Image image_ClickCloundFight1, image_ClickCloundFight2;
    public GameObject image_KingAndScorpion1, image_KingAndScorpion2, image_KingWinMark, image_ScorpionPoses, image_KingPoses;
    public GameObject go_Tra_Shop;
    #endregion

    #region 人物对战
    /// <summary>
    /// Hotspots on Wukong; clickCloundFight2 makes them clickable once the chicken has been thrown.
    /// </summary>
    public Image image_ClickWukong1, image_ClickWukong2;
    public GameObject go_Tra_WukongClound, go_Tra_Wukong, image_FlyClound, image_FlyChicken, image_FlyClothes, image_WukongClap, image_WukongStand;
    public Image image_ClickClound;
    public GameObject go_Tra_ScorpionRun;
    //sprite 时间计数器
    private float timeCount;
    public Image image_ClickBasket;
    public Image image_getChicken;
    public GameObject image_WukongMark;
    public Image image_SetClound;
    public GameObject image_ScorpionCatch;
    /// <summary>
    /// Holds the long shop scene built on the second basket click.
    /// </summary>
    public Sequence shopSquence;
    public DOTween timeDOTween;
    public Sequence kingLoseSquence;
    public Image image_ClickKing, image_ClickScorpion, image_ClickClound2;
    #endregion

    /// <summary>
    /// Starts the scorpion's run animation and sprite cycle as soon as the level loads. It also
    /// starts the basket's time limit.
    /// </summary>
    void Awake()
    {
        doTweenAnimationList = new List<DOTweenAnimation>();
        go_Tra_ScorpionRun.GetComponent<DOTweenAnimation>().DOPlay();
        go_Tra_ScorpionRun.GetComponent<SwitchSprit>().switchSprit();
        // Tweens timeCount from its default 0 to 1 over 23 s. On completion the basket stops
        // taking raycasts, so the basket can only be clicked during the first 23 seconds.
        DOTween.To(() => timeCount, x => timeCount = x, 1, 23f).OnComplete(() =>
        {
            image_ClickBasket.raycastTarget = false;
        });
    }

    void OnDisable()
    {
        // Kill(false) stops the sequence where it is, without jumping it to its end state.
        kingLoseSquence.Kill(false);
    }

    /// <summary>
    /// Each press raises the shared cloud counter and picks a scene. On the first press both side
    /// clouds play for 1 s and then pause, and image_ClickClound becomes clickable. The second
    /// press sets step 2, plays the clouds again and, after 1 s, opens image_ClickClound2 and the
    /// chicken hotspot. The third press hides the sky cloud and puts "L19Clound" in the bag at the
    /// cloud's screen position.
    /// </summary>
    public void clickClound()
    {
        ++clickCloundCount;
        windowBag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        Sequence tweener = null;
        // Sequences are built paused with autokill off, so the tail code below decides when they
        // start, and they survive after finishing.
        if (clickCloundCount == 1)
            tweener = DOTween.Sequence().AppendCallback(() =>
            {
                go_Tra_CloundInSkyRight.GetComponent<DOTweenAnimation>().DOPlay();
                go_Tra_CloundInSkyLeft.GetComponent<DOTweenAnimation>().DOPlay();
            }).AppendInterval(1f)
           .AppendCallback(() =>
           {
               go_Tra_CloundInSkyRight.GetComponent<DOTweenAnimation>().DOPause();
               go_Tra_CloundInSkyLeft.GetComponent<DOTweenAnimation>().DOPause();
               image_ClickClound.raycastTarget = true;
           }).SetAutoKill(false).Pause();
        else if (clickCloundCount == 2)
        {
            m_StepNow = 2;
            tweener = DOTween.Sequence().AppendCallback(() =>
            {
                go_Tra_CloundInSkyRight.GetComponent<DOTweenAnimation>().DOPlay();
                go_Tra_CloundInSkyLeft.GetComponent<DOTweenAnimation>().DOPlay();
            }).AppendInterval(1f)
           .AppendCallback(() =>
           {
               image_ClickClound2.raycastTarget = true;
               image_getChicken.raycastTarget = true;
           }).SetAutoKill(false).Pause();
        }
        else
        {
            go_Tra_CloundInSky.SetActive(false);
            windowBag.GetItem("L19Clound", true, go_Tra_CloundInSky.transform.position);
        }
        // Shared tail. If an animation is running, the loading background blocks further clicks,
        // the pointer hint pauses, and the new scene is queued behind it.
        if (animing)
        {
            UIRoot.Instance.m_LoadingBG.raycastTarget = true;
            m_WindowGame.m_PointerTrans.DOPause();
            // The appended callback fires only when mainSeq reaches its end, so the new scene
            // starts right after the current one.
            mainSeq.AppendCallback(() => { tweener.Play(); });
        }
        else
        {
            // With no animation running, any leftover mainSeq is stopped in place (not completed)
            // before the new scene plays.
            mainSeq.Kill(false);
            tweener.Play();
        }
    }
    //云彩-----------------新双击____第二次
    public void clickClound2()
    {
        ++clickCloundCount;
        windowBag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        Sequence tweener = null;
        if (clickCloundCount == 1)
            tweener = DOTween.Sequence().AppendCallback(() =>
            {
                go_Tra_CloundInSkyRight.GetComponent<DOTweenAnimation>().DOPlay();
                go_Tra_CloundInSkyLeft.GetComponent<DOTweenAnimation>().DOPlay();
            }).AppendInterval(1f)
           .AppendCallback(() =>
           {
               go_Tra_CloundInSkyRight.GetComponent<DOTweenAnimation>().DOPause();
               go_Tra_CloundInSkyLeft.GetComponent<DOTweenAnimation>().DOPause();
               image_ClickClound.raycastTarget = true;
           }).SetAutoKill(false).Pause();
        else if (clickCloundCount == 2)
            tweener = DOTween.Sequence().AppendCallback(() =>
            {
                go_Tra_CloundInSkyRight.GetComponent<DOTweenAnimation>().DOPlay();
                go_Tra_CloundInSkyLeft.GetComponent<DOTweenAnimation>().DOPlay();
            }).AppendInterval(1f)
           .AppendCallback(() =>
           {
               image_ClickClound.raycastTarget = true;
               image_getChicken.raycastTarget = true;
           }).SetAutoKill(false).Pause();
        else
        {
            go_Tra_CloundInSky.SetActive(false);
            windowBag.GetItem("L19Clound", true, go_Tra_CloundInSky.transform.position);
        }
        if (animing)
        {
            UIRoot.Instance.m_LoadingBG.raycastTarget = true;
            m_WindowGame.m_PointerTrans.DOPause();
            mainSeq.AppendCallback(() => { tweener.Play(); });
        }
        else
        {
            mainSeq.Kill(false);
            tweener.Play();
        }
    }

    //篮子
    public void clickBasket()
    {
        ++clickBaskteCount;
        windowBag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        Sequence tweener = null;
        if (clickBaskteCount == 2)
        {
            m_StepNow = 1;
            // Before the shop falls, the king, scorpion and set-cloud hotspots are disabled. The
            // shop's own DOTweenAnimation components are then loaded into the list and played
            // together with its path.
            shopSquence = DOTween.Sequence().AppendCallback(() =>//避免可以点击笼子服装掉落导致的不相关前置动效不播放
            {
                image_ClickKing.raycastTarget = false;
                image_ClickScorpion.raycastTarget = false;
                image_SetClound.raycastTarget = false;
                doTweenAnimationList.Clear();
                doTweenAnimationList.AddRange(image_Shop.GetComponents<DOTweenAnimation>());
                image_Shop.GetComponent<DOTweenPath>().DOPlay();
                playAnimation();
                SoundManager.Instance.PlayEffect(SoundName.effect_fly);
            })
            .AppendInterval(.5f)//延迟时间必须比（动画效果时间长，才能正常播放动画
            .AppendCallback(() =>
            {
                // With the 0.5 s gap before it, the next gap of path duration minus 0.5 s makes
                // the scorpion mark appear just as the shop's path ends. For example, a 2 s path
                // gives 0.5 + 1.5 = 2 s.
                SoundManager.Instance.PlayEffect(SoundName.effect_fall);
            }).AppendInterval(image_Shop.GetComponent<DOTweenPath>().duration - 0.5f)//-------动画效果时间
            .AppendCallback(() =>
            {
                image_ScorpionRunMark.SetActive(true);
            }).AppendInterval(.5f)
            .AppendCallback(() =>
            {
                // Swaps the list to the runner's animations and pauses them. The sprite cycle is
                // then restarted with a 0.2 s frame interval before the runner moves.
                doTweenAnimationList.Clear();
                doTweenAnimationList.AddRange(go_Tra_ScorpionRun.GetComponents<DOTweenAnimation>());
                stopAnimation();
                go_Tra_ScorpionRun.GetComponent<SwitchSprit>().Stop();
                go_Tra_ScorpionRun.GetComponent<SwitchSprit>().intervalTime = .2f;
                go_Tra_ScorpionRun.GetComponent<SwitchSprit>().switchSprit();
                // Moves the runner to local y -120 at 288 units per second. For example, a start
                // at y 168 is 288 units away, so the move takes 1 s. The gap after this callback
                // is worked out once, when the sequence is built, from the click-time position
                // minus 0.5 s; with y 168 the runner is replaced by image_ScorpionPick 0.5 s in.
                go_Tra_ScorpionRun.transform.DOLocalMoveY(-120f, Mathf.Abs(-120f - go_Tra_ScorpionRun.transform.localPosition.y) / 288f).SetEase(Ease.Linear);//两点移动中的运行时间计算 ,计算公式：y1-y2/速度=move时间
            }).AppendInterval(Mathf.Abs(-120f - go_Tra_ScorpionRun.transform.localPosition.y) / 288f - .5f)//延时时间的计算 ,计算公式：y1-y2/速度=move时间
            .AppendCallback(() =>
            {
                go_Tra_ScorpionRun.SetActive(false);
                image_ScorpionPick.SetActive(true);
            }).AppendInterval(.3F)
            .AppendCallback(() =>
            {
                image_KingSitMark.SetActive(true);
            }).AppendInterval(.3F)
            .AppendCallback(() =>
            {
                image_ScorpionPickMark.SetActive(true);
            }).AppendInterval(.5f)
            .AppendCallback(() =>
            {
                // Ends the shop scene. The sitting king and picking scorpion are hidden, the fight
                // cloud starts cycling with a looping fight sound, both fight hotspots open, and
                // the shop is hidden.
                image_KingSit.SetActive(false);
                image_ScorpionPick.SetActive(false);
                go_Tra_CloundFight.GetComponent<SwitchSprit>().switchSprit();
                SoundManager.Instance.PlayEffect(SoundName.effect_fight, true);
                image_ClickCloundFight1.raycastTarget = true;
                image_ClickCloundFight2.raycastTarget = true;
                go_Tra_Shop.SetActive(false);
            });
        }
        else if (clickBaskteCount == 1)
        {
            m_StepNow = 0;
            tweener = DOTween.Sequence().AppendCallback(() =>
            {//要等UI输出后再获取其position
                windowBag.GetItem("L19Clothes", true, image_Basket.transform.position);                
            }).SetAutoKill(false).Pause();
        }
        else return;
        if (animing)
        {
            UIRoot.Instance.m_LoadingBG.raycastTarget = true;
            m_WindowGame.m_PointerTrans.DOPause();
            mainSeq.AppendCallback(() => { tweener.Play(); });
        }
        else
        {
            mainSeq.Kill(false);
            tweener.Play();
        }
    }

    /// <summary>
    /// Losing branch with achievement 1. The fight stops and the king-and-scorpion image shows for
    /// 1 s, the fight then resumes for 1 s, and finally the scorpion's pose and Wukong's mark
    /// appear. The sequence is not paused, so it is never queued behind mainSeq the way other
    /// scenes are.
    /// </summary>
    public void clickCloundFight1()
    {
        windowBag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        DOTween.Sequence().AppendCallback(() =>
        {
            Failed(0, 0, 3.5f);
            GetAchieve(1);
            SoundManager.Instance.StopEffectLoop();
            go_Tra_CloundFight.GetComponent<SwitchSprit>().Stop();
            SoundManager.Instance.PlayEffect(SoundName.effect_aaaaaaa);
            image_KingAndScorpion1.SetActive(true);
            image_KingAndScorpion2.SetActive(false);
        }).AppendInterval(1f).AppendCallback(() =>
        {
            image_KingAndScorpion1.SetActive(false);
            go_Tra_CloundFight.GetComponent<SwitchSprit>().switchSprit();
            SoundManager.Instance.PlayEffect(SoundName.effect_fight, true);
        }).AppendInterval(1f).AppendCallback(() =>
        {
            SoundManager.Instance.StopEffectLoop();
            go_Tra_CloundFight.GetComponent<SwitchSprit>().Stop();
            image_ScorpionPoses.SetActive(true);
            SoundManager.Instance.PlayEffect(SoundName.effect_selfConsciousStand);
        }).AppendInterval(.5f).AppendCallback(() =>
        {
            image_WukongMark.SetActive(true);
        });
        if (animing)
        {
            UIRoot.Instance.m_LoadingBG.raycastTarget = true;
            m_WindowGame.m_PointerTrans.DOPause();
        }
        else
        {
            mainSeq.Kill(false);
        }
    }

    /// <summary>
    /// Takes the chicken out of the bag and flies its image onto the fight over 0.3 s. The fight
    /// then stops, the king and scorpion are shown, and both Wukong hotspots open.
    /// </summary>
    public void clickCloundFight2()
    {
        windowBag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        Sequence tweener = DOTween.Sequence().AppendCallback(() =>
        {
            windowBag.DeleteItem("L19Chicken");
            image_FlyChicken.transform.DOMove(image_ClickCloundFight1.transform.position, 0.3f);
        }).AppendInterval(.3f).AppendCallback(() =>
        {
            SoundManager.Instance.StopEffectLoop();
            image_FlyChicken.SetActive(false);
            go_Tra_CloundFight.GetComponent<SwitchSprit>().Stop();
            SoundManager.Instance.PlayEffect(SoundName.effect_selfConsciousStand);
            image_KingAndScorpion2.SetActive(true);
            image_ClickWukong1.raycastTarget = true;
            image_ClickWukong2.raycastTarget = true;
        }).SetAutoKill(false).Pause();
        if (animing)
        {
            UIRoot.Instance.m_LoadingBG.raycastTarget = true;
            m_WindowGame.m_PointerTrans.DOPause();
            mainSeq.AppendCallback(() => { tweener.Play(); });
        }
        else
        {
            mainSeq.Kill(false);
            tweener.Play();
        }
    }

    /// <summary>
    /// The only winning branch: Success with achievement 0. The cloud image flies to Wukong in 0.3
    /// s, then his cloud sprites and his animation start.
    /// </summary>
    public void clickWukong1()
    {
        windowBag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        Sequence tweener = DOTween.Sequence().AppendCallback(() =>
        {
            Success(1, 1, 3f);
            GetAchieve(0);
            image_FlyClound.transform.DOMove(go_Tra_Wukong.transform.position, 0.3f);
        }).AppendInterval(0.3f).AppendCallback(() =>
        {
            image_FlyClound.SetActive(false);
            go_Tra_WukongClound.GetComponent<SwitchSprit>().switchSprit();
            go_Tra_Wukong.GetComponent<DOTweenAnimation>().DOPlay();
        }).SetAutoKill(false).Pause();
        if (animing)
        {
            UIRoot.Instance.m_LoadingBG.raycastTarget = true;
            m_WindowGame.m_PointerTrans.DOPause();
            mainSeq.AppendCallback(() => { tweener.Play(); });
        }
        else
        {
            mainSeq.Kill(false);
            tweener.Play();
        }
    }

    /// <summary>
    /// Losing branch with achievement 2. The clothes fly to Wukong, he claps, the king's win mark
    /// shows for 0.5 s, and the fight runs 1 s more. Then the king's pose and Wukong's mark appear,
    /// about 2.6 s after the click.
    /// </summary>
    public void clickWukong2()
    {
        windowBag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        Sequence tweener = DOTween.Sequence().AppendCallback(() =>
        {
            Failed(0, 0, 3.5f);
            GetAchieve(2);
            image_FlyClothes.transform.DOMove(go_Tra_Wukong.transform.position, 0.3f);
        }).AppendInterval(0.3f).AppendCallback(() =>
        {
            image_FlyClothes.SetActive(false);
            image_WukongClap.SetActive(true);
            image_WukongStand.SetActive(false);
        }).AppendInterval(.3f).AppendCallback(() =>
        {
            image_KingWinMark.SetActive(true);
        }).AppendInterval(.5f).AppendCallback(() =>
        {
            image_KingWinMark.SetActive(false);
            go_Tra_CloundFight.GetComponent<SwitchSprit>().switchSprit();
            image_KingAndScorpion2.SetActive(false);
            SoundManager.Instance.PlayEffect(SoundName.effect_fight, true);
        }).AppendInterval(1f).AppendCallback(() =>
        { 
            go_Tra_CloundFight.GetComponent<SwitchSprit>().Stop();
            SoundManager.Instance.StopEffectLoop();
            image_KingPoses.SetActive(true);
            SoundManager.Instance.PlayEffect(SoundName.effect_selfConsciousStand);
        }).AppendInterval(.5F).AppendCallback(() =>
        { 
            image_WukongMark.SetActive(true);
        }).SetAutoKill(false).Pause();
        if (animing)
        {
            UIRoot.Instance.m_LoadingBG.raycastTarget = true;
            m_WindowGame.m_PointerTrans.DOPause();
            mainSeq.AppendCallback(() => { tweener.Play(); });
        }
        else
        {
            mainSeq.Kill(false);
            tweener.Play();
        }
    }

    /// <summary>
    /// Failure at 1.5 s. The king's sit mark shows first; 1 s later the sitting king is replaced by
    /// his pose.
    /// </summary>
    public void gameOver()
    {
        Sequence tweener = DOTween.Sequence().AppendCallback(() =>
        {
            Failed(0, 0, 1.5f);
            image_KingSitMark.SetActive(true);
        }).AppendInterval(1.0F).AppendCallback(() =>
        {
            image_KingSit.SetActive(false);
            image_KingPoses.SetActive(true);
            SoundManager.Instance.PlayEffect(SoundName.effect_selfConsciousStand);
        }).SetAutoKill(false).Pause();
        if (animing)
        {
            UIRoot.Instance.m_LoadingBG.raycastTarget = true;
            m_WindowGame.m_PointerTrans.DOPause();
            mainSeq.AppendCallback(() => { tweener.Play(); });
        }
        else
        {
            mainSeq.Kill(false);
            tweener.Play();
        }
    }

    /// <summary>
    /// Starts like clickWukong1 but fails, with achievement 1. After the flight, Wukong rides off,
    /// the scorpion mark shows at 0.5 s and Wukong pauses with his mark at 1.3 s. At 2.1 s Wukong
    /// and the runner are hidden and the caught scorpion takes the runner's place.
    /// </summary>
    public void setClound()
    {
        Sequence tweener = DOTween.Sequence().AppendCallback(() =>
        {
            Failed(0, 0, 3f);
            GetAchieve(1);
            image_FlyClound.transform.DOMove(go_Tra_Wukong.transform.position, 0.3f);
        }).AppendInterval(0.3f).AppendCallback(() =>
        {
            image_FlyClound.SetActive(false);
            go_Tra_WukongClound.GetComponent<SwitchSprit>().switchSprit();
            go_Tra_Wukong.GetComponent<DOTweenAnimation>().DOPlay();
        }).AppendInterval(.5f).AppendCallback(() =>
        {
            image_ScorpionRunMark.SetActive(true);
        }).AppendInterval(.8f).AppendCallback(() =>
        {
            go_Tra_Wukong.GetComponent<DOTweenAnimation>().DOPause();
            image_WukongMark.SetActive(true);
        }).AppendInterval(.8f).AppendCallback(() =>
        {
            go_Tra_Wukong.SetActive(false);
            go_Tra_ScorpionRun.SetActive(false);
            // The runner's transform can still be read after SetActive(false), so the caught image
            // lands exactly where the runner stopped.
            image_ScorpionCatch.transform.localPosition = go_Tra_ScorpionRun.transform.localPosition;
            image_ScorpionCatch.SetActive(true);
        }).SetAutoKill(false).Pause();
        if (animing)
        {
            UIRoot.Instance.m_LoadingBG.raycastTarget = true;
            m_WindowGame.m_PointerTrans.DOPause();
            mainSeq.AppendCallback(() => { tweener.Play(); });
        }
        else
        {
            mainSeq.Kill(false);
            tweener.Play();
        }
    }

    /// <summary>
    /// Failure with achievement 2. The king's mark shows, Wukong's mark follows at 0.3 s, and at
    /// 0.8 s the sitting king becomes his pose.
    /// </summary>
    public void clickKing()
    {
        Sequence tweener = DOTween.Sequence().AppendCallback(() =>
        {
            Failed(0, 0, 2.5f);
            GetAchieve(2);
            image_KingSitMark.SetActive(true);

        }).AppendInterval(0.3f).AppendCallback(() =>
        {
            image_WukongMark.SetActive(true);
        }).AppendInterval(.5f).AppendCallback(() =>
        {
            image_KingSit.SetActive(false);
            image_KingPoses.SetActive(true);
            SoundManager.Instance.PlayEffect(SoundName.effect_selfConsciousStand);
        }).SetAutoKill(false).Pause();
        if (animing)
        {
            UIRoot.Instance.m_LoadingBG.raycastTarget = true;
            m_WindowGame.m_PointerTrans.DOPause();
            mainSeq.AppendCallback(() => { tweener.Play(); });
        }
        else
        {
            mainSeq.Kill(false);
            tweener.Play();
        }
    }

    /// <summary>
    /// Failure with achievement 1. The scorpion's mark shows, Wukong's mark follows at 0.3 s, and
    /// at 0.8 s the runner is swapped for the scorpion's pose.
    /// </summary>
    public void clickScorpion()
    {
        Sequence tweener = DOTween.Sequence().AppendCallback(() =>
        {
            Failed(0, 0, 2.5f);
            GetAchieve(1);
            image_ScorpionRunMark.SetActive(true);
        }).AppendInterval(0.3f).AppendCallback(() =>
        {
            image_WukongMark.SetActive(true);
        }).AppendInterval(.5f).AppendCallback(() =>
        {
            go_Tra_ScorpionRun.SetActive(false);
            image_ScorpionPoses.SetActive(true);
            SoundManager.Instance.PlayEffect(SoundName.effect_selfConsciousStand);
        }).SetAutoKill(false).Pause();
        if (animing)
        {
            UIRoot.Instance.m_LoadingBG.raycastTarget = true;
            m_WindowGame.m_PointerTrans.DOPause();
            mainSeq.AppendCallback(() => { tweener.Play(); });
        }
        else
        {
            mainSeq.Kill(false);
            tweener.Play();
        }
    }

    //所有的Animation动画页面都不建议使用autoPlay去自动播放动画,而是使用代码让其播放动画
    
    //--------------▷单个动画不够，则用此方法制作一组 动画并播放--------◁
    public void playAnimation()
    {
        // Plays whatever the list holds when called. Callers clear and refill doTweenAnimationList
        // first, as clickBasket does.
        foreach (DOTweenAnimation d in doTweenAnimationList)
        {
            d.DOPlay();
        }
    }

    //-----------▷动画停不下来，则播放动画前先停止一下动画片段，再播放目标动画◁-------
    public void stopAnimation()
    {
        foreach (DOTweenAnimation d in doTweenAnimationList)
        {
            // Pauses rather than kills, so the same components can be played again later with
            // DOPlay.
            d.DOPause();
        }
    }
}
