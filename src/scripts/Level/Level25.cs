/*
 * Handles a puzzle level's reactions to the player dropping items onto scene targets. Each public
 * handler builds a paused, non-auto-killed DOTween sequence that moves a "fly" image onto its
 * target, swaps the visible images, plays sounds and, for some targets, reports Failed or Success
 * along with an achievement index. The handlers then share one scheduling rule: they either chain
 * the new sequence onto mainSeq or kill mainSeq and play at once. Level progress is written to
 * m_StepNow, based on which handler names are already keys in m_OperationDic, and on two delivery
 * counters that fill the progress bars and unlock the two halves of the opener.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Level25 : LevelBase
{
    /// <summary>
    /// Sequence that new reactions are appended to while animing is true; any handler kills it when
    /// animing is false.
    /// </summary>
    Sequence mainSeq;
    bool animing;

    /// <summary>
    /// Looked up again from WindowManager in every handler that touches the bag, so it does not
    /// depend on an earlier call having set it.
    /// </summary>
    private Window_Bag windowBag;

    [Header("飛過來的物件")]
    public GameObject image_FlyRiceMountain;
    public GameObject image_FlyFlourMountain;
    public GameObject image_FlyOpener;
    public GameObject image_FlyRiceCustomer;
    public GameObject image_FlyFlourCustomer;

    [Header("換圖")]
    public GameObject image_DogNormal;
    public GameObject image_DogRunAway;
    public GameObject image_ChickenNormal;
    public GameObject image_ChickenRunAway;
    public GameObject image_RiceShopEmpty;
    public GameObject image_FlourShopEmpty;
    public GameObject image_RiceShopFull;
    public GameObject image_FlourShopFull;
    public GameObject image_RiceCustomerInShop;
    public GameObject image_FlourCustomerInShop;

    [Header("進度條")]
    public GameObject[] go_Tra_FlourProgressBar;
    public GameObject[] go_Tra_RiceProgressBar;
    /// <summary>
    /// Count of deliveries to each shop, which doubles as the index of the next progress-bar
    /// element to colour; the opener half for that shop appears once the count reaches 3.
    /// </summary>
    int indexFlour;
    int indexRice;

    [Header("顯示組合擁有品")]
    public GameObject image_OpenerHead;
    public GameObject image_OpenerTail;

    [Header("完成鍵")]
    public Image image_SetRiceCustormer;
    public Image image_SetFlourCustormer;
    public RectTransform go_Tra_MixPoint;
    public RectTransform image_LockBody;
    public GameObject image_RiceShopClose;
    public GameObject image_FlourShopClose;
    /// <summary>
    /// Activated only when both shops show their full image, whichever shop was filled second.
    /// </summary>
    public GameObject[] CustomerBubble;
    public Image image_GetOpenerTail;
    public Image image_GetOpenerHead;
    /// <summary>
    /// Wrong target: dropping the flour mountain on the dog fails the level. Failed and
    /// GetAchieve(2) run in the first callback, so the failure is reported before the 0.4 s of
    /// movement and image swapping that follows.
    /// </summary>
    public void setFlourMountain()
    {
        // The sequence is created paused with auto-kill off, so it can wait on mainSeq and still
        // be played later without DOTween freeing it.
        var tweener = DOTween.Sequence()
        .AppendCallback(() =>
        {
            Failed(0, 0, 3f);
            GetAchieve(2);
            image_FlyFlourMountain.transform.DOMove(image_DogNormal.transform.position, 0.3f);
        }).AppendInterval(0.3f)
        .AppendCallback(() =>
        {
            image_FlyFlourMountain.SetActive(false);
        }).AppendInterval(0.1f)
        .AppendCallback(() =>
        {
            // Swaps the normal dog for the run-away version and starts that object's own
            // DOTweenAnimation; the run sound is delayed 0.2 s after this.
            image_DogNormal.SetActive(false);
            image_DogRunAway.SetActive(true);
            image_DogRunAway.GetComponent<DOTweenAnimation>().DOPlay();
            SoundManager.Instance.PlayEffectDelay(SoundName.effect_run, 0.2f, 1f);
        }).SetAutoKill(false).Pause();

        // Shared scheduling rule: while animing, input is blocked through the loading background's
        // raycastTarget, the pointer tween is paused, and the new sequence starts from a callback
        // at the end of mainSeq. Otherwise mainSeq is killed and the sequence plays immediately.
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
    /// Same failure flow as setFlourMountain, with the rice mountain and the chicken as the target.
    /// </summary>
    public void setRiceMountain()
    {
        var tweener = DOTween.Sequence()
        .AppendCallback(() =>
        {
            Failed(0, 0, 3f);
            GetAchieve(2);
            image_FlyRiceMountain.transform.DOMove(image_ChickenNormal.transform.position, 0.3f);
        }).AppendInterval(0.3f)
        .AppendCallback(() =>
        {
            image_FlyRiceMountain.SetActive(false);
        }).AppendInterval(0.1f)
        .AppendCallback(() =>
        {
            image_ChickenNormal.SetActive(false);
            image_ChickenRunAway.SetActive(true);
            image_ChickenRunAway.GetComponent<DOTweenAnimation>().DOPlay();
            SoundManager.Instance.PlayEffectDelay(SoundName.effect_run, 0.2f, 1f);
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
    /// Filling the rice shop advances m_StepNow to 1 only if the flour shop was already filled, so
    /// the step changes once both shops are stocked, in either order.
    /// </summary>
    public void setRiceMountainForShop()
    {
        if (m_OperationDic.ContainsKey("setFlourMountainForShop"))
        {
            m_StepNow = 1;
        }

        var tweener = DOTween.Sequence()
        .AppendCallback(() =>
        {
            image_FlyRiceMountain.transform.DOMove(image_RiceShopEmpty.transform.position, 0.3f);
        }).AppendInterval(0.3f)
        .AppendCallback(() =>
        {
            image_FlyRiceMountain.SetActive(false);
            image_RiceShopFull.SetActive(true);

            // The customer bubbles appear only if the flour shop is already full, so only the
            // second of the two shop fills reveals them.
            if (image_FlourShopFull.activeInHierarchy)
            {
                foreach(var item in CustomerBubble)
                {
                    item.SetActive(true);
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
    /// <summary>
    /// Mirror of setRiceMountainForShop: it checks for the rice-shop operation and tests the rice
    /// shop's full image before showing the bubbles.
    /// </summary>
    public void setFlourMountainForShop()
    {
        if (m_OperationDic.ContainsKey("setRiceMountainForShop"))
        {
            m_StepNow = 1;
        }

        var tweener = DOTween.Sequence()
        .AppendCallback(() =>
        {
            image_FlyFlourMountain.transform.DOMove(image_FlourShopEmpty.transform.position, 0.3f);
        }).AppendInterval(0.3f)
        .AppendCallback(() =>
        {
            image_FlyFlourMountain.SetActive(false);
            image_FlourShopFull.SetActive(true);
            if (image_RiceShopFull.activeInHierarchy)
            {
                foreach (var item in CustomerBubble)
                {
                    item.SetActive(true);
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
    /// <summary>
    /// Delivers one flour customer: it removes the customer item from the bag, shows the customer
    /// in the shop for 0.5 s, then returns the fly image so the same drop can be repeated.
    /// </summary>
    public void setFlourCustormer()
    {
        windowBag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);

        var tweener = DOTween.Sequence()
        .AppendCallback(() =>
        {
            windowBag.DeleteItem("L25FlourCustomer");
            image_FlyFlourCustomer.transform.DOMove(image_FlourCustomerInShop.transform.position, 0.3f);
        }).AppendInterval(0.3f)
        .AppendCallback(() =>
        {
            image_FlyFlourCustomer.SetActive(false);
            image_FlourCustomerInShop.SetActive(true);
        }).AppendInterval(0.5f)
        .AppendCallback(() =>
        {
            // Resetting the fly image to its local origin and re-enabling its drop target lets the
            // next customer be delivered from the starting spot.
            image_FlyFlourCustomer.transform.localPosition = Vector3.zero;
            image_FlyFlourCustomer.SetActive(true);
            image_FlourCustomerInShop.SetActive(false);
            // Colours the bar at the current count, then increments it. For example, on the first
            // delivery indexFlour is 0, element 0 turns red and the count becomes 1; the third
            // delivery colours element 2 and leaves 3.
            go_Tra_FlourProgressBar[indexFlour].GetComponent<Image>().color = Color.red;
            indexFlour++;
            image_SetFlourCustormer.raycastTarget = true;
        }).AppendInterval(0.3f)
        .AppendCallback(() =>
        {
            // Runs 0.3 s after the count changes. At 3 deliveries the flour shop closes, and the
            // opener tail pops out along its DOTweenPath and becomes clickable.
            if (indexFlour >= 3)
            {
                image_OpenerTail.SetActive(true);
                image_GetOpenerTail.raycastTarget = true;
                SoundManager.Instance.PlayEffect(SoundName.effect_pop, 3);
                image_OpenerTail.GetComponent<DOTweenPath>().DOPlay();
                image_FlourShopClose.SetActive(true);
                image_FlourShopFull.SetActive(false);
                // The step moves to 3 only when the rice shop has also closed, so the second shop
                // to finish sets it.
                if (image_RiceShopClose.activeInHierarchy)
                {
                    m_StepNow = 3;
                }
            }
        }).AppendInterval(0.3f).SetAutoKill(false).Pause();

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
    /// Mirror of setFlourCustormer for the rice shop. It uses indexRice and the rice bar, and after
    /// three deliveries it reveals the opener head and closes the rice shop.
    /// </summary>
    public void setRiceCustomer()
    {
        windowBag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);

        var tweener = DOTween.Sequence()
        .AppendCallback(() =>
        {
            windowBag.DeleteItem("L25RiceCustomer");
            image_FlyRiceCustomer.transform.DOMove(image_RiceCustomerInShop.transform.position, 0.3f);
        }).AppendInterval(0.3f)
        .AppendCallback(() =>
        {
            image_FlyRiceCustomer.SetActive(false);
            image_RiceCustomerInShop.SetActive(true);
        }).AppendInterval(0.5f)
        .AppendCallback(() =>
        {
            image_FlyRiceCustomer.transform.localPosition = Vector3.zero;
            image_FlyRiceCustomer.SetActive(true);
            image_RiceCustomerInShop.SetActive(false);
            go_Tra_RiceProgressBar[indexRice].GetComponent<Image>().color = Color.red;
            indexRice++;
            image_SetRiceCustormer.raycastTarget = true;
        }).AppendInterval(0.3f)
        .AppendCallback(() =>
        {
            if (indexRice >= 3)
            {
                image_OpenerHead.SetActive(true);
                image_GetOpenerHead.raycastTarget = true;
                SoundManager.Instance.PlayEffect(SoundName.effect_pop, 3);
                image_OpenerHead.GetComponent<DOTweenPath>().DOPlay();
                image_RiceShopClose.SetActive(true);
                image_RiceShopFull.SetActive(false);
                if (image_FlourShopClose.activeInHierarchy)
                {
                    m_StepNow = 3;
                }
            }
        }).AppendInterval(0.3f).SetAutoKill(false).Pause();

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
    /// Picking up the head when the bag already holds the tail waits 0.5 s, then removes both
    /// halves and adds the combined opener to the bag at go_Tra_MixPoint.
    /// </summary>
    public void getOpenerHead()
    {
        windowBag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);

        Sequence tweener = null;

        // The merge happens only with the tail already in the bag; picking up the head first
        // leaves the combining to getOpenerTaie.
        if (windowBag.HasItem("L25OpenerTail"))
        {
            tweener = DOTween.Sequence()
            .AppendInterval(0.5f).AppendCallback(() =>
            {
                windowBag.DeleteItem("L25OpenerTail");
                windowBag.DeleteItem("L25OpenerHead");
                windowBag.GetItem("L25Opener", true, go_Tra_MixPoint.position);
            }).SetAutoKill(false).Pause();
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
    /// Counterpart of getOpenerHead. It checks for the head instead and performs the same deletion
    /// of both halves and the same merge into the opener.
    /// </summary>
    public void getOpenerTaie()
    {
        windowBag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);

        Sequence tweener = null;
        if (windowBag.HasItem("L25OpenerHead"))
        {
            tweener = DOTween.Sequence()
            .AppendInterval(0.5f).AppendCallback(() =>
            {
                windowBag.DeleteItem("L25OpenerTail");
                windowBag.DeleteItem("L25OpenerHead");
                windowBag.GetItem("L25Opener", true, go_Tra_MixPoint.position);
            }).SetAutoKill(false).Pause();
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
    /// The only path here that calls Success: the opener flies to the lock body, the unlock sound
    /// plays, and the lock's own DOTweenAnimation starts.
    /// </summary>
    public void setOpenerForLock()
    {
        var tweener = DOTween.Sequence()
        .AppendCallback(() =>
        {
            // Success and GetAchieve(0) fire at the start of the sequence, before the 0.3 s move.
            Success(1, 1, 4f);
            GetAchieve(0);
            image_FlyOpener.transform.DOMove(image_LockBody.transform.position, 0.3f);
        }).AppendInterval(0.3f)
        .AppendCallback(() =>
        {
            image_FlyOpener.SetActive(false);
            SoundManager.Instance.PlayEffect(SoundName.effect_unlock);
            image_LockBody.GetComponent<DOTweenAnimation>().DOPlay();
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
    /// Wrong target for the opener. The level fails with GetAchieve(1), and the closed flour shop
    /// is replaced by its empty image.
    /// </summary>
    public void setFlourOpener()
    {
        var tweener = DOTween.Sequence()
        .AppendCallback(() =>
        {
            Failed(0, 0, 2f);
            GetAchieve(1);
            image_FlyOpener.transform.DOMove(image_FlourShopClose.transform.position, 0.3f);
        }).AppendInterval(0.3f)
        .AppendCallback(() =>
        {
            SoundManager.Instance.PlayEffect(SoundName.effect_masterAwkward);
            image_FlyOpener.SetActive(false);
            image_FlourShopEmpty.SetActive(true);
            image_FlourShopClose.SetActive(false);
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
    /// Same failure flow as setFlourOpener, applied to the rice shop.
    /// </summary>
    public void setRiceOpener()
    {
        var tweener = DOTween.Sequence()
        .AppendCallback(() =>
        {
            Failed(0, 0, 2f);
            GetAchieve(1);
            image_FlyOpener.transform.DOMove(image_RiceShopClose.transform.position, 0.3f);
        }).AppendInterval(0.3f)
        .AppendCallback(() =>
        {
            SoundManager.Instance.PlayEffect(SoundName.effect_masterAwkward);
            image_FlyOpener.SetActive(false);
            image_RiceShopClose.SetActive(false);
            image_RiceShopEmpty.SetActive(true);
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
    /// Sets m_StepNow to 0 once both mountains have been picked up. Each of the pair checks for the
    /// other's key, so the second pickup sets the step.
    /// </summary>
    public void getRiceMountain()
    {
        if (m_OperationDic.ContainsKey("getFlourMountain"))
        {
            m_StepNow = 0;
        }
    }
    public void getFlourMountain()
    {
        if (m_OperationDic.ContainsKey("getRiceMountain"))
        {
            m_StepNow = 0;
        }
    }
    /// <summary>
    /// All six customer-pickup handlers run the same six-key check, so whichever pickup is recorded
    /// last moves m_StepNow to 2. The check includes this handler's own key, which counts as
    /// present only if m_OperationDic holds it by the time the method runs.
    /// </summary>
    public void getRiceCustomer1()
    {
        if (m_OperationDic.ContainsKey("getRiceCustomer1") && m_OperationDic.ContainsKey("getFlourCustomer2") && m_OperationDic.ContainsKey("getRiceCustomer3") && m_OperationDic.ContainsKey("getFlourCustomer4") && m_OperationDic.ContainsKey("getRiceCustomer5") && m_OperationDic.ContainsKey("getFlourCustomer6"))
        {
            m_StepNow = 2;
        }
    }
    public void getFlourCustomer2()
    {
        if (m_OperationDic.ContainsKey("getRiceCustomer1") && m_OperationDic.ContainsKey("getFlourCustomer2") && m_OperationDic.ContainsKey("getRiceCustomer3") && m_OperationDic.ContainsKey("getFlourCustomer4") && m_OperationDic.ContainsKey("getRiceCustomer5") && m_OperationDic.ContainsKey("getFlourCustomer6"))
        {
            m_StepNow = 2;
        }
    }
    public void getRiceCustomer3()
    {
        if (m_OperationDic.ContainsKey("getRiceCustomer1") && m_OperationDic.ContainsKey("getFlourCustomer2") && m_OperationDic.ContainsKey("getRiceCustomer3") && m_OperationDic.ContainsKey("getFlourCustomer4") && m_OperationDic.ContainsKey("getRiceCustomer5") && m_OperationDic.ContainsKey("getFlourCustomer6"))
        {
            m_StepNow = 2;
        }
    }
    public void getFlourCustomer4()
    {
        if (m_OperationDic.ContainsKey("getRiceCustomer1") && m_OperationDic.ContainsKey("getFlourCustomer2") && m_OperationDic.ContainsKey("getRiceCustomer3") && m_OperationDic.ContainsKey("getFlourCustomer4") && m_OperationDic.ContainsKey("getRiceCustomer5") && m_OperationDic.ContainsKey("getFlourCustomer6"))
        {
            m_StepNow = 2;
        }
    }
    public void getRiceCustomer5()
    {
        if (m_OperationDic.ContainsKey("getRiceCustomer1") && m_OperationDic.ContainsKey("getFlourCustomer2") && m_OperationDic.ContainsKey("getRiceCustomer3") && m_OperationDic.ContainsKey("getFlourCustomer4") && m_OperationDic.ContainsKey("getRiceCustomer5") && m_OperationDic.ContainsKey("getFlourCustomer6"))
        {
            m_StepNow = 2;
        }
    }
    public void getFlourCustomer6()
    {
        if (m_OperationDic.ContainsKey("getRiceCustomer1") && m_OperationDic.ContainsKey("getFlourCustomer2") && m_OperationDic.ContainsKey("getRiceCustomer3") && m_OperationDic.ContainsKey("getFlourCustomer4") && m_OperationDic.ContainsKey("getRiceCustomer5") && m_OperationDic.ContainsKey("getFlourCustomer6"))
        {
            m_StepNow = 2;
        }
    }
}
