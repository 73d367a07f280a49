/*
 * Drives level 11 through public event handlers, each of which builds a paused DOTween sequence of
 * timed callbacks that swap sprites, move images, play sounds and update the bag. Every handler
 * ends with the same dispatch. When animing is true the new sequence is queued at the end of
 * mainSeq; otherwise mainSeq is killed and the new sequence plays at once. Outcomes go through
 * LevelBase's Success, Failed and GetAchieve, and changeWukong2People is the only handler that
 * calls Success. The horse-girl and clothes handlers share the bag through windowBag and merge the
 * two items whichever arrives second, while getChangeWaterInVat counts calls before advancing
 * m_StepNow.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Level11 : LevelBase
{
    /// <summary>
    /// Sequence that may still be running when a handler fires. When animing is true each handler
    /// appends a callback to it, so at that point it has to reference a live sequence.
    /// </summary>
    Sequence mainSeq;
    /// <summary>
    /// Selects the dispatch branch in every handler: true queues the handler's sequence after
    /// mainSeq, false interrupts mainSeq.
    /// </summary>
    bool animing;
    /// <summary>
    /// Fetched again from WindowManager in each bag handler before its sequence is built. The
    /// callbacks read it later, when they actually run.
    /// </summary>
    Window_Bag windowBag;
    public RectTransform go_Tra_WukongOutBlood;
    public RectTransform go_Tra_WukongSoul;
    public GameObject image_FlySword;
    /// <summary>
    /// Counts earlier getChangeWaterInVat calls; the second call is the first one that changes
    /// anything.
    /// </summary>
    int ChangeWaterCount=0;
    public Image imageChangeWaterInVat;
    public RectTransform image_CoverLeft;
    public RectTransform image_CoverRight;
    public GameObject image_SpeedLine;
    public RectTransform go_Tra_WerewolfHit;
    public GameObject image_MasterHit;
    public GameObject image_MasterTiger;
    public RectTransform go_Tra_Cage;
    public GameObject go_Tra_WerewolfDrink;
    public RectTransform go_Tra_FightClound;
    public GameObject image_WukongInit;
    public RectTransform go_Tra_Werewolf1;
    public RectTransform go_Tra_Werewolf2;
    public RectTransform go_Tra_Maid;
    public GameObject image_OutBloodWerewolf;
    public RectTransform go_Tra_Blood;
    public RectTransform go_Tra_Key;
    public GameObject image_Lock;
    public GameObject flySwordPoint;
    public GameObject image_FlyChangeWater;
    public GameObject image_HorseStand;
    public GameObject image_MasterStand;
    public GameObject image_FlyKey;
    public GameObject flyKeyPoint;
    public GameObject image_CageTop;
    public GameObject image_WukongInCageTiger;
    public GameObject image_WukongInCagePeople;
    public GameObject image_WerewolfHit1;

    void Start()
    {
        // Starts the first werewolf's sprite cycle as soon as the level object starts.
        go_Tra_Werewolf1.GetComponent<SwitchSprit>().switchSprit();
    }

    public void killWukong()
    {
        // The sword's 0.3 s move is matched by the following 0.3 s interval, so the hit effects
        // fire as it arrives. SetAutoKill(false) keeps the sequence after completion, and Pause
        // stops DOTween from starting it on its own, leaving the dispatch below to decide when it
        // plays.
        Sequence tweener = DOTween.Sequence().AppendCallback(() =>
        {
            Failed(0, 0, 3f);
            GetAchieve(2);
            image_FlySword.transform.DOMove(flySwordPoint.transform.position, 0.3f);
        }).AppendInterval(0.3f).AppendCallback(() =>
        {
            image_FlySword.SetActive(false);
            SoundManager.Instance.PlayEffect(SoundName.effect_hitBody);
            go_Tra_WukongOutBlood.GetComponent<SwitchSprit>().switchSprit();
        }).AppendInterval(go_Tra_WukongOutBlood.GetComponent<SwitchSprit>().swicthTime / 999f * 2).AppendCallback(() =>
        {
            // Runs after swicthTime / 999 * 2 seconds of the blood animation; for example, a
            // swicthTime of 1998 gives a 4 s wait.
            SoundManager.Instance.PlayEffect(SoundName.effect_dead);
            go_Tra_WukongSoul.GetComponent<SwitchSprit>().switchSprit();
            // The soul climbs linearly to local Y 800 in 4 s while moving toward local X 10000
            // over 10 s. InCubic keeps the sideways motion slow at first, so the early movement is
            // mostly upward.
            go_Tra_WukongSoul.transform.DOLocalMoveY(800, 4).SetEase(Ease.Linear);
            go_Tra_WukongSoul.transform.DOLocalMoveX(10000, 10).SetEase(Ease.InCubic);
        }).SetAutoKill(false).Pause();

        // With an animation in progress, the loading background is made a raycast target and the
        // pointer's tweens are paused. The new sequence is then handed to mainSeq through an
        // appended callback rather than played now.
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
            // Otherwise the current main sequence is killed and the new one starts right away, so
            // the two never animate together.
            mainSeq.Kill();
            tweener.Play();
        }
    }

    public void master2Tiger()
    {
        // Change-water flies onto the master, who becomes a tiger for 0.8 s, then the master-hit
        // image replaces the drinking werewolf before the cage drop and soul exit.
        Sequence tweener = DOTween.Sequence().AppendCallback(() =>
         {
             Failed(0, 0, 8.8f);
             image_FlyChangeWater.transform.DOMove(image_MasterStand.transform.position, 0.3f);
         })
         .AppendInterval(0.3f)
         .AppendCallback(() =>
         {
             SoundManager.Instance.PlayEffect(SoundName.effect_tigreShout);
             image_FlyChangeWater.SetActive(false);
             image_MasterStand.SetActive(false);
             image_MasterTiger.SetActive(true);
         })
         .AppendInterval(0.8f)
         .AppendCallback(() =>
         {
             SoundManager.Instance.PlayEffect(SoundName.effect_ao);
             image_MasterTiger.SetActive(false);
             go_Tra_WerewolfDrink.SetActive(false);
             image_MasterHit.SetActive(true);
             go_Tra_WerewolfHit.GetComponent<SwitchSprit>().switchSprit();
         })
         .AppendInterval(go_Tra_WerewolfHit.GetComponent<SwitchSprit>().swicthTime / 2)
         .AppendCallback(() =>
         {
             // Starts after swicthTime / 2 of the werewolf-hit animation. Both covers slide to
             // local X ±240 over 1.2 s, the same length as the next interval.
             image_CoverLeft.DOLocalMoveX(-240, 1.2f).SetEase(Ease.Linear);
             image_CoverRight.DOLocalMoveX(240, 1.2f).SetEase(Ease.Linear);
             go_Tra_FightClound.GetComponent<SwitchSprit>().switchSprit();
             SoundManager.Instance.PlayEffect(SoundName.effect_fight);
         })
         .AppendInterval(1.2f)
         .AppendCallback(() =>
         {
             image_SpeedLine.SetActive(true);
             // Cage drops to local Y -650 over 2 s; the next 2 s interval makes the hit and death
             // sounds start when the drop ends.
             go_Tra_Cage.DOLocalMoveY(-650, 2f);
         })
         .AppendInterval(2f)
         .AppendCallback(() =>
         {
             SoundManager.Instance.PlayEffect(SoundName.effect_hit);
             SoundManager.Instance.PlayEffect(SoundName.effect_dead);
             go_Tra_WukongSoul.GetComponent<SwitchSprit>().switchSprit();
             // Same soul exit as in killWukong, but rising to local Y 1200 instead of 800.
             go_Tra_WukongSoul.transform.DOLocalMoveY(1200, 4).SetEase(Ease.Linear);
             go_Tra_WukongSoul.transform.DOLocalMoveX(10000, 10).SetEase(Ease.InCubic);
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

    public void getChangeWaterInVat()
    {
        // First call sees 0 and only increments to 1. The second sees 1, turns off the vat image's
        // raycast target so it no longer receives pointer hits, and sets m_StepNow to 2. Later
        // calls repeat that, since the count only grows.
        if (ChangeWaterCount >= 1)
        {
            imageChangeWaterInVat.raycastTarget = false;
            m_StepNow = 2;
        }
        ChangeWaterCount++;
    }

    public void getClothes()
    {
        windowBag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        // The bag check waits 0.8 s, matching the 0.3 s + 0.5 s wait in getHorseGirl before its
        // own check.
        Sequence tweener = DOTween.Sequence().AppendInterval(0.8f)
        .AppendCallback(() =>
        {
            // Clothes and horse girl can be collected in either order. This check and the matching
            // one in getHorseGirl make whichever arrives second replace both items with L11Maid.
            if (windowBag.HasItem("L11HorseGirl"))
            {
                windowBag.DeleteItem("L11HorseGirl");
                windowBag.DeleteItem("L11Clothes");
                windowBag.GetItem("L11Maid", true, new Vector3());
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

    public void getHorseGirl()
    {
        windowBag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        Sequence tweener = DOTween.Sequence()
        .AppendCallback(() =>
        {
            // Change-water takes 0.3 s to reach the horse, matched by the interval that follows.
            image_FlyChangeWater.transform.DOMove(image_HorseStand.transform.position, 0.3f);
        })
        .AppendInterval(0.3f)
        .AppendCallback(() =>
        {
            image_FlyChangeWater.SetActive(false);
            image_HorseStand.SetActive(false);
            // L11HorseGirl is added at the world position of the horse image it replaces.
            windowBag.GetItem("L11HorseGirl", true, image_HorseStand.transform.position);
        })
        .AppendInterval(0.5f)
        .AppendCallback(() =>
        {
            // Returns the change-water image to its parent's origin and shows it again, so the
            // later handlers that fly it (master2Tiger, changeWukong2People) start from there.
            image_FlyChangeWater.transform.localPosition = new Vector3();
            image_FlyChangeWater.SetActive(true);
            if (windowBag.HasItem("L11Clothes"))
            {
                windowBag.DeleteItem("L11HorseGirl");
                windowBag.DeleteItem("L11Clothes");
                windowBag.GetItem("L11Maid", true, new Vector3());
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

    public void setMaid()
    {
        // Hides the first werewolf and starts the sprite cycles of the second werewolf and the
        // maid. The trailing 0.8 s interval only lengthens the sequence.
        Sequence tweener = DOTween.Sequence()
        .AppendCallback(() =>
         {
             go_Tra_Werewolf1.gameObject.SetActive(false);
             go_Tra_Werewolf2.GetComponent<SwitchSprit>().switchSprit();
             go_Tra_Maid.GetComponent<SwitchSprit>().switchSprit();
         })
        .AppendInterval(0.8f)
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
            mainSeq.Kill();
            tweener.Play();
        }
    }

    public void setMaid2()
    {
        // Failure path: reports failure and achievement 1, waits 1 s, then shows the werewolf-hit
        // image in place of the first werewolf before the covers close and the cage drops.
        Sequence tweener = DOTween.Sequence()
        .AppendCallback(() =>
        {
            Failed(0, 0, 7f);
            GetAchieve(1);
        })
        .AppendInterval(1)
        .AppendCallback(() =>
        {
            SoundManager.Instance.PlayEffect(SoundName.effect_ai);
            go_Tra_Werewolf1.gameObject.SetActive(false);
            image_WerewolfHit1.SetActive(true);
        })
        .AppendInterval(1)
        .AppendCallback(() =>
        {
            image_CoverLeft.DOLocalMoveX(-240, 1.2f).SetEase(Ease.Linear);
            image_CoverRight.DOLocalMoveX(240, 1.2f).SetEase(Ease.Linear);
        })
        .AppendInterval(1.2f)
        .AppendCallback(() =>
        {
            image_SpeedLine.SetActive(true);
            go_Tra_Cage.DOLocalMoveY(-650, 2f);
        })
        .AppendInterval(2f)
        .AppendCallback(() =>
        {
            SoundManager.Instance.PlayEffect(SoundName.effect_hit);
            SoundManager.Instance.PlayEffect(SoundName.effect_dead);
            go_Tra_WukongSoul.GetComponent<SwitchSprit>().switchSprit();
            go_Tra_WukongSoul.transform.DOLocalMoveY(1200, 4).SetEase(Ease.Linear);
            go_Tra_WukongSoul.transform.DOLocalMoveX(10000, 10).SetEase(Ease.InCubic);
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
            mainSeq.Kill();
            tweener.Play();
        }
    }

    public void getSword2()
    {
        // Same ending as setMaid2 without an achievement; the hit image and sound come straight
        // away instead of after a 1 s wait.
        Sequence tweener = DOTween.Sequence()
        .AppendCallback(() =>
        {
            SoundManager.Instance.PlayEffect(SoundName.effect_ao);
            Failed(0, 0, 6f);
            go_Tra_Werewolf1.gameObject.SetActive(false);
            image_WerewolfHit1.SetActive(true);
        })
        .AppendInterval(1)
        .AppendCallback(() =>
        {
            image_CoverLeft.DOLocalMoveX(-240, 1.2f).SetEase(Ease.Linear);
            image_CoverRight.DOLocalMoveX(240, 1.2f).SetEase(Ease.Linear);
        })
        .AppendInterval(1.2f)
        .AppendCallback(() =>
        {
            image_SpeedLine.SetActive(true);
            go_Tra_Cage.DOLocalMoveY(-650, 2f);
        })
        .AppendInterval(2f)
        .AppendCallback(() =>
        {
            SoundManager.Instance.PlayEffect(SoundName.effect_dead);
            SoundManager.Instance.PlayEffect(SoundName.effect_hit);
            go_Tra_WukongSoul.GetComponent<SwitchSprit>().switchSprit();
            go_Tra_WukongSoul.transform.DOLocalMoveY(1200, 4).SetEase(Ease.Linear);
            go_Tra_WukongSoul.transform.DOLocalMoveX(10000, 10).SetEase(Ease.InCubic);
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
            mainSeq.Kill();
            tweener.Play();
        }
    }

    public void clickSwitch()
    {
        // Shortest failure path, containing only the cover slide, the cage drop and the soul exit.
        // The covers start moving in the first callback alongside Failed.
        Sequence tweener = DOTween.Sequence()
        .AppendCallback(() =>
        {
            Failed(0, 0, 5f);
            image_CoverLeft.DOLocalMoveX(-240, 1.2f).SetEase(Ease.Linear);
            image_CoverRight.DOLocalMoveX(240, 1.2f).SetEase(Ease.Linear);
        })
        .AppendInterval(1.2f)
        .AppendCallback(() =>
        {
            image_SpeedLine.SetActive(true);
            go_Tra_Cage.DOLocalMoveY(-650, 2f);
        })
        .AppendInterval(2f)
        .AppendCallback(() =>
        {
            SoundManager.Instance.PlayEffect(SoundName.effect_dead);
            SoundManager.Instance.PlayEffect(SoundName.effect_hit);
            go_Tra_WukongSoul.GetComponent<SwitchSprit>().switchSprit();
            go_Tra_WukongSoul.transform.DOLocalMoveY(1200, 4).SetEase(Ease.Linear);
            go_Tra_WukongSoul.transform.DOLocalMoveX(10000, 10).SetEase(Ease.InCubic);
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
            mainSeq.Kill();
            tweener.Play();
        }
    }

    public void setKey()
    {
        // Key takes 0.3 s to reach flyKeyPoint, matched by the interval before the unlock step.
        Sequence tweener = DOTween.Sequence()
        .AppendCallback(() =>
         {
             image_FlyKey.transform.DOMove(flyKeyPoint.transform.position, 0.3f);
         })
         .AppendInterval(0.3f)
         .AppendCallback(() =>
         {
             image_FlyKey.SetActive(false);
             SoundManager.Instance.PlayEffect(SoundName.effect_unlock);
             image_Lock.SetActive(false);
             // Hiding both the lock and the cage top leaves the caged figure exposed for the
             // change-water step.
             image_CageTop.SetActive(false);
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

    public void changeWukong2People()
    {
        // The only handler that reports success. Success and achievement 0 are reported at the
        // start, then change-water reaches the caged tiger image within 0.3 s and that image is
        // swapped for the people image.
        Sequence tweener = DOTween.Sequence()
        .AppendCallback(() =>
         {
             Success(1, 1, 1f);
             GetAchieve(0);
             image_FlyChangeWater.transform.DOMove(image_WukongInCageTiger.transform.position, 0.3f);
         })
         .AppendInterval(0.3f)
         .AppendCallback(() =>
         {
             image_FlyChangeWater.SetActive(false);
             image_WukongInCageTiger.SetActive(false);
             image_WukongInCagePeople.SetActive(true);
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

    public void killWerewolf()
    {
        Sequence tweener = DOTween.Sequence()
            .AppendCallback(() =>
            {
                // Sword takes 0.3 s to reach the werewolf's blood image position, matched by the
                // following interval.
                image_FlySword.transform.DOMove(image_OutBloodWerewolf.transform.position, 0.3f);
            })
            .AppendInterval(0.3f)
            .AppendCallback(() =>
            {
                image_FlySword.SetActive(false);
                go_Tra_FightClound.GetComponent<SwitchSprit>().switchSprit();
                // The fight sound is started as a loop. It keeps playing for the fight cloud's
                // swicthTime until StopEffectLoop ends it in the next step.
                SoundManager.Instance.PlayEffect(SoundName.effect_fight, true);
                // Freezes the maid's sprite cycle once the fight begins.
                go_Tra_Maid.GetComponent<SwitchSprit>().Stop();
            })
            .AppendInterval(go_Tra_FightClound.GetComponent<SwitchSprit>().swicthTime)
            .AppendCallback(() =>
            {
                SoundManager.Instance.StopEffectLoop();
                go_Tra_Werewolf2.gameObject.SetActive(false);
                image_OutBloodWerewolf.SetActive(true);
                go_Tra_Blood.GetComponent<SwitchSprit>().switchSprit();
                // Key becomes visible, then rises to local Y 205 and scales to 1 over the same 2
                // s; its starting scale comes from the scene setup.
                go_Tra_Key.gameObject.SetActive(true);
                go_Tra_Key.DOLocalMoveY(205,2);
                go_Tra_Key.DOScale(new Vector3(1, 1, 1),2);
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
}
