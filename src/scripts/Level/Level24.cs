/*
 * Drives this level's scripted reactions to player clicks. Each public handler builds a paused
 * DOTween sequence of callbacks and intervals with auto-kill off. If animing is true, the handler
 * blocks input through the loading background, pauses the pointer tween and appends the new
 * sequence to mainSeq. Otherwise it kills mainSeq and plays the new sequence at once. Update runs
 * a one-second lerp of the phone scroll view whenever stopMove is set, which setGodReturn uses to
 * scroll down and back. Shared flags link the handlers: setPhoto clears isCanGotoTwo to lock the
 * phone scene, and clickMonster2 sets isBottleUsed, which setPhoto's last step checks.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Level24 : LevelBase
{
    /// <summary>
    /// While animing is true, new handler sequences are appended to this one so they start after it
    /// finishes; otherwise it is killed.
    /// </summary>
    private Sequence mainSeq;

    /// <summary>
    /// Chooses between queueing a handler's sequence behind mainSeq and replacing mainSeq outright.
    /// </summary>
    private bool animing;

    private Window_Bag windowBag;

    private bool isGetPhoto;

    public GameObject image_PhotoFrame;

    public GameObject go_Adapt_Scene2;

    public GameObject go_Adapt_Scene1;

    public GameObject image_GoodButton;

    public Text text_GoodCount;

    public GameObject image_AngryGod;

    public GameObject image_Mountain;

    public GameObject go_Tra_AllPeople;

    public GameObject go_Tra_WukongSoul;

    public GameObject go_Tra_MasterSoul;

    public GameObject go_Tra_PigSoul;

    public GameObject go_Tra_ShaSoul;

    public GameObject go_Tra_HorseSoul;

    public ScrollRect mobileScroll;

    public GameObject image_PhotoCase;

    /// <summary>
    /// While true, Update drives mobileScroll toward targetVertical; it is cleared once startTime
    /// reaches one second.
    /// </summary>
    private bool stopMove;

    /// <summary>
    /// Seconds since the current scroll began, also used directly as the Lerp fraction.
    /// </summary>
    private float startTime;

    private float targetVertical;

    /// <summary>
    /// Scroll position saved when the photo case opens, so closing it can scroll back there.
    /// </summary>
    private float targetVerticalBefor;

    /// <summary>
    /// True while the photo case is open; it keeps the scroll view disabled after the lerp
    /// finishes.
    /// </summary>
    private bool isOpenReturn;

    public GameObject image_FlyPhoto;

    public GameObject image_ElephantMonsterStand;

    public GameObject image_ElephantMonsterRunAway;

    public GameObject image_RocMonsterStand;

    public GameObject image_RocMonsterRunAway;

    public GameObject image_LionMonsterStand;

    public GameObject image_LionMonsterRunAway;

    public GameObject image_BottleDrop;

    /// <summary>
    /// Set by clickMonster2; setPhoto's final step reports failure only if this is still false.
    /// </summary>
    private bool isBottleUsed;

    /// <summary>
    /// Scratch list that is refilled with one object's DOTweenAnimation components and then
    /// consumed by stopAnimation.
    /// </summary>
    private List<DOTweenAnimation> doTweenAnimationList;

    public GameObject image_BottleInSky;

    public GameObject image_FlyBottle;

    public GameObject go_Tra_MasterBubble;

    public GameObject image_Email;

    public GameObject image_GodHead;

    public GameObject image_ChatFrame;

    /// <summary>
    /// Cleared by setPhoto, after which clickMobilePhone no longer switches to the phone scene.
    /// </summary>
    private bool isCanGotoTwo = true;

    public Image image_OK;

    public GameObject go_Tra_Monster;

    public GameObject image_ElephantMonsterMark;

    public GameObject image_RocMonsterMark;

    public GameObject image_LionMonsterMark;

    public GameObject[] go_Tra_Flsh;

    private void Awake()
    {
        // Created here so that clickMonster2 can clear and refill the list without a null check.
        doTweenAnimationList = new List<DOTweenAnimation>();
    }

    private void Update()
    {
        if (stopMove)
        {
            // The scroll view is disabled on every frame of the lerp, so user dragging cannot
            // fight the scripted motion, even if another method re-enabled it.
            mobileScroll.enabled = false;
            startTime += Time.deltaTime;
            // The accumulated time is the Lerp fraction, so each frame closes a growing share of
            // the remaining gap, which speeds up the approach. At 60 fps t is about 0.017, then
            // 0.033, and so on. Lerp clamps t, so once startTime reaches 1 the position equals
            // targetVertical exactly.
            mobileScroll.verticalNormalizedPosition = Mathf.Lerp(mobileScroll.verticalNormalizedPosition, targetVertical, startTime);
            if (startTime >= 1f)
            {
                stopMove = false;
                // Scrolling is handed back to the user only when the lerp closed the photo case;
                // after opening it stays locked.
                if (!isOpenReturn)
                {
                    mobileScroll.enabled = true;
                }
            }
        }
    }

    public void clickMonster1()
    {
        // The bag window is looked up again on each click rather than cached from an earlier
        // handler.
        windowBag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        // Built paused and with auto-kill off, so it survives until it is played, either here or
        // from a mainSeq callback.
        Sequence tweener = DOTween.Sequence().AppendCallback(delegate
        {
            SoundManager.Instance.PlayEffect(SoundName.effect_camera);
            foreach (GameObject flash in go_Tra_Flsh)
            {
                flash.SetActive(true);
            }
            windowBag.UnSelectItem();
        }).AppendInterval(0.4f)
            .AppendCallback(delegate
            {
                // After the 0.4 s flash, the photo item is added to the bag, starting from the
                // photo frame's position.
                windowBag.GetItem("L24AnimalPhoto", true, image_PhotoFrame.transform.position);
            })
            .SetAutoKill(false)
            .Pause();
        // While mainSeq is running, input goes to the loading background and the pointer hint is
        // paused, and the new sequence is chained to the end of mainSeq.
        if (animing)
        {
            UIRoot.Instance.m_LoadingBG.raycastTarget = true;
            m_WindowGame.m_PointerTrans.DOPause();
            mainSeq.AppendCallback(delegate
            {
                tweener.Play();
            });
        }
        else
        {
            // Killing mainSeq stops any of its remaining steps from running alongside the new
            // sequence.
            mainSeq.Kill();
            tweener.Play();
        }
    }

    public void clickMonster2()
    {
        windowBag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        Sequence tweener = DOTween.Sequence().AppendCallback(delegate
        {
            Success(1, 1, 3f);
            GetAchieve(0);
            isBottleUsed = true;
            image_FlyBottle.transform.DOMove(image_BottleInSky.transform.position, 0.3f);
        }).AppendInterval(0.3f)
            .AppendCallback(delegate
            {
                image_FlyBottle.SetActive(false);
                image_BottleInSky.SetActive(true);
                // A loop count of -1 repeats forever, so the sky bottle keeps shaking after this
                // sequence ends.
                image_BottleInSky.transform.DOShakePosition(1f, new Vector3(1f, 1f, 1f), 10, 90f).SetLoops(-1, LoopType.Yoyo);
            })
            .AppendInterval(0.1f)
            .AppendCallback(delegate
            {
                // The same list is reused for each of the three monsters. Their run-away tweens
                // are paused so they stop moving before being pulled into the bottle.
                doTweenAnimationList.Clear();
                doTweenAnimationList.AddRange(image_LionMonsterRunAway.GetComponents<DOTweenAnimation>());
                stopAnimation();
                doTweenAnimationList.Clear();
                doTweenAnimationList.AddRange(image_ElephantMonsterRunAway.GetComponents<DOTweenAnimation>());
                stopAnimation();
                doTweenAnimationList.Clear();
                doTweenAnimationList.AddRange(image_RocMonsterRunAway.GetComponents<DOTweenAnimation>());
                stopAnimation();
            })
            .AppendInterval(0.1f)
            .AppendCallback(delegate
            {
                SoundManager.Instance.PlayEffect(SoundName.effect_wind2);
                // The move and the shrink both last 3 s and run together, so the monster group
                // reaches the bottle at zero scale.
                go_Tra_Monster.transform.DOMove(image_BottleInSky.transform.position, 3f);
                go_Tra_Monster.transform.DOScale(new Vector3(0f, 0f, 0f), 3f);
            })
            .SetAutoKill(false)
            .Pause();
        if (animing)
        {
            UIRoot.Instance.m_LoadingBG.raycastTarget = true;
            m_WindowGame.m_PointerTrans.DOPause();
            mainSeq.AppendCallback(delegate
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

    public void clickMobilePhone()
    {
        if (isCanGotoTwo)
        {
            go_Adapt_Scene1.SetActive(false);
            go_Adapt_Scene2.SetActive(true);
        }
    }

    public void clickReturnOne()
    {
        windowBag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        if (windowBag.IsSelect("L24MobilePhone"))
        {
            windowBag.UnSelectItem();
        }
        go_Adapt_Scene1.SetActive(true);
        go_Adapt_Scene2.SetActive(false);
    }

    public void clickGoodButton()
    {
        windowBag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        if (windowBag.IsSelect("L24MobilePhone"))
        {
            windowBag.UnSelectItem();
        }
        // Failed is called at the start of this sequence, while the visual chain continues for
        // several seconds after it.
        Sequence tweener = DOTween.Sequence().AppendCallback(delegate
        {
            Failed(0, 0, 5.5f);
            SoundManager.Instance.PlayEffect(SoundName.effect_uiclick);
            GetAchieve(1);
            // The displayed count is parsed, incremented and written back, for example "99"
            // becomes "100".
            text_GoodCount.text = (text_GoodCount.text.ToInt() + 1).ToString();
            image_GoodButton.GetComponent<DOTweenAnimation>().DOPlay();
        }).AppendInterval(1.2f)
            .AppendCallback(delegate
            {
                go_Adapt_Scene1.SetActive(true);
                go_Adapt_Scene2.SetActive(false);
            })
            .AppendInterval(0.3f)
            .AppendCallback(delegate
            {
                SoundManager.Instance.PlayEffect(SoundName.effect_angryb);
                Camera.main.DOShakePosition(5f, new Vector3(10f, 10f, 10f), 10, 90f, true);
                image_AngryGod.GetComponent<DOTweenAnimation>().DOPlay();
            })
            .AppendInterval(image_AngryGod.GetComponent<DOTweenAnimation>().duration)
            .AppendCallback(delegate
            {
                SoundManager.Instance.PlayEffect(SoundName.effect_angryb);
                image_Mountain.GetComponent<DOTweenAnimation>().DOPlay();
            })
            .AppendInterval(image_Mountain.GetComponent<DOTweenAnimation>().duration * 0.95f)
            .AppendCallback(delegate
            {
                SoundManager.Instance.PlayEffect(SoundName.effect_hit);
                go_Tra_AllPeople.SetActive(false);
            })
            .AppendInterval(0.3f)
            .AppendCallback(delegate
            {
                SoundManager.Instance.PlayEffect(SoundName.effect_dead);
                go_Tra_WukongSoul.GetComponent<SwitchSprit>().switchSprit();
                // The linear 8 s rise in Y and the 5 s InElastic move in X run at the same time.
                // Each soul drifts upward while swinging sideways out to x = 2000.
                go_Tra_WukongSoul.transform.DOLocalMoveY(2400f, 8f).SetEase(Ease.Linear);
                go_Tra_WukongSoul.transform.DOLocalMoveX(2000f, 5f).SetEase(Ease.InElastic);
                go_Tra_PigSoul.GetComponent<SwitchSprit>().switchSprit();
                go_Tra_PigSoul.transform.DOLocalMoveY(2400f, 8f).SetEase(Ease.Linear);
                go_Tra_PigSoul.transform.DOLocalMoveX(2000f, 5f).SetEase(Ease.InElastic);
                go_Tra_MasterSoul.GetComponent<SwitchSprit>().switchSprit();
                go_Tra_MasterSoul.transform.DOLocalMoveY(2400f, 8f).SetEase(Ease.Linear);
                go_Tra_MasterSoul.transform.DOLocalMoveX(2000f, 5f).SetEase(Ease.InElastic);
                go_Tra_ShaSoul.GetComponent<SwitchSprit>().switchSprit();
                go_Tra_ShaSoul.transform.DOLocalMoveY(2400f, 8f).SetEase(Ease.Linear);
                go_Tra_ShaSoul.transform.DOLocalMoveX(2000f, 5f).SetEase(Ease.InElastic);
                go_Tra_HorseSoul.GetComponent<SwitchSprit>().switchSprit();
                go_Tra_HorseSoul.transform.DOLocalMoveY(2400f, 8f).SetEase(Ease.Linear);
                go_Tra_HorseSoul.transform.DOLocalMoveX(2000f, 5f).SetEase(Ease.InElastic);
            })
            .SetAutoKill(false)
            .Pause();
        if (animing)
        {
            UIRoot.Instance.m_LoadingBG.raycastTarget = true;
            m_WindowGame.m_PointerTrans.DOPause();
            mainSeq.AppendCallback(delegate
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

    public void setGodReturn()
    {
        // Closing branch: this restores the saved scroll position. The scroll view enabled here is
        // disabled again by Update during the lerp, and Update re-enables it at the end because
        // isOpenReturn is now false.
        if (isOpenReturn)
        {
            startTime = 0f;
            image_PhotoCase.SetActive(false);
            targetVertical = targetVerticalBefor;
            stopMove = true;
            isOpenReturn = false;
            mobileScroll.enabled = true;
        }
        else
        {
            // Opening branch: it deselects the phone item first so a selected phone doesn't stay
            // active while the case is shown.
            windowBag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
            if (windowBag.IsSelect("L24MobilePhone"))
            {
                windowBag.UnSelectItem();
            }
            Sequence tweener = DOTween.Sequence().AppendCallback(delegate
            {
                // The current position is saved, then the view scrolls to 0, the bottom of the
                // ScrollRect. The flags are set inside the sequence, so if the sequence is queued,
                // a second call before it plays takes this branch again.
                mobileScroll.enabled = false;
                startTime = 0f;
                targetVerticalBefor = mobileScroll.verticalNormalizedPosition;
                targetVertical = 0f;
                stopMove = true;
                isOpenReturn = true;
            }).AppendInterval(0.3f)
                .AppendCallback(delegate
                {
                    // The case appears 0.3 s into the one-second scroll.
                    image_PhotoCase.SetActive(true);
                })
                .SetAutoKill(false)
                .Pause();
            if (animing)
            {
                UIRoot.Instance.m_LoadingBG.raycastTarget = true;
                m_WindowGame.m_PointerTrans.DOPause();
                mainSeq.AppendCallback(delegate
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
    }

    public void setPhoto()
    {
        // This is set immediately, not inside the sequence, so the phone scene is locked even
        // while the sequence waits behind mainSeq.
        isCanGotoTwo = false;
        Sequence tweener = DOTween.Sequence().AppendCallback(delegate
        {
            image_FlyPhoto.transform.DOMove(image_PhotoCase.transform.position, 0.3f);
        }).AppendInterval(0.3f)
            .AppendCallback(delegate
            {
                image_FlyPhoto.SetActive(false);
            })
            .AppendInterval(0.5f)
            .AppendCallback(delegate
            {
                go_Adapt_Scene1.SetActive(true);
                go_Adapt_Scene2.SetActive(false);
            })
            .AppendInterval(0.3f)
            .AppendCallback(delegate
            {
                SoundManager.Instance.PlayEffect(SoundName.effect_callPhone);
                go_Tra_MasterBubble.GetComponent<SwitchSprit>().addSprit();
                image_ChatFrame.GetComponent<DOTweenAnimation>().DOPlay();
            })
            .AppendInterval(0.5f)
            .AppendCallback(delegate
            {
                image_Email.GetComponent<DOTweenAnimation>().DOPlay();
            })
            .AppendInterval(0.5f)
            .AppendCallback(delegate
            {
                image_GodHead.GetComponent<DOTweenAnimation>().DOPlay();
            })
            .AppendInterval(0.5f)
            .AppendCallback(delegate
            {
                // Fills the OK image from its current amount to full over 0.5 s, which matches the
                // following interval.
                DOTween.To(() => image_OK.fillAmount, delegate(float x)
                {
                    image_OK.fillAmount = x;
                }, 1f, 0.5f);
            })
            .AppendInterval(0.5f)
            .AppendCallback(delegate
            {
                image_ElephantMonsterMark.SetActive(true);
                image_LionMonsterMark.SetActive(true);
                image_RocMonsterMark.SetActive(true);
                SoundManager.Instance.PlayEffect(SoundName.effect_xiadao);
            })
            .AppendInterval(1f)
            .AppendCallback(delegate
            {
                // The marks last one second. Then each standing monster is swapped for its
                // run-away version and the bottle is dropped.
                image_ElephantMonsterMark.SetActive(false);
                image_LionMonsterMark.SetActive(false);
                image_RocMonsterMark.SetActive(false);
                image_BottleDrop.SetActive(true);
                image_ElephantMonsterStand.SetActive(false);
                image_LionMonsterStand.SetActive(false);
                image_RocMonsterStand.SetActive(false);
                image_ElephantMonsterRunAway.SetActive(true);
                image_LionMonsterRunAway.SetActive(true);
                image_RocMonsterRunAway.SetActive(true);
            })
            .AppendInterval(2f)
            .AppendCallback(delegate
            {
                go_Tra_MasterBubble.SetActive(false);
            })
            .AppendInterval(2f)
            .AppendCallback(delegate
            {
                // This runs 8.6 s after the sequence starts (the sum of the intervals before it).
                // If clickMonster2 has not run by then, the level fails.
                if (!isBottleUsed)
                {
                    Failed(0, 0, 2f);
                    GetAchieve(2);
                }
            })
            .AppendInterval(2f)
            .SetAutoKill(false)
            .Pause();
        if (animing)
        {
            UIRoot.Instance.m_LoadingBG.raycastTarget = true;
            m_WindowGame.m_PointerTrans.DOPause();
            mainSeq.AppendCallback(delegate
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
    /// Pauses rather than kills every animation currently in doTweenAnimationList, so callers must
    /// fill the list before calling and the animations can still be resumed.
    /// </summary>
    public void stopAnimation()
    {
        foreach (DOTweenAnimation doTweenAnimation in doTweenAnimationList)
        {
            doTweenAnimation.DOPause();
        }
    }
}
