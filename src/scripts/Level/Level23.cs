/*
 * Runs one puzzle level's scripted reactions: each public click handler builds a paused DOTween
 * sequence of timed callbacks that move props, swap which images are active, play sounds and
 * report outcomes through base-class calls. Every click handler ends with the same dispatch: if
 * animing is set it queues its sequence behind mainSeq and turns on input blocking, otherwise it
 * kills mainSeq and plays at once. The handlers share state through fields. weaponCount caps
 * getWeapon and drops when the wrench or bat is thrown at the chicken, countFall1 and countFall2
 * count finished feather falls, and isGetNormalFeather lets the two feather pickups grant the
 * normal feather only once between them.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Level23 : LevelBase
{
    /// <summary>
    /// Sequence the click handlers either extend or kill; when animing is true a handler appends a
    /// callback that starts its own sequence after whatever mainSeq still has queued, otherwise it
    /// kills mainSeq without completing it.
    /// </summary>
    Sequence mainSeq;
    /// <summary>
    /// Chooses between the queue-behind-mainSeq and kill-and-play branches at the end of every
    /// click handler.
    /// </summary>
    bool animing;
    /// <summary>
    /// Fetched again from WindowManager at the start of each bag-using handler, then read later by
    /// that handler's delayed callbacks.
    /// </summary>
    Window_Bag windowBag;

    public GameObject go_AngryFire;
    public GameObject image_FlyAngryFire;
    public GameObject image_FireBurn;
    public GameObject go_Tra_WukongSoul;
    public GameObject image_WukongInit;
    public GameObject image_WukongFear;
    public RectTransform flyAngryFirePoint;
    public GameObject[] go_Tra_Flame;
    public GameObject image_Scolopendra1;
    public GameObject iamge_Scolopendra2;
    public GameObject image_LightArea;
    public GameObject[] go_Tra_Spider;


    public GameObject image_FlyFeather;
    public GameObject image_FlyWrench;
    public GameObject image_FlyPig;
    public GameObject image_FlyBaseballBat;
    public GameObject image_Chicken1;
    public GameObject image_Chicken2;

    public GameObject image_AllBlack;
    public GameObject image_AllBind;
    public GameObject image_AllPeople;

    public GameObject image_Feather1;
    public GameObject image_Feather12;
    public GameObject image_Feather2;

    public GameObject image_ChickenMark1;
    public GameObject image_ChickenMark2;
    public GameObject image_ChickenMark3;

    public AnimationCurve animationCurve1;
    public AnimationCurve animationCurve2;
    /// <summary>
    /// Set true when the matching feather starts falling in clickChicken1, clickChicken2 or
    /// clickChicken3 respectively.
    /// </summary>
    bool isFeather1;
    bool isFeather12;
    bool isFeather2;

    public GameObject image_FeatherFall1;
    public GameObject image_FeatherFall2;

    public GameObject image_FlyFeatherNormal;
    /// <summary>
    /// Shared by getNormalFeather1 and getNormalFeather2, so whichever runs first grants the item
    /// and every later call to either returns early.
    /// </summary>
    bool isGetNormalFeather;
    /// <summary>
    /// Incremented once per completed fall in clickChicken1 and clickChicken2; the feather pickups
    /// hide the fallen image only when the matching count is exactly 1.
    /// </summary>
    int countFall1;
    int countFall2;
    private void Awake()
    {
        // Runs once at startup, before any click handler can fire.
        go_AngryFire.GetComponent<SwitchSprit>().switchSprit();
    }
    public void clickWukong()
    {
        // The sequence is built paused with auto-kill off, so nothing plays until the dispatch
        // below calls Play, and the sequence is not destroyed when it finishes.
        Sequence tweener = DOTween.Sequence()
            .AppendCallback(() =>
            {
                GetAchieve(1);
                Failed(0, 0, 3);
                // The 0.3 s move matches the following 0.3 s interval, so the fire is hidden and
                // the burn starts just as it reaches Wukong.
                image_FlyAngryFire.transform.DOMove(image_WukongInit.transform.position, 0.3f);
            })
            .AppendInterval(0.3f)
            .AppendCallback(() =>
            {
                SoundManager.Instance.PlayEffect(SoundName.effect_strongFire);
                image_FlyAngryFire.SetActive(false);
                image_FireBurn.GetComponent<DOTweenAnimation>().DOPlay();
            })
            .AppendInterval(image_FireBurn.GetComponent<DOTweenAnimation>().duration / 2)
            .AppendCallback(() =>
            {
                SoundManager.Instance.PlayEffectDelay(SoundName.effect_dead, 0.3f);
                go_Tra_WukongSoul.GetComponent<SwitchSprit>().switchSprit();
                // Y and X are tweened separately with different lengths and eases, so the soul
                // rises steadily for 4 s while its sideways motion follows the elastic ease over
                // 10 s.
                go_Tra_WukongSoul.transform.DOLocalMoveY(800, 4).SetEase(Ease.Linear);
                go_Tra_WukongSoul.transform.DOLocalMoveX(10000, 10).SetEase(Ease.InElastic);
            })
            .AppendInterval(0.3f)
            .SetAutoKill(false)
            .Pause();

        // Queued branch: the loading background is made a raycast target and the pointer
        // transform's tweens are paused, then this sequence is started from a callback appended to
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
            // Immediate branch: killing with false stops mainSeq where it is without jumping it to
            // its end state.
            mainSeq.Kill(false);
            tweener.Play();
        }

    }

    public void clickCave()
    {
        Sequence tweener = DOTween.Sequence()
            .AppendCallback(() =>
            {
                image_FlyAngryFire.transform.DOMove(flyAngryFirePoint.position, 0.3f);
            })
            .AppendInterval(0.3f)
            .AppendCallback(() =>
            {
                // The loop started here is stopped by StopEffectLoop two steps later, once the
                // light animation is a third done.
                SoundManager.Instance.PlayEffect(SoundName.effect_fire,true);
                image_FlyAngryFire.SetActive(false);
                foreach (var tra in go_Tra_Flame)
                {
                    tra.GetComponent<SwitchSprit>().switchSprit();
                    tra.GetComponent<DOTweenAnimation>().DOPlay();
                }
                foreach (var tra in go_Tra_Spider)
                {
                    tra.GetComponent<SwitchSprit>().switchSprit();
                }
                image_WukongInit.SetActive(false);
                image_WukongFear.SetActive(true);
            })
            .AppendInterval(2)
            .AppendCallback(() =>
            {
                image_Scolopendra1.SetActive(true);
                image_LightArea.GetComponent<DOTweenAnimation>().DOPlay();
            })
            .AppendInterval(image_LightArea.GetComponent<DOTweenAnimation>().duration * 0.33f)
            .AppendCallback(() =>
            {
                SoundManager.Instance.StopEffectLoop();
                foreach(var tra in go_Tra_Flame)
                {
                    // Playing backwards rewinds the flame animations that were started forward two
                    // steps earlier.
                    tra.GetComponent<DOTweenAnimation>().DOPlayBackwards();
                }
            })
            .AppendInterval(image_LightArea.GetComponent<DOTweenAnimation>().duration * 0.33f)
            .AppendCallback(() =>
            {
                image_LightArea.GetComponent<DOTweenAnimation>().DOPause();

                foreach (var tra in go_Tra_Spider)
                {
                    // indexSave is reset to 0 before switchSprit so each spider switches from a
                    // known starting index.
                    tra.GetComponent<SwitchSprit>().indexSave = 0;
                    tra.GetComponent<SwitchSprit>().switchSprit();
                }
                // The three scolopendra click areas receive pointer events only from here on, so
                // those handlers cannot be reached until this sequence finishes.
                image_ClickScolopendra1.raycastTarget = true;
                image_ClickScolopendra2.raycastTarget = true;
                image_ClickScolopendra3.raycastTarget = true;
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
            mainSeq.Kill(false);
            tweener.Play();
        }

    }

    public void clickScolopendra1()
    {
        windowBag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);

        Sequence tweener = DOTween.Sequence()
            .AppendCallback(() =>
            {
                Success(1,1,3);
                GetAchieve(0);
                // The feather arrives after 0.3 s but the next step waits 0.5 s, leaving a 0.2 s
                // pause on contact before the swap.
                image_FlyFeather.transform.DOMove(image_Scolopendra1.transform.position, 0.3f);
            })
            .AppendInterval(0.5f)
            .AppendCallback(() =>
            {
                SoundManager.Instance.PlayEffect(SoundName.effect_xiadao);
                image_FlyFeather.SetActive(false);
                image_Scolopendra1.SetActive(false);
                iamge_Scolopendra2.SetActive(true);
                image_LightArea.SetActive(false);
            })
            .AppendInterval(0.5f)
            .AppendCallback(() =>
            {
                SoundManager.Instance.PlayEffect(SoundName.effect_masterSuccess);
                iamge_Scolopendra2.SetActive(false);
                foreach (var tra in go_Tra_Spider)
                {
                    // isDisappear is cleared before switchSprit so the spiders' switch runs with
                    // that flag off.
                    tra.GetComponent<SwitchSprit>().isDisappear = false;
                    tra.GetComponent<SwitchSprit>().switchSprit();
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
            mainSeq.Kill(false);
            tweener.Play();
        }
    }

    public void clickScolopendra2()
    {
        windowBag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);

        Sequence tweener = DOTween.Sequence()
            .AppendCallback(() =>
            {
                Failed(0,0,5.5f);
                GetAchieve(2);
                // The normal feather is aimed at image_Scolopendra1's position, the same target as
                // in clickScolopendra1.
                image_FlyFeatherNormal.transform.DOMove(image_Scolopendra1.transform.position, 0.3f);
            })
            .AppendInterval(0.3f)
            .AppendCallback(() =>
            {
                image_FlyFeatherNormal.SetActive(false);
                image_LightArea.GetComponent<DOTweenAnimation>().DOPlay();
                SoundManager.Instance.PlayEffect(SoundName.effect_angryb);
            })
            .AppendInterval(image_LightArea.GetComponent<DOTweenAnimation>().duration * 0.5f)
            .AppendCallback(() =>
            {
                image_AllBlack.SetActive(true);
                image_AllPeople.SetActive(false);
                SoundManager.Instance.PlayEffect(SoundName.effect_fight);
            })
            .AppendInterval(1.5f)
            .AppendCallback(() =>
            {
                SoundManager.Instance.PlayEffect(SoundName.effect_masterAwkward);
                // The L23Pig item is removed from the bag at the end of both failing scolopendra
                // outcomes.
                windowBag.DeleteItem("L23Pig");
                image_AllBind.SetActive(true);
                image_AllBlack.SetActive(false);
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
            mainSeq.Kill(false);
            tweener.Play();
        }
    }

    /// <summary>
    /// Same outcome as clickScolopendra2 without the thrown feather: the light plays at once and
    /// the bound image appears 1 s after the blackout instead of 1.5 s.
    /// </summary>
    public void clickScolopendra3()
    {
        windowBag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);

        Sequence tweener = DOTween.Sequence()
            .AppendCallback(() =>
            {
                Failed(0, 0, 5);
                GetAchieve(2);
                image_LightArea.GetComponent<DOTweenAnimation>().DOPlay();
            })
            .AppendInterval(image_LightArea.GetComponent<DOTweenAnimation>().duration * 0.5f)
            .AppendCallback(() =>
            {
                image_AllBlack.SetActive(true);
                image_AllPeople.SetActive(false);
                SoundManager.Instance.PlayEffect(SoundName.effect_masterAwkward);
            })
            .AppendInterval(1)
            .AppendCallback(() =>
            {
                windowBag.DeleteItem("L23Pig");
                image_AllBind.SetActive(true);
                image_AllBlack.SetActive(false);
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
            mainSeq.Kill(false);
            tweener.Play();
        }
    }

    public void clickChicken1()
    {
        windowBag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);

        Sequence tweener = DOTween.Sequence()
            .AppendCallback(() =>
            {
                image_FlyWrench.transform.DOMove(image_Chicken1.transform.position, 0.5f);
                // FastBeyond360 is needed because 720 degrees equals 0 modulo 360; without it the
                // shortest-path rotation would not spin at all, with it the wrench makes two full
                // turns.
                image_FlyWrench.transform.DOLocalRotate(new Vector3(0,0,720), 0.52f, RotateMode.FastBeyond360);
            })
            .AppendInterval(0.5f)
            .AppendCallback(() =>
            {
                SoundManager.Instance.PlayEffect(SoundName.effect_chickenCry);
                image_Chicken1.SetActive(false);
                image_Chicken2.SetActive(true);
                image_ChickenMark1.SetActive(true);
                image_ChickenMark2.SetActive(true);
                image_FlyWrench.SetActive(false);
            })
            .AppendInterval(0.5f)
            .AppendCallback(() =>
            {
                image_Chicken1.SetActive(true);
                image_Chicken2.SetActive(false);
                image_ChickenMark1.SetActive(false);
                image_ChickenMark2.SetActive(false);
                image_Feather1.SetActive(true);
                // X follows animationCurve2 while Y moves linearly over the same 1.2 s, so the
                // curve shapes the sideways drift of a steady fall.
                image_Feather1.transform.DOLocalMoveX(-50, 1.2f).SetEase(animationCurve2);
                image_Feather1.transform.DOLocalMoveY(-666, 1.2f).SetEase(Ease.Linear);
                isFeather1 = true;
                // Frees one slot under the cap of 2 in getWeapon, so another weapon can be picked
                // up after this throw.
                weaponCount--;
                // The wrench is returned to its local origin and shown again so it can be thrown
                // on a later click.
                image_FlyWrench.transform.localPosition = new Vector3();
                image_FlyWrench.SetActive(true);
            })
            .AppendInterval(1.3f)
            .AppendCallback(() =>
            {
                image_Feather1.SetActive(false);
                // Resetting the local position lets the same feather fall from the start if this
                // handler runs again.
                image_Feather1.transform.localPosition = new Vector3(0, 0, 0);
                image_FeatherFall1.SetActive(true);
                countFall1++;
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
            mainSeq.Kill(false);
            tweener.Play();
        }
    }

    public void clickChicken2()
    {
        windowBag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);

        Sequence tweener = DOTween.Sequence()
            .AppendCallback(() =>
            {
                // The bat targets image_Chicken1, the image shown in the chicken's resting state.
                image_FlyBaseballBat.transform.DOMove(image_Chicken1.transform.position, 0.5f);
                image_FlyBaseballBat.transform.DOLocalRotate(new Vector3(0, 0, 720), 0.52f, RotateMode.FastBeyond360);
            })
            .AppendInterval(0.5f)
            .AppendCallback(() =>
            {
                SoundManager.Instance.PlayEffect(SoundName.effect_chickenCry);
                image_Chicken1.SetActive(false);
                image_Chicken2.SetActive(true);
                // Only the first mark appears for the bat; the wrench shows two marks and the pig
                // three.
                image_ChickenMark1.SetActive(true);
                image_FlyBaseballBat.SetActive(false);
            })
            .AppendInterval(0.5f)
            .AppendCallback(() =>
            {
                image_Chicken1.SetActive(true);
                image_Chicken2.SetActive(false);
                image_ChickenMark1.SetActive(false);
                image_Feather12.SetActive(true);
                image_Feather12.transform.DOLocalMoveY(-628, 1.5f).SetEase(Ease.Linear);
                image_Feather12.transform.DOLocalMoveX(-140,1.5f).SetEase(animationCurve2);
                isFeather12 = true;
                weaponCount--;
                image_FlyBaseballBat.transform.localPosition = new Vector3();
                image_FlyBaseballBat.SetActive(true);
            })
            .AppendInterval(1.6f)
            .AppendCallback(() =>
            {
                image_Feather12.SetActive(false);
                image_Feather12.transform.localPosition = new Vector3();
                image_FeatherFall2.SetActive(true);
                countFall2++;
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
            mainSeq.Kill(false);
            tweener.Play();
        }
    }
    /// <summary>
    /// Unlike the wrench and bat throws, this leaves weaponCount unchanged, does not re-show the
    /// thrown pig and has no final step, so countFall counters and resting feather images are
    /// untouched.
    /// </summary>
    public void clickChicken3()
    {
        windowBag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);

        Sequence tweener = DOTween.Sequence()
            .AppendCallback(() =>
            {
                image_FlyPig.transform.DOMove(image_Chicken1.transform.position, 0.3f);
                image_FlyPig.GetComponent<DOTweenAnimation>().DOPlay();
            })
            .AppendInterval(0.3f)
            .AppendCallback(() =>
            {
                SoundManager.Instance.PlayEffect(SoundName.effect_chickenCry);
                image_Chicken1.SetActive(false);
                image_Chicken2.SetActive(true);
                image_ChickenMark1.SetActive(true);
                image_ChickenMark2.SetActive(true);
                image_ChickenMark3.SetActive(true);
                image_FlyPig.SetActive(false);
            })
            .AppendInterval(0.5f)
            .AppendCallback(() =>
            {
                image_Chicken1.SetActive(true);
                image_Chicken2.SetActive(false);
                image_ChickenMark1.SetActive(false);
                image_ChickenMark2.SetActive(false);
                image_ChickenMark3.SetActive(false);
                image_Feather2.SetActive(true);
                image_Feather2.transform.DOLocalMoveY(-720, 2).SetEase(Ease.Linear);
                image_Feather2.transform.DOLocalMoveX(-130, 2).SetEase(animationCurve2);
                // The fall lasts 2 s, but the sequence ends at this callback while the feather is
                // still moving.
                isFeather2 = true;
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
            mainSeq.Kill(false);
            tweener.Play();
        }
    }
    int weaponCount;

    /// <summary>
    /// Gives the wrench if the bag lacks it, otherwise the bat, counting each grant. From 0 with an
    /// empty bag: first call gives the wrench (count 1), second gives the bat (count 2), third
    /// returns early until a throw in clickChicken1 or clickChicken2 lowers the count.
    /// </summary>
    public void getWeapon()
    {
        if(weaponCount >= 2)
        {
            return;
        }
        windowBag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        if(!windowBag.HasItem("L23Wrench"))
        {
            windowBag.GetItem("L23Wrench");
            weaponCount++;
            return;
        }
        windowBag.GetItem("L23BaseballBat");
        weaponCount++;
    }

    public void getNormalFeather1()
    {
        if (isGetNormalFeather)
        {
            return;
        }
        isGetNormalFeather = true;
        windowBag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        windowBag.GetItem("L23FeatherNormal");

        // The fallen image is hidden only when countFall1 is exactly 1; at 0 the fall never
        // finished and at 2 or more it is left shown.
        if(countFall1 == 1)
        {
            image_FeatherFall1.SetActive(false);
        }
    }
    public void getNormalFeather2()
    {
        if (isGetNormalFeather)
        {
            return;
        }
        isGetNormalFeather = true;
        windowBag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        windowBag.GetItem("L23FeatherNormal");

        // Same rule as getNormalFeather1, applied to the second fall spot and countFall2.
        if (countFall2 == 1)
        {
            image_FeatherFall2.SetActive(false);
        }
    }

    /// <summary>
    /// The three scolopendra click images start receiving raycasts only at the end of clickCave.
    /// </summary>
    public Image image_ClickChicken1;
    public Image image_ClickChicken2;
    public Image image_ClickChicken3;
    public Image image_ClickScolopendra1;
    public Image image_ClickScolopendra2;
    public Image image_ClickScolopendra3;
}
