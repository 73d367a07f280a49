/*
 * Drives a level's scripted scenes. Each click handler and setBead builds a paused DOTween
 * sequence of timed callbacks that toggle objects, play DOTweenAnimation components, start or stop
 * sounds, and call Success or Failed with an achievement index. Each of these handlers then does
 * one of two things: when animing is set, it queues its sequence behind mainSeq; otherwise it
 * kills mainSeq and plays the sequence at once. setBead sets isOnBead, which the tornado step of
 * clickPrincess2 reads to decide whether the level fails. doTweenAnimationList is a shared scratch
 * list that playAnimation plays; callers clear and refill it right before each call.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Level21 : LevelBase
{
    /// <summary>
    /// Sequence that handler sequences are queued behind while animing is set; otherwise it is
    /// killed before a handler plays its own.
    /// </summary>
    private Sequence mainSeq;
    private bool animing;
    private Window_Bag windowBag;

    //文件夹1
    public GameObject go_Tra_PrincessAndReadBoy;
    public GameObject image_Fearburn;
    public GameObject go_Tra_PrincessClound;
    public GameObject go_Tra_ShaSoul;
    public GameObject go_Tra_PigSoul;
    public GameObject go_Tra_WukongSoul;
    public GameObject go_Tra_MasterSoul;
    public GameObject go_Tra_HorseSoul;
    public GameObject[] go_Tra_Fear;
    public GameObject[] image_Raindrop;
    float rainSpeed;

    //文件夹2
    public GameObject image_FlyGod;
    public GameObject image_FlyFan;
    public GameObject image_FlyBead;
    public GameObject image_FlyRedBoy;
    public RectTransform godFlyPoint;
    public RectTransform fanFlyPoint;
    public RectTransform beadFlyPoint;
    public RectTransform redBoyFlyPoint;
    /// <summary>
    /// Set only from setBead's sequence and read when clickPrincess2 checks for failure.
    /// </summary>
    private bool isOnBead;
    public GameObject image_PrincessNormal;
    public GameObject image_PrincessHug;
    public GameObject image_RedBoyHug;
    public GameObject go_Tra_PrincessAwkward;
    public GameObject image_Fan;
    public GameObject go_Tra_Tornado;

    //集合
    public GameObject[] allPeople;

    /// <summary>
    /// Scratch list for playAnimation; it is cleared and refilled before each use, so its contents
    /// matter only right before a call.
    /// </summary>
    private List<DOTweenAnimation> doTweenAnimationList;

    public GameObject image_Fan1;
    public UnityEngine.UI.Image image_GetBead;
    public GameObject image_Bead;
    public UnityEngine.UI.Image image_BeadArea;
    public UnityEngine.UI.Image image_GetFan;
    public UnityEngine.UI.Image[] go_Tra_Wind;
    #region 初始化

    /// <summary>
    /// Starts the looping fire effect and switches each fear object's sprite once at load; the list
    /// is created here so the handlers can fill it.
    /// </summary>
    private void Awake()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_fire, true);
        foreach(GameObject f in go_Tra_Fear){
            f.GetComponent<SwitchSprit>().switchSprit();
        }
        doTweenAnimationList = new List<DOTweenAnimation>();
    }
    #endregion

    #region 第一个场景
    public void clickPrincess1()
    {
        windowBag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        // Built paused and with auto-kill off so it can wait for mainSeq or be started below. The
        // interval is read from the animation's duration when the sequence is built, so the fire
        // burn starts as the princess-and-boy animation ends.
        Sequence tweener = DOTween.Sequence().AppendCallback(() =>
          {
              //需要做的动画
              Failed(0, 0, 5f, null);
              GetAchieve(1);
              go_Tra_PrincessAndReadBoy.GetComponent<DOTweenAnimation>().DOPlay();
              go_Tra_PrincessClound.GetComponent<SwitchSprit>().switchSprit();
          }).AppendInterval(go_Tra_PrincessAndReadBoy.GetComponent<DOTweenAnimation>().duration).AppendCallback(() =>
            {
                SoundManager.Instance.PlayEffect(SoundName.effect_strongFire);
                image_Fearburn.GetComponent<DOTweenAnimation>().DOPlay();
            }).SetAutoKill(false).Pause();
        // While animing is set, input is blocked through the loading background's raycastTarget
        // and pointer tweens pause. This sequence then starts only after everything already in
        // mainSeq.
        if (animing)
        {
            UIRoot.Instance.m_LoadingBG.raycastTarget = true;
            m_WindowGame.m_PointerTrans.DOPause();

            mainSeq.AppendCallback(() =>
           {
               tweener.Play();
           });
        }
        else
        {
            // With nothing to wait for, any running main sequence is dropped and this one starts
            // now.
            mainSeq.Kill();
            tweener.Play();
        }
    }
    #endregion
    #region 第二个场景
    public void clickPrincess2()
    {
        windowBag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        // The 0.3 s move matches the 0.3 s interval, so the fan and hug swap happens as the red
        // boy arrives.
        Sequence tweener = DOTween.Sequence().AppendCallback(() =>
        {
            //需要做的动画
            image_FlyRedBoy.transform.DOMove(redBoyFlyPoint.position, 0.3f);
        }).AppendInterval(0.3f).AppendCallback(() =>
        {
            image_Fan1.SetActive(false);
            image_Fan.SetActive(true);
            image_FlyRedBoy.SetActive(false);

            image_RedBoyHug.SetActive(true);
            image_PrincessHug.SetActive(true);
            image_PrincessNormal.SetActive(false);
            // Cleared first so only the fan's animations play, not ones left from an earlier step.
            doTweenAnimationList.Clear();
            doTweenAnimationList.AddRange(image_Fan.GetComponents<DOTweenAnimation>());
            playAnimation();
        }).AppendInterval(0.8f).AppendCallback(() =>
        {
            image_PrincessHug.SetActive(false);
            go_Tra_PrincessAwkward.GetComponent<SwitchSprit>().switchSprit();
        }).AppendInterval(1f).AppendCallback(() =>
        {
            doTweenAnimationList.Clear();
            doTweenAnimationList.AddRange(go_Tra_Tornado.GetComponents<DOTweenAnimation>());
            playAnimation();
            go_Tra_Tornado.GetComponent<SwitchSprit>().switchSprit();
            image_GetFan.raycastTarget = true;
            SoundManager.Instance.PlayEffect(SoundName.effect_wind2);
        }).AppendInterval(go_Tra_Tornado.GetComponent<DOTweenAnimation>().duration / 2).AppendCallback(() =>
        {
            // isOnBead is read here, half the tornado duration after the tornado starts (for a 2 s
            // tornado, 1 s later). setBead's sequence must have begun before this point to avoid
            // failing.
            if (!isOnBead)
            {
                Failed(0, 0, 3f, null);
                GetAchieve(2);
                foreach (GameObject g in allPeople)
                {
                    // Cleared per person so each pass plays only that person's animations.
                    doTweenAnimationList.Clear();
                    doTweenAnimationList.AddRange(g.GetComponents<DOTweenAnimation>());
                    playAnimation();
                }
            }
        }).SetAutoKill(false).Pause();
        if (animing)
        {
            UIRoot.Instance.m_LoadingBG.raycastTarget = true;
            m_WindowGame.m_PointerTrans.DOPause();

            mainSeq.AppendCallback(() =>
            {
                tweener.Play();
            });
        }
        else
        {
            mainSeq.Kill();
            tweener.Play();
        }
    }
    #endregion
    #region 第三个场景
    public void clickMountain1()
    {
        windowBag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        // Timeline: a 0.3 s flight, then rain and fear animations. The loop sound stops 1 s later,
        // the fear animations reverse 2.1 s after that, and the fire loop restarts 2.1 s later,
        // 5.5 s in all.
        Sequence tweener = DOTween.Sequence().AppendCallback(() =>
        {
            //需要做的动画
            image_FlyGod.transform.DOMove(godFlyPoint.position, 0.3f);
        }).AppendInterval(0.3f).AppendCallback(() =>
        {
            image_GetBead.raycastTarget = true;
            image_FlyGod.SetActive(false);
            SoundManager.Instance.PlayEffect(SoundName.effect_outWater);
            fallRaindrop();
            foreach (GameObject g in go_Tra_Fear)
            {
                g.GetComponent<DOTweenAnimation>().DOPlay();
            }
        }).AppendInterval(1f).AppendCallback(() =>
        {
            SoundManager.Instance.StopEffectLoop();
        }).AppendInterval(2.1f).AppendCallback(() =>
        {
            SoundManager.Instance.StopEffect();
            foreach (GameObject g in go_Tra_Fear)
            {
                g.GetComponent<DOTweenAnimation>().DOPlayBackwards();
            }
        }).AppendInterval(2.1f).AppendCallback(() =>
        {
            SoundManager.Instance.PlayEffect(SoundName.effect_fire, true);
        }).SetAutoKill(false).Pause();
        if (animing)
        {
            UIRoot.Instance.m_LoadingBG.raycastTarget = true;
            m_WindowGame.m_PointerTrans.DOPause();

            mainSeq.AppendCallback(() =>
            {
                tweener.Play();
            });
        }
        else
        {
            mainSeq.Kill();
            tweener.Play();
        }
    }
    public void clickMountain2()
    {
        windowBag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        // Success and achievement 0 come first; the wind and the fear shrink start 0.3 s later.
        Sequence tweener = DOTween.Sequence().AppendCallback(() =>
        {
            //需要做的动画
            Success(1, 1, 3.5f, null);
            GetAchieve(0);
        }).AppendInterval(0.3f).AppendCallback(() =>
        {
            foreach (UnityEngine.UI.Image image in go_Tra_Wind)
            {
                // Restart loops forever, so each wind image refills every second from the
                // fillAmount it had when the tween started up to 1, until the tween is killed.
                DOTween.To(() => image.fillAmount, x => image.fillAmount = x, 1, 1).SetLoops(-1,LoopType.Restart);
            }
            SoundManager.Instance.PlayEffect(SoundName.effect_wind2);
            SoundManager.Instance.PlayEffect(SoundName.effect_masterSuccess);
            foreach(GameObject g in go_Tra_Fear)
            {
                // Shrinking to 0 takes 3 s, longer than the 2 s before the loop sound is stopped.
                g.transform.DOScale(0, 3).SetEase(Ease.Linear);
            }
        }).AppendInterval(2f).AppendCallback(() =>
        {
            SoundManager.Instance.StopEffectLoop();
        }).SetAutoKill(false).Pause();
        if (animing)
        {
            UIRoot.Instance.m_LoadingBG.raycastTarget = true;
            m_WindowGame.m_PointerTrans.DOPause();

            mainSeq.AppendCallback(() =>
            {
                tweener.Play();
            });
        }
        else
        {
            mainSeq.Kill();
            tweener.Play();
        }
    }
    public void fallRaindrop()
    {
        foreach (GameObject g in image_Raindrop)
        {
            // Each drop gets a fresh duration of 0.5 to 0.7 s, so the drops fall out of step;
            // rainSpeed keeps only the last drop's value.
            rainSpeed = Random.Range(0.5f, 0.7f);
            // With five restarts each drop falls for five times its duration; for example, 0.6 s
            // gives 3 s, close to the 3.1 s before clickMountain1 reverses the fear animations.
            g.transform.DOLocalMoveY(-1400, rainSpeed).SetLoops(5, LoopType.Restart).SetEase(Ease.InQuad);
        }
    }
    #endregion
    //お玉往玉上放
    public void setBead()
    {
        Sequence tweener = DOTween.Sequence().AppendCallback(() =>
        {
            // The flag is set when the sequence plays, not when setBead is called, so a queued
            // call counts only once mainSeq reaches it.
            isOnBead = true;
            image_FlyBead.transform.DOMove(beadFlyPoint.position, 0.3f);
        }).AppendInterval(0.3f).AppendCallback(() =>
        {
            image_FlyBead.SetActive(false);
            image_Bead.SetActive(true);
            // Fills the bead area from its current fillAmount to 1 over 1 s.
            DOTween.To(() => image_BeadArea.fillAmount, x => image_BeadArea.fillAmount = x, 1, 1);
        }).SetAutoKill(false).Pause();
        if (animing)
        {
            UIRoot.Instance.m_LoadingBG.raycastTarget = true;
            m_WindowGame.m_PointerTrans.DOPause();

            mainSeq.AppendCallback(() =>
            {
                tweener.Play();
            });
        }
        else
        {
            mainSeq.Kill();
            tweener.Play();
        }
    }
    /// <summary>
    /// Plays whatever the shared list holds at call time; an empty list plays nothing.
    /// </summary>
    public void playAnimation()
    {
        foreach(DOTweenAnimation dota in doTweenAnimationList)
        {
            dota.DOPlay();
        }
    }
}
