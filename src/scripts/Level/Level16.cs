/*
 * Runs a Unity puzzle level in which the player opens two doors, combines a radio with a CD and
 * places three items to bring rain, then must stop the rain in time or lose. Each public handler
 * builds its own paused DOTween sequence and either queues it behind mainSeq while animing is true
 * or kills mainSeq and plays it at once. The handlers share state: the bag window, successCount,
 * which starts the rain once three items are placed, and isStopRain, which startRain reads to pick
 * success or failure. Awake must run before the door handlers, because they walk the waypoint
 * lists it fills.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Level16 : LevelBase
{
    /// <summary>
    /// Sequence that every handler either waits on (when animing is true) or kills before playing
    /// its own sequence.
    /// </summary>
    Sequence mainSeq;
    /// <summary>
    /// When true, handlers block input through the loading background and append their sequence to
    /// mainSeq instead of interrupting it.
    /// </summary>
    bool animing = false;
    Window_Bag windowBag;

    public GameObject image_CloundSkyRight;
    public GameObject image_CloundSkyLeft;

    public GameObject image_LeftDoor;
    public GameObject image_RightDoor;

    public Image image_GetCD;
    public Image image_GetFan;

    public GameObject image_Sheep;
    public GameObject image_Deer;

    /// <summary>
    /// Local positions copied from the waypoint RectTransforms in Awake and passed as arrays to
    /// DOLocalPath for the sheep and deer walks.
    /// </summary>
    List<Vector3> sheepWayPointV3;
    List<Vector3> deerWayPointV3;
    public RectTransform[] sheepWayPointRe;
    public RectTransform[] deerWayPointRe;

    public GameObject go_Tra_Note;

    public GameObject image_Radio;
    public GameObject image_RadionLoud;
    public GameObject image_FlyCD;
    public GameObject image_Tiger;
    public GameObject image_AllBlack;
    public GameObject image_AllBind;
    public GameObject go_Tra_AllStand;

    public RectTransform go_Tra_GetItem;

    public Image image_SetKettle;
    public Image image_SetRadio;
    public Image image_SetFan;

    /// <summary>
    /// Counts placed items (radio loud, kettle, fan); startRain fires only on the increment that
    /// makes it exactly 3, so further increments never restart the rain.
    /// </summary>
    int successCount = 0;

    public GameObject image_BgRain;
    public Image image_Air;
    public Image image_Sound;
    public GameObject[] image_Raindrop;
    /// <summary>
    /// Holds only the last random duration chosen in fallRaindrop, because it is overwritten for
    /// each drop.
    /// </summary>
    float rainSpeed;
    public GameObject image_Water;
    /// <summary>
    /// Every raindrop loop created in fallRaindrop, kept with auto-kill off so the tweens stay
    /// alive after each loop.
    /// </summary>
    List<Tween> rainTweeners;
    /// <summary>
    /// Water rise started in startRain; clickStopRain kills it without completing, so the water
    /// stays at whatever height it had reached.
    /// </summary>
    Tweener waterTweener;

    public GameObject image_FlyRadioLoud;
    public GameObject image_FlyFan;
    public GameObject image_FlyKettle;
    public GameObject image_FlyKey;
    public GameObject image_FlyOpener;

    public RectTransform radionLoudFlyPoint;
    public RectTransform fanFlyPoint;
    public RectTransform kettleFlyPoint;
    public RectTransform keyFlyPoint;
    public RectTransform openerFlyPoint;

    public GameObject image_WindGodNormal;
    public GameObject image_WindGodRain;
    public GameObject image_LightGodNormal;
    public GameObject image_LightGodRain;
    public GameObject image_DragonNormal;
    public GameObject image_DragonRain;

    public GameObject go_Tra_ShaSoul, go_Tra_PigSoul, go_Tra_WukongSoul, go_Tra_MasterSoul, go_Tra_HorseSoul;

    public Image image_ClickRadio;

    public GameObject image_SheepInDoor, image_DeerInDoor;

    public Image image_ClickStopRain;
    /// <summary>
    /// Set only by clickStopRain; startRain checks it at 5 s and again at 8 s to choose between
    /// failing and the player having stopped the rain.
    /// </summary>
    bool isStopRain = false;

    public GameObject go_Tra_Raindrop;

    public GameObject image_FlyRadio;
    public Image image_ReturnRadio;

    /// <summary>
    /// Copies the waypoint positions once so every later path tween reuses the same point lists,
    /// and creates rainTweeners before any rain can start.
    /// </summary>
    private void Awake()
    {
        SoundManager.Instance.PlayBGM(SoundName.bgm_main);
        sheepWayPointV3 = new List<Vector3>();
        foreach (RectTransform rect in sheepWayPointRe)
        {
            // localPosition is taken because the walks use DOLocalPath, which reads its points in
            // local space.
            sheepWayPointV3.Add(rect.localPosition);
        }
        deerWayPointV3 = new List<Vector3>();
        foreach (RectTransform rect in deerWayPointRe)
        {
            deerWayPointV3.Add(rect.localPosition);
        }

        rainTweeners = new List<Tween>();
    }

    /// <summary>
    /// Plays the tween animations already set up on the two cloud objects; no state changes here.
    /// </summary>
    public void clickClound()
    {
        image_CloundSkyRight.GetComponent<DOTweenAnimation>().DOPlay();
        image_CloundSkyLeft.GetComponent<DOTweenAnimation>().DOPlay();
    }

    /// <summary>
    /// Turns on raycasts for the three placement targets so fan, kettle and radio can be placed
    /// from here on.
    /// </summary>
    public void clickCloundComplete()
    {
        image_SetFan .raycastTarget = true;
        image_SetKettle .raycastTarget = true;
        image_SetRadio .raycastTarget = true;
    }

    /// <summary>
    /// Timeline: the opener flies to its point in 0.3 s, then the right door animation plays, then,
    /// after that animation's duration, the sheep appears and walks its path.
    /// </summary>
    public void clickRightDoor()
    {
        Sequence tweener = DOTween.Sequence()
            .AppendCallback(() =>
            {
                // Radio clicks are turned off for the whole door animation and turned back on when
                // the sheep appears.
                image_ClickRadio.raycastTarget = false;
                image_FlyOpener.transform.DOMove(openerFlyPoint.position, .3f);
            })
            .AppendInterval(.3f)
            .AppendCallback(() =>
            {
                image_FlyOpener.SetActive(false);
                image_RightDoor.GetComponent<DOTweenAnimation>().DOPlay();
            })
            .AppendInterval(image_RightDoor.GetComponent<DOTweenAnimation>().duration)
            .AppendCallback(() =>
            {
                image_SheepInDoor.SetActive(false);
                // The sheep still inside the door is swapped for the one that walks out; the
                // walking one follows the CatmullRom curve through the cached points for 2 s while
                // scaling up to 1.
                image_Sheep.SetActive(true);
                // The CD can only be picked up once the sheep has left.
                image_GetCD.raycastTarget = true;
                image_ClickRadio.raycastTarget = true;

                //动画参数
                image_Sheep.transform.DOLocalPath(sheepWayPointV3.ToArray(), 2, PathType.CatmullRom)
                .SetEase(Ease.Linear);
                image_Sheep.transform.DOScale(new Vector3(1, 1, 1), 2).SetEase(Ease.InCubic);
            })
            .SetAutoKill(false)
            .Pause();
        // Same pattern in every handler: with animing set, input is blocked and the pointer
        // paused, and this sequence plays once mainSeq reaches its appended callback; otherwise
        // mainSeq is killed and this one starts now.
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
    /// Mirrors clickRightDoor with the key and left door; the deer walks for 2.2 s and unlocks
    /// picking up the fan.
    /// </summary>
    public void clickLeftDoor()
    {
        Sequence tweener = DOTween.Sequence()
            .AppendCallback(() =>
            {
                image_ClickRadio.raycastTarget = false;
                image_FlyKey.transform.DOMove(keyFlyPoint.position, .3f);
            })
            .AppendInterval(.3f)
            .AppendCallback(() =>
            {
                image_FlyKey.SetActive(false);
                image_LeftDoor.GetComponent<DOTweenAnimation>().DOPlay();
            })
            .AppendInterval(image_LeftDoor.GetComponent<DOTweenAnimation>().duration)
            .AppendCallback(() =>
            {
                image_DeerInDoor.SetActive(false);
                image_Deer.SetActive(true);
                image_GetFan.raycastTarget = true;
                image_ClickRadio.raycastTarget = true;
                //动画参数
                image_Deer.transform.DOLocalPath(deerWayPointV3.ToArray(), 2.2f, PathType.CatmullRom)
                                            .SetEase(Ease.Linear);
                image_Deer.transform.DOScale(new Vector3(1, 1, 1), 2.2f)
                                            .SetEase(Ease.InCubic);
            })
            .SetAutoKill(false)
            .Pause();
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
    /// Failure branch: Failed and achievement 1 are triggered first, and the 6.5 passed to Failed
    /// leaves time for the roughly 4 s animation that follows (1.5 + 1 + 1.5 s of intervals).
    /// </summary>
    public void clickRadio1()
    {
        Sequence tweener = DOTween.Sequence()
            .AppendCallback(() =>
            {
                base.Failed(0, 0, 6.5f);
                GetAchieve(1);
            })
            .AppendCallback(() =>
            {
                SoundManager.Instance.StopBGM();
                SoundManager.Instance.PlayEffect(SoundName.effect_haoyunlai);
                image_FlyCD.SetActive(false);
                image_Radio.SetActive(true);
                image_RadionLoud.SetActive(true);
                go_Tra_Note.GetComponent<SwitchSprit>().switchSprit();
                // Shake loops with -1, so the radio keeps shaking until something else stops it.
                image_Radio.transform.DOShakePosition(1, new Vector3(2, 1, 0), 10, 90, false, true)
                    .SetLoops(-1, LoopType.Yoyo);
            })
            .AppendInterval(1.5f)
            .AppendCallback(() =>
            {
                // At 1.5 s the deer, sheep and tiger start shaking forever with a larger amplitude
                // than the radio.
                image_Deer.transform.DOShakePosition(1, new Vector3(3, 3, 0), 10, 90, false, true)
                    .SetLoops(-1, LoopType.Yoyo);
                image_Sheep.transform.DOShakePosition(1, new Vector3(3, 3, 0), 10, 90, false, true)
                    .SetLoops(-1, LoopType.Yoyo);
                image_Tiger.transform.DOShakePosition(1, new Vector3(3, 3, 0), 10, 90, false, true)
                    .SetLoops(-1, LoopType.Yoyo);

            })
            .AppendInterval(1f)
            .AppendCallback(() =>
            {
                // At 2.5 s the scene blacks out and the standing group is hidden; at 4 s the black
                // gives way to the bound image.
                image_AllBlack.SetActive(true);
                go_Tra_AllStand.SetActive(false);
                SoundManager.Instance.PlayEffect(SoundName.effect_fight);
            })
            .AppendInterval(1.5f)
            .AppendCallback(() =>
            {
                image_AllBlack.SetActive(false);
                image_AllBind.SetActive(true);
                SoundManager.Instance.PlayEffect(SoundName.effect_masterAwkward);
            })
            .SetAutoKill(false)
            .Pause();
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
    /// Radio clicked in the scene: the combine sequence is built only when the bag holds the CD.
    /// </summary>
    public void clickRadio2()
    {
        windowBag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        // Stays null when the bag lacks the CD.
        Sequence tweener = null;
        if (windowBag.HasItem("L16CD"))
        {
            tweener = DOTween.Sequence()
            .AppendInterval(.8f)
            .AppendCallback(() =>
            {
                // After 0.8 s the scene radio is hidden, the radio and CD items are removed, and
                // the combined L16RadioLoud item is awarded, animated from go_Tra_GetItem.
                image_Radio.SetActive(false);
                windowBag.DeleteItem("L16Radio");
                windowBag.DeleteItem("L16CD");
                windowBag.GetItem("L16RadioLoud", true, go_Tra_GetItem.position);
            })
            .SetAutoKill(false)
            .Pause();
        }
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
    /// Puts the radio back: the flying copy is placed at anchored position (0, -900), moves to the
    /// scene radio in 0.3 s, then is swapped for the real radio and radio clicks are turned back
    /// on.
    /// </summary>
    public void returnRadio()
    {
        Sequence tweener = DOTween.Sequence()
                                        .AppendCallback(() =>
                                        {
                                            image_FlyRadio.SetActive(true);
                                            // Resetting the anchored position first makes each
                                            // return start from the same point, even if the flying
                                            // copy moved on a previous use.
                                            image_FlyRadio.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -900);
                                            image_FlyRadio.transform.DOMove(image_Radio.transform.position, .3f);
                                        })
                                        .AppendInterval(.3f)
                                        .AppendCallback(() =>
                                        {
                                            image_FlyRadio.SetActive(false);
                                            image_Radio.SetActive(true);
                                            image_ClickRadio.raycastTarget = true;
                                        })
                                        .SetAutoKill(false)
                                        .Pause();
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
    /// Placing the loud radio here plays the same failure sequence as clickRadio1.
    /// </summary>
    public void setL16RadioLoud()
    {
        clickRadio1();
    }

    /// <summary>
    /// Counterpart of clickRadio2 for picking up the CD: it combines only when the radio is already
    /// in the bag, giving the same L16RadioLoud result.
    /// </summary>
    public void getCD()
    {
        windowBag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        Sequence tweener = null;
        if (windowBag.HasItem("L16Radio"))
        {
            tweener = DOTween.Sequence()
            .AppendInterval(.8f)
            .AppendCallback(() =>
            {
                windowBag.DeleteItem("L16Radio");
                image_Radio.SetActive(false);
                windowBag.DeleteItem("L16CD");
                windowBag.GetItem("L16RadioLoud", true, go_Tra_GetItem.position);
            })
            .SetAutoKill(false)
            .Pause();
        }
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
    /// One of three placements: the loud radio flies to its point in 0.3 s, the light god switches
    /// to its rain image, and the count rises toward 3.
    /// </summary>
    public void setRadioLoud()
    {
        Sequence tweener = DOTween.Sequence()
            .AppendCallback(() =>
        {
            image_FlyRadioLoud.transform.DOMove(radionLoudFlyPoint.position, .3f);
        })
            .AppendInterval(.3f)
            .AppendCallback(() =>
        {
            SoundManager.Instance.PlayEffect(SoundName.effect_haoyunlai);
            SoundManager.Instance.StopBGM();
            image_FlyRadioLoud.SetActive(false);
            image_LightGodNormal.SetActive(false);
            image_LightGodRain.SetActive(true);
            successCount++;
            // Fills image_Sound to 1 over 1 s and restarts from the value captured at creation
            // each loop, repeating forever.
            DOTween.To(() =>
            {
                return image_Sound.fillAmount;
            }, (x) =>
            {
                image_Sound.fillAmount = x;
            }, 1, 1)
            .SetLoops(-1, LoopType.Restart);
            // The placement that brings successCount to exactly 3 starts the rain, whichever of
            // the three items it is.
            if (successCount == 3)
            {
                startRain();
            }
        })
            .SetAutoKill(false)
            .Pause();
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
    /// Kettle placement: same 0.3 s fly and count step, switching the dragon to its rain image,
    /// with no fill or sound loop.
    /// </summary>
    public void setKettle()
    {
        Sequence tweener = DOTween.Sequence()
            .AppendCallback(() =>
        {
            image_FlyKettle.transform.DOMove(kettleFlyPoint.position, .3f);
        })
            .AppendInterval(.3f)
            .AppendCallback(() =>
        {
            image_FlyKettle.SetActive(false);
            image_DragonNormal.SetActive(false);
            image_DragonRain.SetActive(true);
            successCount++;
            if (successCount == 3)
            {
                startRain();
            }
        })
            .SetAutoKill(false)
            .Pause();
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
    /// Fan placement: switches the wind god to its rain image, loops image_Air's fill like
    /// setRadioLoud does for sound, and plays the wind effect.
    /// </summary>
    public void setFan()
    {
        Sequence tweener = DOTween.Sequence()
            .AppendCallback(() =>
        {
            image_FlyFan.transform.DOMove(fanFlyPoint.position, .3f);
        })
            .AppendInterval(.3f)
            .AppendCallback(() =>
        {
            image_FlyFan.SetActive(false);
            image_WindGodNormal.SetActive(false);
            image_WindGodRain.SetActive(true);
            successCount++;
            DOTween.To(() =>
            {
                return image_Air.fillAmount;
            }, (x) =>
            {
                image_Air.fillAmount = x;
            }, 1, 1)
            .SetLoops(-1, LoopType.Restart);
            SoundManager.Instance.PlayEffect(SoundName.effect_wind2);
            if (successCount == 3)
            {
                startRain();
            }
        })
            .SetAutoKill(false)
            .Pause();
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
    /// Each drop gets its own random duration between 1 and 3 s, so drops fall at different speeds,
    /// e.g. 1.4 s and 2.7 s, restarting from their start Y each loop.
    /// </summary>
    public void fallRaindrop()
    {
        foreach (GameObject go in image_Raindrop)
        {
            rainSpeed = UnityEngine.Random.Range(1f, 3f);
            Tweener tween = go.transform.DOLocalMoveY(-1300, rainSpeed)
           .SetLoops(-1, LoopType.Restart)
           .SetEase(Ease.InQuad)
           .SetAutoKill(false);
            rainTweeners.Add(tween);
        }
    }

    /// <summary>
    /// Timeline from start: 0 s rain and rising water, 1 s animals move and the tiger path plays,
    /// 1.3 s further moves, 2.5 s stop-rain button enabled, 5 s button disabled and failure if
    /// still raining, 8 s souls float away if still raining.
    /// </summary>
    public void startRain()
    {
        // Moves the level's step counter to 8 before the rain plays.
        m_StepNow = 8;
        Sequence tweener = DOTween.Sequence()
                .AppendCallback(() =>
                {
                    image_BgRain.SetActive(true);
                    fallRaindrop();
                    // Water scales to full height over 10 s linearly; the reference is kept so
                    // clickStopRain can freeze it.
                    waterTweener=image_Water.transform.DOScaleY(1, 10)
                    .SetEase(Ease.Linear)
                    .SetAutoKill(false);
                })
                .AppendInterval(1f)
                .AppendCallback(() =>
                {
                    image_Sheep.transform.DOLocalMoveX(280, .3f);
                    image_Deer.transform.DOLocalMoveX(110, .3f);
                    image_Tiger.GetComponent<DOTweenPath>().DOPlay();
                })
                .AppendInterval(.3f)
                .AppendCallback(() =>
                {
                    image_Sheep.transform.DOLocalMoveX(440, .7f);
                    image_Deer.transform.DOLocalMoveX(400, .7f);
                })
                .AppendInterval(1.2f)
                .AppendCallback(() =>
                {
                    // The player has a 2.5 s window, from 2.5 s to 5 s, to press the stop-rain
                    // button.
                    image_ClickStopRain.raycastTarget = true;
                })
                .AppendInterval(2.5f)
                .AppendCallback(() =>
                {
                    image_ClickStopRain.raycastTarget = false;
                    if (!isStopRain)
                    {
                        // Failed is given 6 here, and the soul animation starts 3 s after it.
                        Failed(0, 0, 6);
                        GetAchieve(2);
                    }
                })
                .AppendInterval(3)
                .AppendCallback(() =>
                {
                    // Checked again because isStopRain could in principle change between 5 s and 8
                    // s, although the button is already off by then.
                    if (!isStopRain)
                    {
                        SoundManager.Instance.PlayEffect(SoundName.effect_dead);
                        go_Tra_WukongSoul.GetComponent<SwitchSprit>().switchSprit();
                        // Each soul swaps sprite, rises to local Y 2400 over 8 s and drifts to
                        // local X 2000 over 5 s with an elastic ease, so the sideways motion ends
                        // first.
                        go_Tra_WukongSoul.transform.DOLocalMoveY(2400, 8)
                        .SetEase(Ease.Linear);
                        go_Tra_WukongSoul.transform.DOLocalMoveX(2000, 5)
                        .SetEase(Ease.InElastic);
                        go_Tra_PigSoul.GetComponent<SwitchSprit>().switchSprit();
                        go_Tra_PigSoul.transform.DOLocalMoveY(2400, 8)
                        .SetEase(Ease.Linear);
                        go_Tra_PigSoul.transform.DOLocalMoveX(2000, 5)
                        .SetEase(Ease.InElastic);
                        go_Tra_MasterSoul.GetComponent<SwitchSprit>().switchSprit();
                        go_Tra_MasterSoul.transform.DOLocalMoveY(2400, 8)
                        .SetEase(Ease.Linear);
                        go_Tra_MasterSoul.transform.DOLocalMoveX(2000, 5)
                        .SetEase(Ease.InElastic);
                        go_Tra_ShaSoul.GetComponent<SwitchSprit>().switchSprit();
                        go_Tra_ShaSoul.transform.DOLocalMoveY(2400, 8)
                        .SetEase(Ease.Linear);
                        go_Tra_ShaSoul.transform.DOLocalMoveX(2000, 5)
                        .SetEase(Ease.InElastic);
                        go_Tra_HorseSoul.GetComponent<SwitchSprit>().switchSprit();
                        go_Tra_HorseSoul.transform.DOLocalMoveY(2400, 8)
                        .SetEase(Ease.Linear);
                        go_Tra_HorseSoul.transform.DOLocalMoveX(2000, 5)
                        .SetEase(Ease.InElastic);
                    }
                })
                .SetAutoKill(false)
                .Pause();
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
    /// Success path: freezes the water, hides all raindrops by turning off their parent, stops
    /// effects, reports success with a callback that opens the special result screen, and grants
    /// achievement 0.
    /// </summary>
    public void clickStopRain()
    {
        isStopRain = true;
        // Kill(false) leaves the water at its current scale instead of jumping to full height.
        waterTweener.Kill(false);
        go_Tra_Raindrop.SetActive(false);
        SoundManager.Instance.StopEffect();
        base.Success(1, 1, 1.5f, () =>
        {
            WindowManager.Instance.GetWindow<Window_Result>(WindowName.Window_Result).ShowSpecial(0);
        });
        GetAchieve(0);
    }

}
