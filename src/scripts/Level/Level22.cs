/*
 * Plays the scripted reactions of one puzzle level. Each public handler builds a paused DOTween
 * sequence of timed callbacks that switch scene objects on and off, fly item images onto their
 * targets, play sounds, and report success or failure along with an achievement index. Every
 * handler then either queues its sequence onto the end of mainSeq while animing is true, blocking
 * input and pausing the pointer meanwhile, or kills mainSeq uncompleted and plays straight away.
 * setWukong sets isOnWukong before calling gameOver, and gameOver uses that flag to choose the
 * winning or the losing ending.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class Level22 : LevelBase
{
    /// <summary>
    /// Sequence the handlers defer to: they append their own sequence to its end while animing is
    /// true, and otherwise kill it.
    /// </summary>
    private Sequence mainSeq;
    private bool animing;
    private Window_Bag windowBag;
    /// <summary>
    /// Filled by clickGoldCover1 with every DOTweenAnimation on image_GoldCover1 and played by
    /// playAnimation.
    /// </summary>
    private List<DOTweenAnimation> doTweenAnimationList;

    public GameObject image_FlySpiritStick;
    public GameObject image_GoldCover1;
    public GameObject image_GoldCover3;
    public GameObject go_Tra_WukongSoul;

    public GameObject go_Tra_MonsterRun;

    public GameObject image_HorseStand;
    public GameObject image_MyLittlePony;
    public GameObject image_FlyMyLittlePony;

    public GameObject image_GoldCover2;
    public GameObject image_WukongInit;
    public GameObject image_WukongStand;



    public GameObject image_FlyTimeCloth;
    public GameObject image_TimeCloth;

    public GameObject image_WatermelonDead;
    public GameObject image_WatermelonSmall;
    public GameObject image_WatermelonBig;

    public GameObject image_FlyWukong;

    public GameObject image_MonsterMark;

    /// <summary>
    /// Stays false unless setWukong has run, so a direct gameOver call takes the losing branch.
    /// </summary>
    private bool isOnWukong;

    public GameObject image_AllBlack;
    public GameObject go_Tra_AllPeople;
    public GameObject go_Tra_GoldCover;
    public GameObject image_AllBind;

    public GameObject go_Tra_MonsterEat;
    public GameObject image_MonsterEat3;

    private DOTweenPath dOTweenPath;
    public GameObject image_MonsterRun;

    void Awake()
    {
        // The running-monster sprite cycle starts as soon as the level wakes, before any handler
        // runs.
        go_Tra_MonsterRun.GetComponent<SwitchSprit>().switchSprit();
        doTweenAnimationList = new List<DOTweenAnimation>();
        dOTweenPath = go_Tra_MonsterRun.GetComponent<DOTweenPath>();
    }

    /// <summary>
    /// 坚棒使用---1
    /// </summary>
    public void clickGoldCover1()
    {
        // Looked up again on each call because the first callback needs it to remove the used
        // item.
        windowBag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        // Timeline from Play: at 0s the failure is reported and the stick starts flying, at 0.3s
        // the stick hides and the cover animations start, at 2.3s cover 1 is swapped for cover 3,
        // and at 3.3s the crush sounds play and the soul drifts away.
        var tweener = DOTween.Sequence().AppendCallback(() =>
        {
            Failed(0, 0, 5);
            GetAchieve(1);
            windowBag.DeleteItem("L22SpiritStick");
            image_FlySpiritStick.transform.DOMove(image_GoldCover1.transform.position, 0.3f);
        }).AppendInterval(0.3f).AppendCallback(() =>
        {
            image_FlySpiritStick.SetActive(false);
            // Cleared first so that repeated calls do not add the same components twice.
            doTweenAnimationList.Clear();
            doTweenAnimationList.AddRange(image_GoldCover1.GetComponents<DOTweenAnimation>());
            playAnimation();
        })
        .AppendInterval(2f).AppendCallback(() =>
        {
            image_GoldCover1.SetActive(false);
            image_GoldCover3.SetActive(true);
            image_GoldCover3.GetComponent<DOTweenAnimation>().DOPlay();
        }).AppendInterval(1).AppendCallback(() =>
        {
            SoundManager.Instance.PlayEffect(SoundName.effect_crush);
            SoundManager.Instance.PlayEffect(SoundName.effect_dead);
            go_Tra_WukongSoul.GetComponent<SwitchSprit>().switchSprit();
            go_Tra_WukongSoul.transform.DOLocalMoveY(800, 4).SetEase(Ease.Linear);
            go_Tra_WukongSoul.transform.DOLocalMoveX(10000, 10).SetEase(Ease.InElastic);
        }).SetAutoKill(false).Pause();
        // While animing, the pointer is paused, the loading background catches raycasts to block
        // clicks, and the sequence starts only after mainSeq reaches its end.
        if (animing)
        {
            UIRoot.Instance.m_LoadingBG.raycastTarget = true;
            m_WindowGame.m_PointerTrans.DOPause();
            mainSeq.AppendCallback(() => { tweener.Play(); });
        }
        else
        {
            // Killing without completing stops mainSeq where it is instead of jumping it to its
            // end state.
            mainSeq.Kill(false);
            tweener.Play();
        }
    }

    /// <summary>
    /// 坚棒使用---2
    /// </summary>
    public void clickGoldCover2()
    {
        windowBag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        // Timeline: the pony flies for 0.3s, cover 2 then replaces cover 1, and Wukong stands half
        // of cover 2's animation duration later. For a 1s animation that gives 0.3 + 0.5 = 0.8s
        // after Play.
        var tweener = DOTween.Sequence().AppendCallback(() =>
        {
            windowBag.DeleteItem("L22MyLittlePony");
            // The target is GoldCover1's position, which is hidden and replaced by GoldCover2 at
            // the same moment the pony arrives.
            image_FlyMyLittlePony.transform.DOMove(image_GoldCover1.transform.position, 0.3f);
        }).AppendInterval(0.3f).AppendCallback(() =>
        {
            SoundManager.Instance.PlayEffect(SoundName.effect_dang);
            image_FlyMyLittlePony.SetActive(false);
            image_GoldCover1.SetActive(false);
            image_GoldCover2.SetActive(true);
            image_GoldCover2.GetComponent<DOTweenAnimation>().DOPlay();
        }).AppendInterval(image_GoldCover2.GetComponent<DOTweenAnimation>().duration / 2).AppendCallback(() =>
        {
            image_WukongInit.SetActive(false);
            image_WukongStand.SetActive(true);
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

    public void setSpiritStickForHrose()
    {
        // After a 0.3s flight the standing horse is replaced by the pony image.
        var tweener = DOTween.Sequence().AppendCallback(() =>
        {
            image_FlySpiritStick.transform.DOMove(image_HorseStand.transform.position, 0.3f);
        }).AppendInterval(0.3f).AppendCallback(() =>
        {
            image_FlySpiritStick.SetActive(false);
            image_HorseStand.SetActive(false);
            image_MyLittlePony.SetActive(true);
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

    public void setTimeCloth()
    {
        var tweener = DOTween.Sequence().AppendCallback(() =>
        {
            // The cloth flies to the small watermelon and is shown in place there after 0.3s.
            image_FlyTimeCloth.transform.DOMove(image_WatermelonSmall.transform.position, 0.3f);
        }).AppendInterval(0.3f).AppendCallback(() =>
        {
            image_FlyTimeCloth.SetActive(false);
            image_TimeCloth.SetActive(true);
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

    public void setWukong()
    {
        var tweener = DOTween.Sequence().AppendCallback(() =>
        {
            // The flying Wukong lands on the dead watermelon, which becomes the big one 0.3s
            // later.
            image_FlyWukong.transform.DOMove(image_WatermelonDead.transform.position, 0.3f);
        }).AppendInterval(0.3f).AppendCallback(() =>
        {
            image_FlyWukong.SetActive(false);
            image_WatermelonDead.SetActive(false);
            image_WatermelonBig.SetActive(true);
            // Set before gameOver so the winning branch is chosen. gameOver's own sequence then
            // goes through the same animing check at that moment.
            isOnWukong = true;
            gameOver();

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

    public void gameOver()
    {
        if (isOnWukong)
        {
            // Winning timeline: at 0s success is reported and the monster's sprite, tween and path
            // are stopped, at 0.8s the running group is swapped for a still image, and at 1.6s the
            // eating loop starts.
            var tweener = DOTween.Sequence().AppendCallback(() =>
            {
                Success(1, 1, 7);
                GetAchieve(0);
                go_Tra_MonsterRun.GetComponent<SwitchSprit>().Stop();
                go_Tra_MonsterRun.GetComponent<DOTweenAnimation>().DOPause();
                go_Tra_MonsterRun.GetComponent<DOTweenPath>().DOPause();
                image_MonsterMark.SetActive(true);
            }).AppendInterval(0.8f).AppendCallback(() =>
            {
                go_Tra_MonsterRun.SetActive(false);
                image_MonsterRun.SetActive(true);
            }).AppendInterval(0.8f).AppendCallback(() =>
            {
                image_WatermelonBig.SetActive(false);
                image_MonsterRun.SetActive(false);
                go_Tra_MonsterEat.GetComponent<SwitchSprit>().switchSprit();
                SoundManager.Instance.PlayEffect(SoundName.effect_eatFruit, true);
            }).AppendInterval(go_Tra_MonsterEat.GetComponent<SwitchSprit>().swicthTime).AppendCallback(() =>
            {
                SoundManager.Instance.StopEffectLoop();
                SoundManager.Instance.PlayEffect(SoundName.effect_emesis);
                SoundManager.Instance.PlayEffect(SoundName.effect_masterSuccess);
                image_MonsterEat3.SetActive(true);
                image_MonsterEat3.GetComponent<DOTweenAnimation>().DOPlay();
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
        else
        {
            // Losing timeline: at 0s failure is reported and the monster is marked, at 1s the
            // screen goes black and the scene groups are hidden, and at 2.5s the black is replaced
            // by the bound image.
            var tweener = DOTween.Sequence().AppendCallback(() =>
            {
                Failed(0, 0, 3.5f);
                GetAchieve(2);
                go_Tra_MonsterRun.GetComponent<SwitchSprit>().Stop();
                image_MonsterMark.SetActive(true);
                SoundManager.Instance.PlayEffect(SoundName.effect_xiadao);
            }).AppendInterval(1).AppendCallback(() =>
            {
                image_AllBlack.SetActive(true);
                go_Tra_GoldCover.SetActive(false);
                go_Tra_AllPeople.SetActive(false);
                go_Tra_MonsterRun.SetActive(false);
                SoundManager.Instance.PlayEffect(SoundName.effect_fight);
            }).AppendInterval(1.5f).AppendCallback(() =>
            {
                image_AllBlack.SetActive(false);
                image_AllBind.SetActive(true);
                SoundManager.Instance.PlayEffect(SoundName.effect_masterAwkward);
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
    }

    public void clickTimeCloth()
    {
        // There are no intervals here, so the small watermelon is replaced by the dead one within
        // the same callback that starts the cloth animation.
        var tweener = DOTween.Sequence().AppendCallback(() =>
        {
            image_WatermelonSmall.SetActive(false);
            image_TimeCloth.GetComponent<DOTweenAnimation>().DOPlay();
            image_WatermelonDead.SetActive(true);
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
    /// 播放带条件的动画
    /// </summary>
    public void playAnimation()
    {
        // Plays whatever the list holds at call time. Before clickGoldCover1 fills it, the list is
        // empty and nothing plays.
        foreach (DOTweenAnimation item in doTweenAnimationList)
        {
            item.DOPlay();
        }
    }
}
