/*
 * Drives one level's cutscene. Start loops ambient animations: pulsing clouds, two scrolling sky
 * strips, a running pig that flips direction and a bobbing rider. It also schedules setPowerPill
 * to fire on its own after 44.9 seconds unless clickTree or either holy-water step cancels it.
 * Each public step builds a paused, non-auto-killed DOTween sequence of timed callbacks that
 * switch GameObjects on and off, then either appends its playback to mainSeq when animing is set
 * or kills mainSeq and plays at once. Frame-by-frame sprite loops run through InvokeRepeating by
 * method name, each with its own counter field, and the brother and get steps advance m_StepNow
 * once all three of a group are recorded in m_OperationDic.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Level8 : LevelBase
{
    /// <summary>
    /// Sequence that a step's playback is appended to while animing is true; when animing is false,
    /// each step kills it before playing its own sequence.
    /// </summary>
    Sequence mainSeq;
    /// <summary>
    /// Chooses between queuing a new step behind mainSeq and interrupting it; every step method
    /// branches on it the same way.
    /// </summary>
    private bool animing;

    /// <summary>
    /// Bag window looked up when setPowerPill runs, so that a later callback in that step can empty
    /// the bag during the blackout.
    /// </summary>
    Window_Bag windowBag;


    //云层
    public Image lightning;
    float lightningAmount;

    int switchCount;//帧循环计数，天上的字符
    int switchCount2;//帧循环计数，小猪向前跑
    int switchCount3;
    int switchCount4;
    int switchCount5;//帧循环计数，孙悟空灵魂
    int switchCount6;//师傅欢呼
    int switchCount7;//小猪灵魂
    int switchCount8;//沙僧灵魂
    int switchCount9;
    int switchCount10;
    int switchCount11;
    int count;

    public GameObject normalGod;
    public GameObject awkwardGod;
    public GameObject speedUpGod;
    public GameObject hitGod;
    //写字的图片
    public GameObject[] blackClound;
    public GameObject[] writeClound;
    public GameObject rain;
    public GameObject speedUp;
    public GameObject powerPill;
    public GameObject baseballBat;

    public RectTransform rideGod;
    public GameObject allBlack;
    public GameObject masterStand;
    public GameObject thirdBrother;
    public GameObject godBack;
    public GameObject[] pigRun;
    /// <summary>
    /// Tracks which way the running pig faces; pigRotate flips it on every call, so the two
    /// rotations alternate.
    /// </summary>
    bool isRotate;
    public GameObject[] rains;
    /// <summary>
    /// Shared scratch value: rainMethod overwrites it for each drop, so afterwards it holds only
    /// the last drop's duration.
    /// </summary>
    private float rainSpeed;


    public RectTransform cloundSky;
    public RectTransform cloundSky2;
    /// <summary>
    /// The scroll tweens are kept so that setPowerPill can kill both and restart them at a faster
    /// speed.
    /// </summary>
    Tweener Skytweener;
    Tweener Skytweener2;

    public RectTransform cloundSkyPoint;
    GameObject IsSelect;
    public GameObject WukongPush;
    public GameObject WukongPushUp;
    public GameObject WukongPress;
    public GameObject WukongClap;
    public GameObject[] wukongSoul;

    public GameObject pigPush;
    public GameObject pigPushUp;
    public GameObject pigPress;
    public GameObject pigClap;
    public GameObject[] pigSoul;

    public GameObject shaPush;
    public GameObject shaPushUp;
    public GameObject shaPress;
    public GameObject shaClap;
    public GameObject[] shaSoul;

    public GameObject[] masterCheer;
    public GameObject masterClap;
    public GameObject masterAwkward;
    /// <summary>
    /// Counts the brothers placed by setBrother1-3 inside their sequence callbacks; when it reads
    /// 2, the tree and brother images are made clickable.
    /// </summary>
    int peopleConut;

    public Image treeImag;
    public Image clickBrother;
    public Image successTree;
    public GameObject treeGo;
    public Image setBrotherImage;
    public GameObject successTreeGo;
    //师傅🤦‍♂
    public GameObject awkwardMaster;
    /// <summary>
    /// Set by each brother step just before the cheer check, so that check in effect depends only
    /// on whether the cheering master is already active.
    /// </summary>
    bool isMasterGo;
    //去推倒师兄
    public GameObject pushBrother;
    public GameObject image_FlyPowerPill;

    public GameObject image_FlyHolyWater;
    public GameObject image_FlyVoodooDoll;

    public GameObject overcastSky;
    public GameObject sunshine;
    public RectTransform holyWaterFlyPoint;
    /// <summary>
    /// Starts all ambient loops at once. The frame loops go through switchSprit by method name, so
    /// renaming writeCloundMethod or pigRunMethod without updating these strings stops them.
    /// </summary>
    void Start()
    {
        blackClound[0].transform.DOScale(new Vector3(1.1f, 1.1f, 1), 0.3f)
                      .SetLoops(-1, LoopType.Yoyo);
        blackClound[1].transform.DOScale(new Vector3(1.1f, 1.1f, 1), 0.3f)
               .SetLoops(-1, LoopType.Yoyo);
        switchSprit(writeClound, "writeCloundMethod", 0.1f);

        switchSprit(pigRun, "pigRunMethod", 0.2f);

        // The pig's parent swings to local X 211 and back, 2 seconds per leg. pigRotate, first
        // called at 2 seconds and then every 2 seconds, flips it at each turnaround.
        pigRun[0].transform.parent.DOLocalMoveX(211, 2)
                          .SetLoops(-1, LoopType.Yoyo)
                          .SetEase(Ease.Linear);
        InvokeRepeating("pigRotate", 2, 2);//转小猪身体

        // The rider bobs to local X -54 and back, 0.5 seconds per leg, forever.
        rideGod.DOLocalMoveX(-54, 0.5f)
               .SetLoops(-1, LoopType.Yoyo);
        // The first sky strip scrolls to -426 over 10 seconds and snaps back each loop; the second
        // strip starts 5 seconds later, half a period behind.
        Skytweener = cloundSky.DOLocalMoveX(-426, 10f)
                               .SetLoops(-1, LoopType.Restart)
                               .SetEase(Ease.Linear);
        Invoke("skyCloundMethod", 5f);
        // Timeout: after 44.9 seconds the power-pill ending plays by itself. clickTree,
        // setHolyWater1 and setHolyWater2 cancel this pending call.
        Invoke("setPowerPill", 44.9f);

    }
    /// <summary>
    /// Alternates the pig parent between 0 and 180 degrees on Y over 0.1 seconds, mirroring it to
    /// face the other way.
    /// </summary>
    void pigRotate()
    {
        if (!isRotate)
        {
            pigRun[0].transform.parent.DOLocalRotate(new Vector3(0, 180f, 0), 0.1f);
            isRotate = true;
        }
        else
        {
            pigRun[0].transform.parent.DOLocalRotate(new Vector3(0, 0, 0), 0.1f);
            isRotate = false;
        }
    }
    /// <summary>
    /// Starts every rain drop falling to local Y -340, each with its own random duration between
    /// 0.4 and 2 seconds and restarting from its start point every loop. InQuad makes each drop
    /// speed up as it falls, and the random durations keep the drops out of step.
    /// </summary>
    void rainMethod()
    {
        foreach (var item in rains)
        {
            rainSpeed = Random.Range(0.4f, 2f);
            item.transform.DOLocalMoveY(-340f, rainSpeed)
                       .SetLoops(-1, LoopType.Restart)
                       .SetEase(Ease.InQuad);
        }
    }
    /// <summary>
    /// Invoked 5 seconds after Start; gives the second sky strip the same 10-second scroll as the
    /// first.
    /// </summary>
    void skyCloundMethod()
    {
        Skytweener2 = cloundSky2.DOLocalMoveX(-426, 10f)
                       .SetLoops(-1, LoopType.Restart)
                       .SetEase(Ease.Linear);
    }
    /// <summary>
    /// Voodoo doll step: the sky turns overcast while the doll flies to the sun, then lightning and
    /// rain start, then the god returns to his normal pose and the black clouds are hidden.
    /// </summary>
    public void setVoodooDoll()
    {
        // Built paused with auto-kill off, so nothing runs until Play is called below or from
        // mainSeq, and the sequence stays valid after it completes.
        var tweener = DOTween.Sequence()
                    .AppendCallback(() =>
                    {
                        sunshine.SetActive(false);
                        overcastSky.SetActive(true);
                        image_FlyVoodooDoll.transform.DOMove(sunshine.transform.position, 0.3f);
                    })
                    .AppendInterval(0.3f)
                    .AppendCallback(() =>
                    {
                        image_FlyVoodooDoll.SetActive(false);
                        SoundManager.Instance.PlayEffect(SoundName.effect_lighting);

                        // Sweeps the lightning image's fill to 1 over one second. Restart loops
                        // jump back to the fill value it had when this tween was created, so the
                        // flash repeats forever.
                        DOTween.To(() => lightning.fillAmount, x => lightning.fillAmount = x, 1f, 1f)
                                   .SetLoops(-1, LoopType.Restart);

                        rain.SetActive(true);
                        rainMethod();
                    })
                    .AppendInterval(0.5f)
                    .AppendCallback(() =>
                    {
                        awkwardGod.SetActive(false);
                        normalGod.SetActive(true);
                        // Hides the parent that holds both black clouds, which also hides their
                        // endless pulse tweens from Start.
                        blackClound[0].transform.parent.gameObject.SetActive(false);
                    }).SetAutoKill(false).Pause();

        // While animing, the loading background's raycast flag is turned on, the pointer's tweens
        // are paused and this step waits at the end of mainSeq. Otherwise mainSeq is killed
        // without being completed and this step plays immediately.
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
            mainSeq.Kill(false);
            tweener.Play();
        }
    }
    /// <summary>
    /// Baseball bat step: the bat flies in spinning, knocks the god, and a power pill falls out in
    /// an arc.
    /// </summary>
    public void setBaseballBat()
    {
        var tweener = DOTween.Sequence()
            .AppendCallback(() =>
            {
                baseballBat.SetActive(true);
                baseballBat.transform.DOLocalMoveX(58, 1).SetEase(Ease.Linear);
                // 2880 degrees over 2 seconds is eight full turns; FastBeyond360 lets the rotation
                // run past 360 instead of taking the shortest path.
                baseballBat.transform.DORotate(new Vector3(0, 0, 2880), 2, RotateMode.FastBeyond360).SetEase(Ease.Linear);
            })
            .AppendInterval(1)
            .AppendCallback(() =>
            {
                SoundManager.Instance.PlayEffect(SoundName.effect_hit);
                baseballBat.SetActive(false);
                hitGod.SetActive(true);
                normalGod.SetActive(false);
                awkwardGod.SetActive(false);
                blackClound[0].transform.parent.gameObject.SetActive(false);
            })
            .AppendInterval(0.5f)
            .AppendCallback(() =>
            {
                // The pill falls to Y -400 over 2.4 seconds while X goes out to -113 with OutQuart
                // over 1.2 seconds; a callback 1.2 seconds later brings X to 14 with InQuart. With
                // this callback at 1.5 seconds, X ends at 2.7 and then at 3.9, and Y also ends at
                // 3.9, so both axes finish together.
                powerPill.SetActive(true);
                powerPill.transform.DOLocalMoveY(-400, 2.4f).SetEase(Ease.Linear);
                powerPill.transform.DOLocalMoveX(-113, 1.2f).SetEase(Ease.OutQuart);
            })
            .AppendInterval(0.6f)
            .AppendCallback(() =>
            {
                // This runs 1.1 seconds after the hit (1 + 0.5 + 0.6 versus 1), swapping the god
                // from the hit pose back to normal.
                hitGod.SetActive(false);
                normalGod.SetActive(true);
            })
            .AppendInterval(0.6f)
            .AppendCallback(() =>
            {
                powerPill.transform.DOLocalMoveX(14, 1.2f).SetEase(Ease.InQuart);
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
            mainSeq.Kill(false);
            tweener.Play();
        }

    }
    /// <summary>
    /// Power-pill ending, reached by a direct call or by the timer from Start: the god eats the
    /// pill and speeds off, a short blackout swaps the scene, and godBack is shown.
    /// </summary>
    public void setPowerPill()
    {
        // Looked up before the sequence is built; the bag is cleared later, inside the blackout
        // callback.
        windowBag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
            var tweener = DOTween.Sequence()
            .AppendCallback(() =>
            {
                // Reports this outcome through Failed and achievement 1 as soon as the sequence
                // starts.
                Failed(0, 0, 6, null);
                GetAchieve(1);
                image_FlyPowerPill.transform.DOMove(sunshine.transform.position, 0.3f);
            })
            .AppendInterval(0.3f)
            .AppendCallback(() =>
            {
                SoundManager.Instance.PlayEffect(SoundName.effect_eatMushroom);
                image_FlyPowerPill.SetActive(false);
                normalGod.SetActive(false);
                speedUpGod.SetActive(true);
                // Both sky scrolls are killed and re-created from fixed positions so the sky
                // speeds up. cloundSky travels 852 units in 5 seconds and cloundSky2 travels 426
                // units in 2.5 seconds, both 170.4 units per second.
                Skytweener.Kill(false);
                Skytweener2.Kill(false);
                cloundSky.localPosition = new Vector3(426f, 0);
                cloundSky2.localPosition = new Vector3(0, 0);
                Skytweener = cloundSky.DOLocalMoveX(-426, 5f)
                                .SetLoops(-1, LoopType.Restart)
                                .SetEase(Ease.Linear);
                Skytweener2 = cloundSky2.DOLocalMoveX(-426, 2.5f)
                               .SetLoops(-1, LoopType.Restart)
                               .SetEase(Ease.Linear);
                // Drives the rider off to X 250 over the 3 seconds before the blackout.
                rideGod.DOLocalMoveX(250, 3f)
                       .SetEase(Ease.Linear);
            })
            .AppendInterval(3)
            .AppendCallback(() =>
            {
                // allBlack covers the screen for 0.5 seconds (0.1 + 0.4) while the bag is emptied
                // and the old scene objects are hidden behind it.
                allBlack.SetActive(true);
                windowBag.ClearBag();
            })
            .AppendInterval(0.1f)
            .AppendCallback(() =>
            {
                cloundSky.gameObject.SetActive(false);
                cloundSky2.gameObject.SetActive(false);
                masterStand.SetActive(false);
                thirdBrother.SetActive(false);
                rideGod.gameObject.SetActive(false);
                masterCheer[0].transform.parent.gameObject.SetActive(false);
                pushBrother.SetActive(false);
            })
            .AppendInterval(0.4f)
            .AppendCallback(() =>
            {
                allBlack.SetActive(false);
                SoundManager.Instance.PlayEffect(SoundName.effect_angry);
                //天庭回到玉帝身边
                SoundManager.Instance.PlayEffect(SoundName.effect_ao);
                godBack.SetActive(true);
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
            mainSeq.Kill(false);
            tweener.Play();
        }
    }

    /// <summary>
    /// First of three brother steps. They differ only in which push pose they show and which other
    /// two operations they check.
    /// </summary>
    public void setBrother1()
    {
        // If the other two brother steps are already recorded in m_OperationDic under their method
        // names, this one completes the set and the level moves to step 7.
        if (m_OperationDic.ContainsKey("setBrother2") && m_OperationDic.ContainsKey("setBrother3"))
        {
            m_StepNow = 7;
        }
        var tweener = DOTween.Sequence()
                    .AppendCallback(() =>
                    {
                        //找到的太白金星
                        isMasterGo = true;
                        // Only the first brother to arrive switches the master from standing to
                        // cheering. Later ones find the cheer parent already active and skip,
                        // which avoids a second InvokeRepeating of masterCheerMethod that would
                        // advance the shared switchCount6 twice per interval.
                        if (isMasterGo&&!masterCheer[0].transform.parent.gameObject.activeInHierarchy)
                        {
                            masterStand.SetActive(false);
                            masterCheer[0].transform.parent.gameObject.SetActive(true);
                            switchSprit(masterCheer, "masterCheerMethod", 0.2f);
                        }
                        WukongPush.SetActive(true);
                        // Counted inside the callback, so the count rises only when the sequence
                        // actually plays.
                        peopleConut++;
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
            mainSeq.Kill(false);
            tweener.Play();
        }
        // Once two brothers are counted, the tree and brother images start catching raycasts so
        // they can be clicked.
        if (peopleConut == 2)
        {
            treeImag.raycastTarget = true;
            clickBrother.raycastTarget = true;
        }

    }
    /// <summary>
    /// Same as setBrother1, but shows the pig's push pose; step 7 needs setBrother1 and setBrother3
    /// already recorded.
    /// </summary>
    public void setBrother2()
    {
        if (m_OperationDic.ContainsKey("setBrother1") && m_OperationDic.ContainsKey("setBrother3"))
        {
            m_StepNow = 7;
        }
        var tweener = DOTween.Sequence()
                 .AppendCallback(() =>
                 {
                     //找到的太白金星
                     isMasterGo = true;
                     if (isMasterGo && !masterCheer[0].transform.parent.gameObject.activeInHierarchy)
                     {
                         masterStand.SetActive(false);
                         masterCheer[0].transform.parent.gameObject.SetActive(true);
                         switchSprit(masterCheer, "masterCheerMethod", 0.2f);
                     }
                     pigPush.SetActive(true);
                     peopleConut++;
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
            mainSeq.Kill(false);
            tweener.Play();
        }
        if (peopleConut == 2)
        {
            treeImag.raycastTarget = true;
            clickBrother.raycastTarget = true;
        }
    }
    /// <summary>
    /// Same as setBrother1, but shows the sha push pose; step 7 needs setBrother1 and setBrother2
    /// already recorded.
    /// </summary>
    public void setBrother3()
    {
        if (m_OperationDic.ContainsKey("setBrother1") && m_OperationDic.ContainsKey("setBrother2"))
        {
            m_StepNow = 7;
        }
        var tweener = DOTween.Sequence()
                 .AppendCallback(() =>
                 {
                     //找到的太白金星
                     isMasterGo = true;
                     if (isMasterGo && !masterCheer[0].transform.parent.gameObject.activeInHierarchy)
                     {
                         masterStand.SetActive(false);
                         masterCheer[0].transform.parent.gameObject.SetActive(true);
                         switchSprit(masterCheer, "masterCheerMethod", 0.2f);
                     }
                     shaPush.SetActive(true);
                     peopleConut++;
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
            mainSeq.Kill(false);
            tweener.Play();
        }
        if (peopleConut == 2)
        {
            treeImag.raycastTarget = true;
            clickBrother.raycastTarget = true;
        }
    }
    /// <summary>
    /// Tree-click failure: cancels the timed power-pill ending. The tree falls over in one second,
    /// the master turns awkward and all three souls float away.
    /// </summary>
    public void clickTree()
    {
        CancelInvoke("setPowerPill");
        var tweener = DOTween.Sequence()
                  .AppendCallback(() =>
                  {
                      Failed(0, 0, 3, null);
                      GetAchieve(2);
                      treeGo.transform.DORotate(new Vector3(0, 0, -90), 1);
                  })
                  .AppendInterval(1)
                  .AppendCallback(() =>
                  {
                      SoundManager.Instance.PlayEffect(SoundName.effect_dead);
                      SoundManager.Instance.PlayEffect(SoundName.effect_masterAwkward);
                      masterCheer[0].transform.parent.gameObject.SetActive(false);
                      masterAwkward.SetActive(true);
                      // The soul frame loops start here; each uses its own counter, so the three
                      // cycles run independently.
                      switchSprit(shaSoul, "shaSoulMethod", 0.2f);
                      // Each soul rises to local Y 800 in 4 seconds while X runs to 10000 over 10
                      // seconds with InElastic, so it wobbles in place before flying far off
                      // screen.
                      shaSoul[0].transform.parent.DOLocalMoveY(800, 4).SetEase(Ease.Linear);
                      shaSoul[0].transform.parent.DOLocalMoveX(10000, 10).SetEase(Ease.InElastic);
                      switchSprit(pigSoul, "pigSoulMethod", 0.2f);
                      pigSoul[0].transform.parent.DOLocalMoveY(800, 4).SetEase(Ease.Linear);
                      pigSoul[0].transform.parent.DOLocalMoveX(10000, 10).SetEase(Ease.InElastic);
                      switchSprit(wukongSoul, "wukongSoulMethod", 0.2f);
                      wukongSoul[0].transform.parent.DOLocalMoveY(800, 4).SetEase(Ease.Linear);
                      wukongSoul[0].transform.parent.DOLocalMoveX(10000, 10).SetEase(Ease.InElastic);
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
            mainSeq.Kill(false);
            tweener.Play();
        }
    }
    /// <summary>
    /// Power pill given to the pushing brothers: they switch to the push-up pose while the tree is
    /// raised, then everyone claps and successTree becomes clickable.
    /// </summary>
    public void setPowerPillBrother()
    {
        var tweener = DOTween.Sequence()
                   .AppendCallback(() =>
                   {
                       // Flies the pill to the pig's push pose, which serves as the single target
                       // for all three brothers.
                       image_FlyPowerPill.transform.DOMove(pigPush.transform.position, 0.3f);
                   })
                   .AppendInterval(0.3f)
                   .AppendCallback(() =>
                   {
                       SoundManager.Instance.PlayEffect(SoundName.effect_eatMushroom);
                       image_FlyPowerPill.SetActive(false);
                       WukongPush.SetActive(false);
                       pigPush.SetActive(false);
                       shaPush.SetActive(false);
                       WukongPushUp.SetActive(true);
                       pigPushUp.SetActive(true);
                       shaPushUp.SetActive(true);
                       // Rotates the tree back to 0 degrees over 3 seconds, matching the 3-second
                       // wait that follows.
                       treeGo.transform.DORotate(new Vector3(0, 0, 0), 3);
                   })
                   .AppendInterval(3)
                   .AppendCallback(() =>
                   {
                       image_FlyPowerPill.SetActive(false);
                       WukongPushUp.SetActive(false);
                       pigPushUp.SetActive(false);
                       shaPushUp.SetActive(false);
                       WukongClap.SetActive(true);
                       pigClap.SetActive(true);
                       shaPushUp.SetActive(true);
                       masterCheer[0].transform.parent.gameObject.SetActive(false);
                       masterClap.SetActive(true);
                       shaClap.SetActive(true);
                       shaPushUp.SetActive(false);
                       // successTree starts catching raycasts only now, at the end of the clapping
                       // scene.
                       successTree.raycastTarget = true;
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
            mainSeq.Kill(false);
            tweener.Play();
        }
    }
    /// <summary>
    /// Success path: cancels the timed ending and reports success and achievement 0. Once the water
    /// reaches holyWaterFlyPoint, the successTreeGo scene appears.
    /// </summary>
    public void setHolyWater1()
    {
        CancelInvoke("setPowerPill");
        var tweener = DOTween.Sequence()
                    .AppendCallback(() =>
                    {
                        Success(1, 1, 2);
                        GetAchieve(0);
                        image_FlyHolyWater.transform.DOMove(holyWaterFlyPoint.position, 0.3f);
                    })
                    .AppendInterval(0.3f)
                    .AppendCallback(() =>
                    {
                        image_FlyHolyWater.SetActive(false);
                        successTreeGo.SetActive(true);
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
            mainSeq.Kill(false);
            tweener.Play();
        }
    }
    /// <summary>
    /// Failing holy-water step: the tree falls over 2 seconds. One second in, the brothers switch
    /// to the press pose and the master turns awkward; once the tree has landed, the souls float
    /// away as in clickTree.
    /// </summary>
    public void setHolyWater2()
    {
        CancelInvoke("setPowerPill");
        var tweener = DOTween.Sequence()
                    .AppendCallback(() =>
                    {
                        Failed(0, 0, 4.5f);
                        treeGo.transform.DORotate(new Vector3(0, 0, -90), 2).SetEase(Ease.Linear);
                    })
                    .AppendInterval(1)
                    .AppendCallback(() =>
                    {
                        WukongClap.SetActive(false);
                        shaClap.SetActive(false);
                        pigClap.SetActive(false);
                        masterClap.SetActive(false);
                        awkwardMaster.SetActive(true);
                        WukongPress.SetActive(true);
                        pigPress.SetActive(true);
                        shaPress.SetActive(true);
                    })
                    .AppendInterval(2)
                    .AppendCallback(() =>
                    {
                        switchSprit(shaSoul, "shaSoulMethod", 0.2f);
                        shaSoul[0].transform.parent.DOLocalMoveY(800, 4).SetEase(Ease.Linear);
                        shaSoul[0].transform.parent.DOLocalMoveX(10000, 10).SetEase(Ease.InElastic);
                        switchSprit(pigSoul, "pigSoulMethod", 0.2f);
                        pigSoul[0].transform.parent.DOLocalMoveY(800, 4).SetEase(Ease.Linear);
                        pigSoul[0].transform.parent.DOLocalMoveX(10000, 10).SetEase(Ease.InElastic);
                        switchSprit(wukongSoul, "wukongSoulMethod", 0.2f);
                        wukongSoul[0].transform.parent.DOLocalMoveY(800, 4).SetEase(Ease.Linear);
                        wukongSoul[0].transform.parent.DOLocalMoveX(10000, 10).SetEase(Ease.InElastic);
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
            mainSeq.Kill(false);
            tweener.Play();
        }
    }
    /// <summary>
    /// Advances the writing-cloud frames by one per call, showing the next frame and hiding the
    /// previous one. When the counter passes the last index, it resets and returns without changing
    /// frames, so the last frame is held one extra tick; with 3 frames the ticks show 0, 1, 2, 2,
    /// then 0 again.
    /// </summary>
    public void writeCloundMethod()
    {
        // With an empty array, this reset branch is taken on every tick, so no element is indexed.
        if (switchCount > writeClound.Length - 1)
        {
            switchCount = 0;
            return;
        }
        if (switchCount == 0)
        {
            // At index 0 the sequence wraps around, so the frame to hide is the last one.
            writeClound[writeClound.Length - 1].SetActive(false);
            writeClound[switchCount].SetActive(true);
            switchCount++;
        }
        else
        {
            writeClound[switchCount - 1].SetActive(false);
            writeClound[switchCount].SetActive(true);
            switchCount++;
        }
    }
    /// <summary>
    /// Same frame-cycling rule as writeCloundMethod, applied to the running pig with its own
    /// counter, switchCount2.
    /// </summary>
    public void pigRunMethod()
    {
        if (switchCount2 > pigRun.Length - 1)
        {
            switchCount2 = 0;
            return;
        }
        if (switchCount2 == 0)
        {
            pigRun[pigRun.Length - 1].SetActive(false);
            pigRun[switchCount2].SetActive(true);
            switchCount2++;
        }
        else
        {
            pigRun[switchCount2 - 1].SetActive(false);
            pigRun[switchCount2].SetActive(true);
            switchCount2++;
        }
    }
    /// <summary>
    /// Same cycling rule for the wukongSoul frames with counter switchCount5; started by clickTree
    /// or setHolyWater2.
    /// </summary>
    public void wukongSoulMethod()
    {
        if (switchCount5 > wukongSoul.Length - 1)
        {
            switchCount5 = 0;
            return;
        }
        if (switchCount5 == 0)
        {
            wukongSoul[wukongSoul.Length - 1].SetActive(false);
            wukongSoul[switchCount5].SetActive(true);
            switchCount5++;
        }
        else
        {
            wukongSoul[switchCount5 - 1].SetActive(false);
            wukongSoul[switchCount5].SetActive(true);
            switchCount5++;
        }
    }
    /// <summary>
    /// Same cycling rule for masterCheer with counter switchCount6; the brother steps guard against
    /// starting it twice.
    /// </summary>
    public void masterCheerMethod()
    {
        if (switchCount6 > masterCheer.Length - 1)
        {
            switchCount6 = 0;
            return;
        }
        if (switchCount6 == 0)
        {
            masterCheer[masterCheer.Length - 1].SetActive(false);
            masterCheer[switchCount6].SetActive(true);
            switchCount6++;
        }
        else
        {
            masterCheer[switchCount6 - 1].SetActive(false);
            masterCheer[switchCount6].SetActive(true);
            switchCount6++;
        }
    }
    /// <summary>
    /// Same cycling rule for the pigSoul frames with counter switchCount7.
    /// </summary>
    public void pigSoulMethod()
    {
        if (switchCount7 > pigSoul.Length - 1)
        {
            switchCount7 = 0;
            return;
        }
        if (switchCount7 == 0)
        {
            pigSoul[pigSoul.Length - 1].SetActive(false);
            pigSoul[switchCount7].SetActive(true);
            switchCount7++;
        }
        else
        {
            pigSoul[switchCount7 - 1].SetActive(false);
            pigSoul[switchCount7].SetActive(true);
            switchCount7++;
        }
    }
    /// <summary>
    /// Same cycling rule for the shaSoul frames with counter switchCount8.
    /// </summary>
    public void shaSoulMethod()
    {
        if (switchCount8 > shaSoul.Length - 1)
        {
            switchCount8 = 0;
            return;
        }
        if (switchCount8 == 0)
        {
            shaSoul[shaSoul.Length - 1].SetActive(false);
            shaSoul[switchCount8].SetActive(true);
            switchCount8++;
        }
        else
        {
            shaSoul[switchCount8 - 1].SetActive(false);
            shaSoul[switchCount8].SetActive(true);
            switchCount8++;
        }
    }
    /// <summary>
    /// Starts the named method repeating 0.1 seconds from now, every intervalTime seconds. Unity
    /// finds the method by name on this component, so the string must match a method of this class
    /// exactly.
    /// </summary>
    public void switchSprit(GameObject[] gos, string methodName, float intervalTime)
    {
        InvokeRepeating(methodName, 0.1f, intervalTime);
    }

    /// <summary>
    /// The three get steps mirror the brother steps: when the other two are recorded in
    /// m_OperationDic, the level moves to step 6.
    /// </summary>
    public void getWukong()
    {
        if (m_OperationDic.ContainsKey("getSha") && m_OperationDic.ContainsKey("getPig"))
        {
            m_StepNow =6;
        }
    }
    /// <summary>
    /// Same as getWukong; it needs getWukong and getPig already recorded.
    /// </summary>
    public void getSha()
    {
        if (m_OperationDic.ContainsKey("getWukong") && m_OperationDic.ContainsKey("getPig"))
        {
            m_StepNow =6;
        }
    }
    /// <summary>
    /// Same as getWukong; it needs getSha and getWukong already recorded.
    /// </summary>
    public void getPig()
    {
        if (m_OperationDic.ContainsKey("getSha") && m_OperationDic.ContainsKey("getWukong"))
        {
            m_StepNow = 6;
        }
    }
}
