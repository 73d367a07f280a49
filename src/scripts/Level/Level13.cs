/*
 * Scripts a puzzle scene in which each public handler builds a paused DOTween sequence of timed
 * callbacks that show or hide images, move them, play sounds and add or remove bag items. Every
 * handler then either queues that sequence behind mainSeq (when animing is true) or kills mainSeq
 * and plays it at once. setToken sets isKingSon, and clickFakeKing2 reads it to choose between the
 * success and failure timelines. getPill and setPig enable raycasts on imageGetPig and
 * imageClickDieKing, so those images only respond after their sequences reach that step.
 */
using DG.Tweening;
using DG.Tweening.Core;
using UnityEngine;
using UnityEngine.UI;

public class Level13 : LevelBase
{
    /// <summary>
    /// Sequence that each handler either chains behind or kills, depending on animing.
    /// </summary>
    Sequence mainSeq;
    /// <summary>
    /// When true, new handler sequences wait behind mainSeq instead of cutting it off.
    /// </summary>
    bool animing;

    Window_Bag windowBag;
    
    public GameObject image_PigFallDown;
    public RectTransform image_DieKing;
    public GameObject image_KingSoul;
    public GameObject image_AllBlack;
    public GameObject go_Tra_BindAll;
    public RectTransform go_Adapt_top;

    /// <summary>
    /// Set at the end of setToken, directly and not inside a callback.
    /// </summary>
    bool isAngry;
    public GameObject go_Tra_PrinceStaue;
    public GameObject go_Tra_AllPeople;

    public GameObject image_Bottle;
    public GameObject image_FlyPill;
    public RectTransform image_Pill;
    public RectTransform pillFlyPoint;
    public Image imageGetPig;
    public Image imageClickDieKing;
    public GameObject image_AliveKing;

    public GameObject go_Tra_FakeKingRun;
    public GameObject imgae_FakeKing;
    public GameObject image_AliveKingIn2;
    public GameObject image_PigHang;
    public GameObject image_KingSeat;
    public GameObject image_PrinceGrab;
    public GameObject image_FakeKingRunGrab;
    public GameObject image_PrinceAngral;
    public GameObject image_PrinceNormal;

    public GameObject image_FlyToken;
    public RectTransform go_Tra_TokenPoint;
    public GameObject switchBt;
    public GameObject go_Tra_FightClound;
    public GameObject go_Tra_FightClound2;

    /// <summary>
    /// Set inside setToken's first callback, so it only turns true once the token sequence actually
    /// starts. clickFakeKing2 reads it when it builds its sequence.
    /// </summary>
    bool isKingSon;

    public GameObject image_DeadingKing;
    public RectTransform go_Tra_Mix;

    /// <summary>
    /// Timeline: at 0s the pig falls. At 2s a hit sound plays and the camera shakes for 2s. At 4s
    /// the dead king rises to (-10,130). At 5s it drops to (105,-145). At 6s it becomes clickable,
    /// the hanging pig animates and the switch button appears.
    /// </summary>
    public void setPig()
    {
        // Built with auto-kill off and paused, so it starts only from the branch below, either at
        // once or from a callback on mainSeq.
        Sequence tweener = DOTween.Sequence().AppendCallback(() =>
        {
            image_PigFallDown.SetActive(true);
            image_PigFallDown.GetComponent<ChangeTra>().ChangeTraMethod();
        })
        .AppendInterval(2f).AppendCallback(() =>
        {
            SoundManager.Instance.PlayEffect(SoundName.effect_hit);
            // Arguments are a 2s duration, a strength of 5 on each axis, a vibrato of 10, a
            // randomness of 90 and snapping on.
            Camera.main.DOShakePosition(2f, new Vector3(5f,5f,5f), 10, 90, true);
        })
        .AppendInterval(2f).AppendCallback(() =>
        {
            // X and Y are tweened separately, X linearly and Y with OutSine, so the king follows
            // an arc. The 1s interval after this step lets both tweens finish.
            image_DieKing.transform.DOLocalMoveX(-10, 1f).SetEase(Ease.Linear);
            image_DieKing.transform.DOLocalMoveY(130, 1f).SetEase(Ease.OutSine);
        })
        .AppendInterval(1).AppendCallback(() =>
        {
            // The descent uses InSine on Y, which mirrors the rise and completes the arc down to
            // the landing point.
            image_DieKing.transform.DOLocalMoveX(105, 1f).SetEase(Ease.Linear);
            image_DieKing.transform.DOLocalMoveY(-145, 1f).SetEase(Ease.InSine);
        })
        .AppendInterval(1).AppendCallback(() =>
        {
            // Raycasts are enabled only after the king has landed, so clicks during the fall are
            // ignored.
            imageClickDieKing.raycastTarget = true;
            image_PigHang.GetComponent<DOTweenAnimation>().DOPlay();
            switchBt.SetActive(true);
        }).SetAutoKill(false).Pause();

        // If animing, the full-screen loading background blocks input and the pointer hint tween
        // pauses while this sequence waits at the end of mainSeq. Otherwise mainSeq is stopped and
        // this sequence starts immediately.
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
    /// After 0.8s, checks the bag for the pill. If it is there, removes both the pill and the dead
    /// king and adds L13King, flying in from go_Tra_Mix. With no pill, the sequence does nothing.
    /// The bag is checked when the callback fires, not when the method is called.
    /// </summary>
    public void clickDieKing1()
    {
        windowBag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        Sequence tweener = DOTween.Sequence().AppendInterval(.8f).AppendCallback(() =>
        {
            if (windowBag.HasItem("L13Pill"))
            {
                m_StepNow = 4;
                m_StepNow = 5;
                windowBag.DeleteItem("L13DeadKing");
                windowBag.DeleteItem("L13Pill");
                windowBag.GetItem("L13King",true,go_Tra_Mix.position);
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
    /// Timeline: the pill image flies to pillFlyPoint over 0.5s and is hidden at 0.5s. At 1s the
    /// dead king image is swapped for the living one.
    /// </summary>
    public void clickDieKing2()
    {
        Sequence tweener = DOTween.Sequence().AppendCallback(() =>
        {
            image_FlyPill.transform.DOMove(pillFlyPoint.position, .5f);
        })
            .AppendInterval(.5f).AppendCallback(() =>
        {
            image_FlyPill.SetActive(false);
        })
            .AppendInterval(.5f).AppendCallback(() =>
        {
            image_DieKing.gameObject.SetActive(false);
            image_AliveKing.SetActive(true);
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
    /// Sends the token to go_Tra_TokenPoint over 0.8s while the calm prince shows. After that it
    /// hides the token and the calm prince and shows the angry prince. isKingSon is set here, which
    /// unlocks the success branch of clickFakeKing2.
    /// </summary>
    public void setToken()
    {
        
        Sequence tweener = DOTween.Sequence().AppendCallback(()=> 
        {
            isKingSon = true;
            image_FlyToken.transform.DOMove(go_Tra_TokenPoint.position, .8f);
            image_PrinceNormal.SetActive(true);
        }).AppendInterval(.8f).AppendCallback(()=> 
        {
            image_FlyToken.SetActive(false);
            image_PrinceNormal.SetActive(false);
            image_PrinceAngral.SetActive(true);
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

        isAngry = true;
    }

    /// <summary>
    /// Failure timeline: at 0s it reports the failure, grants achievement 1, shows the dying king
    /// and plays an angry sound. At 1s the fight cloud switches, and the crowd is replaced by the
    /// bound group. At 2.2s the fake king reappears with an awkward sound.
    /// </summary>
    public void clickFakeKing1()
    {
        windowBag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);

        Sequence tweener = DOTween.Sequence().AppendCallback(() =>
        {
            Failed(0,0,4);
            GetAchieve(1);
            image_DeadingKing.SetActive(true);
            SoundManager.Instance.PlayEffect(SoundName.effect_angryb);
        })
            .AppendInterval(1f).AppendCallback(() =>
            {
                imgae_FakeKing.SetActive(false);
                go_Tra_FightClound.GetComponent<SwitchSprit>().switchSprit();
                SoundManager.Instance.PlayEffect(SoundName.effect_fight);
                go_Tra_AllPeople.SetActive(false);
                go_Tra_BindAll.SetActive(true);
                
            })
            .AppendInterval(1.2f).AppendCallback(() =>
            {
                SoundManager.Instance.PlayEffect(SoundName.effect_masterAwkward);
                imgae_FakeKing.SetActive(true);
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
    /// The branch is picked once, when the method runs, from isKingSon. A token sequence still
    /// queued behind mainSeq has not set the flag yet, so that case takes the failure branch.
    /// </summary>
    public void clickFakeKing2()
    {
        windowBag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);

        Sequence tweener = null;
        if (isKingSon)
        {
            tweener = DOTween.Sequence().AppendCallback(() =>
            {
                // Success timeline: at 0s it reports success and grants achievement 0. At 1s the
                // grab images show. At 1.8s the fight cloud switches and the seat hides. At 3.1s
                // the living king's ChangeTra runs. At 4.1s the seat returns.
                Success(1,1,5);
                GetAchieve(0);
                image_AliveKingIn2.SetActive(true);

            })
           .AppendInterval(1f).AppendCallback(() =>
           {
               imgae_FakeKing.SetActive(false);
               image_PrinceAngral.SetActive(false);
               image_FakeKingRunGrab.SetActive(true);
               image_PrinceGrab.SetActive(true);
               SoundManager.Instance.PlayEffect(SoundName.effect_angryb);
           })
            .AppendInterval(.8f).AppendCallback(() =>
            {
                image_FakeKingRunGrab.SetActive(false);
                image_PrinceGrab.SetActive(false);
                image_KingSeat.SetActive(false);
                go_Tra_FightClound2.GetComponent<SwitchSprit>().switchSprit();
                SoundManager.Instance.PlayEffect(SoundName.effect_fight);
            })
            .AppendInterval(1.3f).AppendCallback(() =>
            {
                image_AliveKingIn2.GetComponent<ChangeTra>().ChangeTraMethod();
            })
            .AppendInterval(1f).AppendCallback(() =>
            {
                image_AliveKingIn2.SetActive(false);
                image_KingSeat.SetActive(true);
            }).SetAutoKill(false).Pause();
        }
        else
        {
            // Failure timeline: it reports the failure, grants achievement 2 and takes L13King
            // back out of the bag before the fake king runs off.
            tweener = DOTween.Sequence().AppendCallback(() =>
            {
                Failed(0,0,5);
                GetAchieve(2);
                windowBag.DeleteItem("L13King");
                image_AliveKingIn2.SetActive(true);

            })
           .AppendInterval(1f).AppendCallback(() =>
           {
               imgae_FakeKing.SetActive(false);
               go_Tra_FakeKingRun.GetComponent<SwitchSprit>().switchSprit();
               SoundManager.Instance.PlayEffect(SoundName.effect_xiadao);
           })
            .AppendInterval(go_Tra_FakeKingRun.GetComponent<SwitchSprit>().swicthTime/2f).AppendCallback(() =>
            {
                SoundManager.Instance.PlayEffect(SoundName.effect_flyGoAway);
                // Both the move and the sprite switch act on the second entry of swicthGos, the
                // fleeing figure.
                go_Tra_FakeKingRun.GetComponent<SwitchSprit>().swicthGos[1].GetComponent<ChangeTra>().ChangeTraMethod();
                go_Tra_FakeKingRun.GetComponent<SwitchSprit>().swicthGos[1].GetComponent<SwitchSprit>().switchSprit();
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
    /// Runs the bottle's ChangeTra, then after 1s adds L13Pill to the bag, flying in from the
    /// pill's position. It then hides the pill image and makes imageGetPig clickable, so that
    /// target only responds once the pill has been collected.
    /// </summary>
    public void getPill()
    {
        windowBag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);

        Sequence tweener = DOTween.Sequence().AppendCallback(() =>
        {
            image_Bottle.GetComponent<ChangeTra>().ChangeTraMethod();
        }).AppendInterval(1).AppendCallback(() =>
        {
            windowBag.GetItem("L13Pill", true, image_Pill.position);
            image_Pill.gameObject.SetActive(false);
            imageGetPig.raycastTarget = true;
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
