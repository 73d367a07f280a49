/*
 * Drives the scripted animations of one puzzle level. Most public methods are handlers that build
 * their own paused DOTween sequence of moves, sprite swaps, sounds and activations. While animing
 * is set, that sequence is queued behind mainSeq; otherwise mainSeq is killed without completing
 * and the new sequence plays at once. Progress is reported through the inherited m_StepNow, which
 * is raised to 6, 7 or 9 when the matching entries in m_OperationDic, or darkSoulCount, reach
 * their thresholds. Bag items are taken and given through the Window_Bag fetched from
 * WindowManager, and the crowd handlers report the result through Failed or Success plus an
 * achievement index.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Level28 : LevelBase
{
    /// <summary>
    /// Sequence that incoming handlers either chain onto, while animing is true, or kill without
    /// completing.
    /// </summary>
    Sequence mainSeq;
    /// <summary>
    /// When true, a new handler's sequence waits for mainSeq to reach its appended callback instead
    /// of cutting mainSeq off.
    /// </summary>
    bool animing = false;
    /// <summary>
    /// Cached bag window. The item-moving click handlers refresh it from WindowManager, but
    /// clickStandLandlord4 reads it as-is, so one of those handlers must have run first.
    /// </summary>
    Window_Bag windowBag;
    public GameObject image_FlyChalk;
    public GameObject image_FlyFork;
    public GameObject image_FlyTriangularFork;
    public GameObject image_FlyDeathNote;
    public GameObject image_FlyDarkSoul1;
    public GameObject image_FlyDarkSoul2;
    public GameObject image_FlyDarkSoul3;
    public GameObject image_WriteLineMask;
    public GameObject image_Cave;
    public GameObject image_MoveChalk;
    public RectTransform chalkFlyPoint;
    public Image image_GoToScene2;
    public GameObject go_Tra_MonsterCow;
    public GameObject go_Tra_MonsterHorse;
    public GameObject go_Tra_Yama;
    public GameObject go_Tra_DarkSoul1;
    public GameObject go_Tra_DarkSoul2;
    public GameObject go_Tra_DarkSoul3;
    public Image image_GetDarkSoul1;
    public Image image_GetDarkSoul2;
    public Image image_GetDarkSoul3;
    public GameObject image_LandlordOnFloor;
    public GameObject image_LandlordStand;
    public RectTransform throwWeaponePoint;
    /// <summary>
    /// Every element is shown at once when a weapon thrown at the crowd lands in clickCrowd1 or
    /// clickCrowd2.
    /// </summary>
    public GameObject[] image_Weapons;
    public GameObject go_Tra_CloundFight;
    public GameObject image_FlyTriangularForkInScene1;
    public GameObject image_FlyForkInScene1;
    /// <summary>
    /// Number of dark souls delivered to the landlord. Each of the six landlord soul handlers adds
    /// one when its soul arrives, and the value drives the standing image's alpha, step 9, and
    /// which landlord item clickStandLandlord4 hands out.
    /// </summary>
    int darkSoulCount;

    public GameObject go_Tra_CrowdRight;
    public GameObject go_Tra_CrowdLeft;
    public GameObject image_FlyLandlord;
    public GameObject image_AllBlack;
    public GameObject go_Tra_Crowd1;
    public GameObject go_Tra_Crowd2;
    public GameObject image_AllBind;
    public GameObject go_Tra_Bind;
    /// <summary>
    /// Filled image whose fillAmount setChalk drives to 1 to draw the chalk line.
    /// </summary>
    public Image image_WriteLine;
    void Awake()
    {
    }

    /// <summary>
    /// Chalk puzzle: the chalk flies to chalkFlyPoint, then a line is drawn while the moving chalk
    /// follows its DOTweenPath. Afterwards the cave and mask appear, and two seconds later
    /// image_GoToScene2 is made a raycast target so it starts receiving clicks.
    /// </summary>
    public void setChalk()
    {
        // Built paused with auto-kill off. Pause keeps DOTween from starting it on its own, so the
        // branch below decides when it runs, and SetAutoKill(false) keeps the instance alive after
        // it completes.
        Sequence tweener = DOTween.Sequence()
        .AppendCallback(() =>
        {
            // The 0.3 s move is a separate tween. Only the AppendInterval(0.3f) that follows makes
            // the next step wait for the chalk to land.
            image_FlyChalk.transform.DOMove(chalkFlyPoint.position, 0.3f);
        })
        .AppendInterval(0.3f)
        .AppendCallback(() =>
        {
            image_FlyChalk.SetActive(false);
            // Fill runs from the current fillAmount to 1 over 0.9 s as its own tween. The sequence
            // does not wait on it; it waits on the chalk path's duration.
            DOTween.To(() => { return image_WriteLine.fillAmount; }, x => image_WriteLine.fillAmount = x, 1, 0.9f).SetEase(Ease.Linear);
            image_MoveChalk.SetActive(true);
            // The write sound loops, so StopEffectLoop in the next step is what ends it.
            SoundManager.Instance.PlayEffect(SoundName.effect_write, true);
        })
        .AppendInterval(image_MoveChalk.GetComponent<DOTweenPath>().duration)
        .AppendCallback(() =>
        {
            // Runs after an interval equal to the moving chalk's DOTweenPath duration, read once
            // when setChalk builds the sequence, so cleanup lines up with the end of the path
            // rather than the 0.9 s fill.
            image_WriteLine.gameObject.SetActive(false);
            image_MoveChalk.SetActive(false);
            SoundManager.Instance.StopEffectLoop();
            image_Cave.SetActive(true);
            image_WriteLineMask.SetActive(true);
        })
        .AppendInterval(2)
        .AppendCallback(() =>
        {
            image_GoToScene2.raycastTarget = true;
        }).SetAutoKill(false).Pause();
        // While another animation runs, the loading background is made to catch raycasts, pointer
        // tweens are paused, and this sequence is chained to play when mainSeq reaches the
        // appended callback. Otherwise mainSeq is killed with complete set to false, so its
        // remaining callbacks never fire, and this sequence starts now. Every sequence-building
        // handler below repeats this branch.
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
    /// Fork thrown at the horse monster releases the third dark soul, which becomes clickable 1.5 s
    /// later.
    /// </summary>
    public void setFork()
    {
        if (m_OperationDic.ContainsKey("setTriangularFork") && m_OperationDic.ContainsKey("setDeathNote"))
        {
            // The step is checked on entry, before the animation. For example, a fork thrown after
            // setTriangularFork and setDeathNote are both recorded gives step 6, while a fork
            // thrown first leaves the step unchanged.
            m_StepNow = 6;
        }
        Sequence tweener = DOTween.Sequence()
        .AppendCallback(() =>
        {
            image_FlyFork.transform.DOMove(go_Tra_MonsterHorse.transform.position, 0.3f);
            // Sprite swap shares the callback with the move, so it happens as the throw starts,
            // not on impact.
            go_Tra_MonsterHorse.GetComponent<SwitchSprit>().switchSprit();
        })
        .AppendInterval(0.3f)
        .AppendCallback(() =>
        {
            image_FlyFork.SetActive(false);
            go_Tra_DarkSoul3.GetComponent<SwitchSprit>().switchSprit();
            // The released soul plays its own DOTweenAnimation, and the 1.5 s interval after this
            // runs before image_GetDarkSoul3 accepts clicks.
            go_Tra_DarkSoul3.GetComponent<DOTweenAnimation>().DOPlay();
        })
        .AppendInterval(1.5f)
        .AppendCallback(() =>
        {
            image_GetDarkSoul3.raycastTarget = true;
        })
        .SetAutoKill(false).Pause();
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
    /// Same pattern as setFork, but the triangular fork hits the cow monster and frees the second
    /// dark soul. Step 6 requires setFork and setDeathNote to be recorded already.
    /// </summary>
    public void setTriangularFork()
    {
        if (m_OperationDic.ContainsKey("setFork") && m_OperationDic.ContainsKey("setDeathNote"))
        {
            m_StepNow = 6;
        }
        Sequence tweener = DOTween.Sequence()
        .AppendCallback(() =>
        {
            image_FlyTriangularFork.transform.DOMove(go_Tra_MonsterCow.transform.position, 0.3f);
            go_Tra_MonsterCow.GetComponent<SwitchSprit>().switchSprit();
        })
        .AppendInterval(0.3f)
        .AppendCallback(() =>
        {
            image_FlyTriangularFork.SetActive(false);
            go_Tra_DarkSoul2.GetComponent<SwitchSprit>().switchSprit();
            go_Tra_DarkSoul2.GetComponent<DOTweenAnimation>().DOPlay();
        })
        .AppendInterval(1.5f)
        .AppendCallback(() =>
        {
            image_GetDarkSoul2.raycastTarget = true;
        })
        .SetAutoKill(false).Pause();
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
    /// Same pattern with the death note going to Yama and freeing the first dark soul. Step 6
    /// requires both fork operations to be recorded already.
    /// </summary>
    public void setDeathNote()
    {
        if (m_OperationDic.ContainsKey("setFork") && m_OperationDic.ContainsKey("setTriangularFork"))
        {
            m_StepNow = 6;
        }
        Sequence tweener = DOTween.Sequence()
        .AppendCallback(() =>
        {
            image_FlyDeathNote.transform.DOMove(go_Tra_Yama.transform.position, 0.3f);
            go_Tra_Yama.GetComponent<SwitchSprit>().switchSprit();
        })
        .AppendInterval(0.3f)
        .AppendCallback(() =>
        {
            image_FlyDeathNote.SetActive(false);
            go_Tra_DarkSoul1.GetComponent<SwitchSprit>().switchSprit();
            go_Tra_DarkSoul1.GetComponent<DOTweenAnimation>().DOPlay();
        })
        .AppendInterval(1.5f)
        .AppendCallback(() =>
        {
            image_GetDarkSoul1.raycastTarget = true;
        })
        .SetAutoKill(false).Pause();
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
    /// Gives the first dark soul to the landlord lying on the floor. On arrival, the floor image is
    /// swapped for the standing one and darkSoulCount rises by one. Unlike the standing handlers,
    /// it neither fades the standing image nor checks for step 9.
    /// </summary>
    public void clickOnFloorLandlord1()
    {
        windowBag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        Sequence tweener = DOTween.Sequence()
        .AppendCallback(() =>
        {
            // The item is removed when the sequence starts. A sequence queued behind mainSeq
            // leaves the item in the bag until mainSeq reaches its callback.
            windowBag.DeleteItem("L28DarkSoul1");
            image_FlyDarkSoul1.transform.DOMove(image_LandlordOnFloor.transform.position, 0.3f);
        })
        .AppendInterval(0.3f)
        .AppendCallback(() =>
        {
            image_FlyDarkSoul1.SetActive(false);
            image_LandlordOnFloor.SetActive(false);
            image_LandlordStand.SetActive(true);
            darkSoulCount++;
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
    /// Same as clickOnFloorLandlord1, using the second soul.
    /// </summary>
    public void clickOnFloorLandlord2()
    {
        windowBag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        Sequence tweener = DOTween.Sequence()
        .AppendCallback(() =>
        {
            windowBag.DeleteItem("L28DarkSoul2");
            image_FlyDarkSoul2.transform.DOMove(image_LandlordOnFloor.transform.position, 0.3f);
        })
        .AppendInterval(0.3f)
        .AppendCallback(() =>
        {
            image_FlyDarkSoul2.SetActive(false);
            image_LandlordOnFloor.SetActive(false);
            image_LandlordStand.SetActive(true);
            darkSoulCount++;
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
    /// Same as clickOnFloorLandlord1, using the third soul.
    /// </summary>
    public void clickOnFloorLandlord3()
    {
        windowBag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        Sequence tweener = DOTween.Sequence()
        .AppendCallback(() =>
        {
            windowBag.DeleteItem("L28DarkSoul3");
            image_FlyDarkSoul3.transform.DOMove(image_LandlordOnFloor.transform.position, 0.3f);
        })
        .AppendInterval(0.3f)
        .AppendCallback(() =>
        {
            image_FlyDarkSoul3.SetActive(false);
            image_LandlordOnFloor.SetActive(false);
            image_LandlordStand.SetActive(true);
            darkSoulCount++;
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
    /// Gives the first dark soul to the standing landlord. After the 0.3 s throw lands,
    /// darkSoulCount rises, step 9 is set once the count reaches three, and the standing image
    /// fades toward count/3 alpha.
    /// </summary>
    public void clickStandLandlord1()
    {
        windowBag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        Sequence tweener = DOTween.Sequence()
        .AppendCallback(() =>
        {
            windowBag.DeleteItem("L28DarkSoul1");
            image_FlyDarkSoul1.transform.DOMove(image_LandlordStand.transform.position, 0.3f);
        })
        .AppendInterval(0.3f)
        .AppendCallback(() =>
        {
            image_FlyDarkSoul1.SetActive(false);
            image_LandlordOnFloor.SetActive(false);
            image_LandlordStand.SetActive(true);
            darkSoulCount++;
            // Any count of three or more sets step 9.
            if(darkSoulCount >= 3)
            {
                m_StepNow = 9;
            }
            // The float cast avoids integer division: a count of 1 gives alpha 0.33, 2 gives 0.67
            // and 3 gives 1, each reached over 0.1 s. Without the cast, 1/3 and 2/3 would both be
            // 0.
            image_LandlordStand.GetComponent<Image>().DOFade((float)darkSoulCount / 3, 0.1f);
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
    /// Same as clickStandLandlord1, using the second soul.
    /// </summary>
    public void clickStandLandlord2()
    {
        windowBag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        Sequence tweener = DOTween.Sequence()
        .AppendCallback(() =>
        {
            windowBag.DeleteItem("L28DarkSoul2");
            image_FlyDarkSoul2.transform.DOMove(image_LandlordStand.transform.position, 0.3f);
        })
        .AppendInterval(0.3f)
        .AppendCallback(() =>
        {
            image_FlyDarkSoul2.SetActive(false);
            image_LandlordOnFloor.SetActive(false);
            image_LandlordStand.SetActive(true);
            darkSoulCount++;
            if (darkSoulCount >= 3)
            {
                m_StepNow = 9;
            }
            image_LandlordStand.GetComponent<Image>().DOFade((float)darkSoulCount / 3, 0.1f);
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
    /// Same as clickStandLandlord1, using the third soul.
    /// </summary>
    public void clickStandLandlord3()
    {
        windowBag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        Sequence tweener = DOTween.Sequence()
        .AppendCallback(() =>
        {
            windowBag.DeleteItem("L28DarkSoul3");
            image_FlyDarkSoul3.transform.DOMove(image_LandlordStand.transform.position, 0.3f);
        })
        .AppendInterval(0.3f)
        .AppendCallback(() =>
        {
            image_FlyDarkSoul3.SetActive(false);
            image_LandlordOnFloor.SetActive(false);
            image_LandlordStand.SetActive(true);
            darkSoulCount++;
            if (darkSoulCount >= 3)
            {
                m_StepNow = 9;
            }
            image_LandlordStand.GetComponent<Image>().DOFade((float)darkSoulCount / 3, 0.1f);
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
    /// Picks the standing landlord up into the bag without building a sequence or looking at
    /// animing. Exactly three souls gives L28HealthyLandlord; any other count, such as 0, 2 or 4,
    /// gives L28WeakLandlord. Both items are given from the standing image's position.
    /// </summary>
    public void clickStandLandlord4()
    {
        if(darkSoulCount == 3)
        {
            image_LandlordStand.SetActive(false);
            windowBag.GetItem("L28HealthyLandlord", true, image_LandlordStand.transform.position);
        }
        else
        {
            image_LandlordStand.SetActive(false);
            windowBag.GetItem("L28WeakLandlord", true, image_LandlordStand.transform.position);
        }
    }

    /// <summary>
    /// Throwing the triangular fork at the crowd. Failed(0, 0, 5) and achievement 1 are reported as
    /// soon as the sequence starts. The fork then spins into throwWeaponePoint, every weapon in
    /// image_Weapons appears, and the fight cloud starts with a looping fight sound.
    /// </summary>
    public void clickCrowd1()
    {
        windowBag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        Sequence tweener = DOTween.Sequence()
        .AppendCallback(() =>
        {
            Failed(0, 0, 5);
            GetAchieve(1);
            image_FlyTriangularForkInScene1.transform.DOMove(throwWeaponePoint.position, 0.5f);
            // Scale to zero and a 720 degree local Z rotation run over the same 0.5 s as the move,
            // so the fork turns twice while shrinking into the point. FastBeyond360 lets the
            // rotation pass a full turn instead of taking the shortest path.
            image_FlyTriangularForkInScene1.transform.DOScale(new Vector3(0, 0, 0), 0.5f).SetEase(Ease.Linear);
            image_FlyTriangularForkInScene1.transform.DOLocalRotate(new Vector3(0, 0, 720), 0.5f, RotateMode.FastBeyond360);
        })
        .AppendInterval(0.5f)
        .AppendCallback(() =>
        {
            image_FlyTriangularForkInScene1.SetActive(false);
            foreach (GameObject item in image_Weapons)
            {
                item.SetActive(true);
            }
        })
        .AppendInterval(0.8f)
        .AppendCallback(() =>
        {
            go_Tra_CloundFight.GetComponent<SwitchSprit>().switchSprit();
            // This sound loops, and nothing in this sequence stops it. The trailing 0.3 s interval
            // only keeps the sequence running briefly after the fight starts.
            SoundManager.Instance.PlayEffect(SoundName.effect_fight, true);
        })
        .AppendInterval(0.3f)
        .SetAutoKill(false).Pause();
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
    /// Same result as clickCrowd1 but with the regular fork, which is also removed from the bag as
    /// the throw starts.
    /// </summary>
    public void clickCrowd2()
    {
        windowBag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        Sequence tweener = DOTween.Sequence()
        .AppendCallback(() =>
        {
            Failed(0, 0, 5);
            GetAchieve(1);
            windowBag.DeleteItem("L28Fork");
            image_FlyForkInScene1.transform.DOMove(throwWeaponePoint.position, 0.5f);
            image_FlyForkInScene1.transform.DOScale(new Vector3(0, 0, 0), 0.5f).SetEase(Ease.Linear);
            image_FlyForkInScene1.transform.DOLocalRotate(new Vector3(0, 0, 720), 0.5f, RotateMode.FastBeyond360);
        })
        .AppendInterval(0.5f)
        .AppendCallback(() =>
        {
            image_FlyForkInScene1.SetActive(false);
            foreach (GameObject item in image_Weapons)
            {
                item.SetActive(true);
            }
        })
        .AppendInterval(0.8f)
        .AppendCallback(() =>
        {
            go_Tra_CloundFight.GetComponent<SwitchSprit>().switchSprit();
            SoundManager.Instance.PlayEffect(SoundName.effect_fight, true);
        })
        .AppendInterval(0.3f)
        .SetAutoKill(false).Pause();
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
    /// Throwing the weak landlord at the crowd. Failed(0, 0, 7) and achievement 2 are reported, the
    /// landlord item leaves the bag, and the crowd swaps from go_Tra_Crowd2 to go_Tra_Crowd1. After
    /// 3.5 s, a fight plays before everyone is shown bound.
    /// </summary>
    public void clickCrowd3()
    {
        windowBag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        Sequence tweener = DOTween.Sequence()
        .AppendCallback(() =>
        {
            Failed(0, 0, 7);
            GetAchieve(2);
            windowBag.DeleteItem("L28WeakLandlord");
            image_FlyLandlord.transform.DOMove(throwWeaponePoint.transform.position, 0.3f);
        })
        .AppendInterval(0.3f)
        .AppendCallback(() =>
        {
            image_FlyLandlord.SetActive(false);
            go_Tra_Crowd2.SetActive(false);
            go_Tra_Crowd1.SetActive(true);
        })
        .AppendInterval(3.5f)
        .AppendCallback(() =>
        {
            go_Tra_CloundFight.GetComponent<SwitchSprit>().switchSprit();
            // Here the fight sound is played once, not looped as in clickCrowd1 and clickCrowd2.
            SoundManager.Instance.PlayEffect(SoundName.effect_fight, 1, false);
        })
        .AppendInterval(go_Tra_CloundFight.GetComponent<SwitchSprit>().swicthTime/999*4)
        .AppendCallback(()=>
        {
            // Runs after an interval of swicthTime / 999 * 4, evaluated once when clickCrowd3
            // builds the sequence. For example, a swicthTime of 999 gives 4 s before the bound
            // scene replaces the fight cloud and bind objects.
            SoundManager.Instance.PlayEffect(SoundName.effect_masterAwkward, 1, false);
            go_Tra_CloundFight.SetActive(false);
            go_Tra_Bind.SetActive(false);
            image_AllBind.SetActive(true);
        })
        .SetAutoKill(false).Pause();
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
    /// Handing the landlord to the crowd. Success(1, 1, 2) and achievement 0 are reported at the
    /// start, and after the 0.3 s throw both crowd halves play their DOTweenAnimations.
    /// </summary>
    public void clickCrowd4()
    {
        windowBag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        Sequence tweener = DOTween.Sequence()
        .AppendCallback(() =>
        {
            Success(1, 1, 2);
            GetAchieve(0);
            image_FlyLandlord.transform.DOMove(throwWeaponePoint.transform.position, 0.3f);
        })
        .AppendInterval(0.3f)
        .AppendCallback(() =>
        {
            image_FlyLandlord.SetActive(false);
            go_Tra_CrowdLeft.GetComponent<DOTweenAnimation>().DOPlay();
            go_Tra_CrowdRight.GetComponent<DOTweenAnimation>().DOPlay();
        })
        .SetAutoKill(false).Pause();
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
    /// Sets step 7 only when getDarkSoul2 and getDarkSoul3 are already in m_OperationDic. The step
    /// therefore advances on whichever collection call finds the other two already recorded.
    /// </summary>
    public void getDarkSoul1()
    {
        if (m_OperationDic.ContainsKey("getDarkSoul2") && m_OperationDic.ContainsKey("getDarkSoul3"))
        {
            m_StepNow = 7;
        }
    }

    /// <summary>
    /// Same check, requiring getDarkSoul1 and getDarkSoul3.
    /// </summary>
    public void getDarkSoul2()
    {
        if (m_OperationDic.ContainsKey("getDarkSoul1") && m_OperationDic.ContainsKey("getDarkSoul3"))
        {
            m_StepNow = 7;
        }
    }

    /// <summary>
    /// Same check, requiring getDarkSoul1 and getDarkSoul2.
    /// </summary>
    public void getDarkSoul3()
    {
        if (m_OperationDic.ContainsKey("getDarkSoul1") && m_OperationDic.ContainsKey("getDarkSoul2"))
        {
            m_StepNow = 7;
        }
    }
}
