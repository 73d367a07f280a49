/*
 * Runs a one-screen puzzle in which the player's actions set three private flags, and a final
 * action picks the ending from those flags. Setting the cushion sets isSetCushion, the beetle
 * sequence sets isBlack, and the switch toggles isCloseDoor. setShear then reads all three flags
 * and plays a failure, capture or success sequence. Every multi-step animation is a paused DOTween
 * Sequence. It is either chained onto the end of mainSeq or played at once after mainSeq is
 * killed, depending on animing. FallDie and clickWerwolf use SoulFly for the ghost effect, and
 * Catched is reached either directly or through a delayed Invoke.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class Level10 : LevelBase
{
    /// <summary>
    /// This is the running sequence that every action method either queues behind or kills before
    /// starting its own sequence.
    /// </summary>
    private Sequence mainSeq; //主序列 
    /// <summary>
    /// When this is true, the action methods append their sequence to mainSeq instead of killing
    /// it. This class never assigns it, so it stays false unless set from a scene or a subclass.
    /// </summary>
    private bool animing = false;

    public GameObject image_MasterFace2Werwolf;  //师父突然饿狼表情
    public RectTransform go_Tra_BrotherHang; // 二师兄悬挂在空中
    public GameObject image_BrotherDie;     //二师兄骷髅版
    public GameObject image_MasterDie;      ///师傅骷髅版
    public GameObject image_Girl1;          //小女孩初始版本
    public GameObject image_Girl2;          //小女孩瞪大眼睛的版本
    public GameObject image_WerwolfHasSlipper;  //控制狼抱着拖把
    public GameObject image_WerwolfMark;    //狼奔跑视觉特效
    public GameObject image_Scream;         //小女孩的尖叫声
    public GameObject image_Werwolf;        //控制吓跑的狼
    public GameObject image_SwitchBt1;      //靠近门的开关按钮
    public GameObject image_SwitchBt2;      //不靠近门的开关按钮
    public GameObject go_Adapt_MainBg1;     //靠近门的背景，到关门前使用
    public GameObject go_Adapt_MainBg2;     //另一个背景
    public Image image_AstrictClick;        //靠近门时，点击出现的图片
    /// <summary>
    /// These three flags are the only state that setShear reads. Each is written in exactly one
    /// place: setCushion, clickSwitch and the end of setBlackbeetle.
    /// </summary>
    private bool isSetCushion = false;      //判断是否放置垫子
    private bool isCloseDoor = false;       //判断门口是否关闭
    private bool isBlack = false;           //判断是否已经被拖把吓跑
    public GameObject allBlack;             //捆住师傅时全黑
    public GameObject image_BindAll;        //控制捆住师傅
    public GameObject image_MasterStand;    //控制师傅站立
    public RectTransform image_WerwolfShadow;   //控制狼的影子
    public RectTransform go_Tra_WukongSoul;     //悟空的灵魂
    public RectTransform go_Tra_PigSoul;        //八戒的灵魂
    public RectTransform go_Tra_ShaSoul;        //沙僧的灵魂
    public RectTransform go_Tra_MatserSoul;     //师傅的灵魂
    public RectTransform go_Tra_Bubble;         //悟空的气泡
    public GameObject image_DoorOpen;           //门口开着的背景图
    public GameObject image_DoorClose;          //门口关着的背景图
    public GameObject Image_SpeedLine;          //二师兄落下的拉伸背景图
    public GameObject image_FlyBlackbeetle;     //飞行中的甲虫
    public GameObject image_FlyShear;           //飞行中的剪刀
    public GameObject image_FlyCushion;         //飞行中的垫子
    public GameObject flyBlackbeetlePoint;      //甲虫飞行终点
    public GameObject flyShearPoint;            //剪刀终点
    public GameObject flyCushionPoint;          //垫子终点
    public GameObject image_Blackbeetle;        //可点击的甲虫
    public GameObject image_CushionInOne;       //二师兄坐上垫子的背景图
    public GameObject image_Rope;               //绳子消失
    
    //点击狼的时候
    public void clickWerwolf()
    {
        
        // The timeline from the start of play runs as follows. At 0.5s it fails and shakes the
        // camera, and at 2.5s the hanging brother starts a 1.5s fall. At 3.6s the master turns to
        // a skeleton, and at 4.0s the crash and bubble happen, with the bubble fading from 5.3s.
        var tweener = DOTween.Sequence()
            .AppendInterval(0.5f)
            .AppendCallback(() =>
            {
                // Failure is reported at the start of the sequence, so the result screen's
                // 6-second value begins counting while the animation is still running.
                Failed(0, 0, 6f, null);
                Camera.main.DOShakePosition(2f, new Vector3(10f, 10f, 10f), 10, 90, true);
                SoundManager.Instance.PlayEffect(SoundName.effect_tigreShout);
            })
            .AppendInterval(2f)
            .AppendCallback(() =>
            {
                // The fall takes 1.5s, but the crash callback fires 1.5s after this one (0.1 + 1 +
                // 0.4), so the skeleton swap lines up with the landing.
                go_Tra_BrotherHang.DOLocalMoveY(-180f, 1.5f).SetEase(Ease.InQuart);
            })
            .AppendInterval(0.1f)
            .AppendCallback(() =>
            {
                
                Image_SpeedLine.SetActive(true);
            })
            .AppendInterval(1f)
            .AppendCallback(() =>
            {
                image_MasterFace2Werwolf.SetActive(false);
                image_MasterDie.SetActive(true);
            })
            .AppendInterval(0.4f)
            .AppendCallback(() =>
            {
                go_Tra_Bubble.gameObject.SetActive(true);
                go_Tra_Bubble.DOScale(new Vector3(2.5f, 2.5f, 0f), 1.3f).SetEase(Ease.Linear);
                SoundManager.Instance.PlayEffect(SoundName.effect_crush);
                go_Tra_BrotherHang.gameObject.SetActive(false);
                Image_SpeedLine.SetActive(false);
                image_BrotherDie.SetActive(true);
                // The three disciple souls rise through SoulFly, and the master's soul is added
                // here with a slower 6-second rise, so this ending shows four souls.
                SoulFly();
                go_Tra_MatserSoul.GetComponent<SwitchSprit>().switchSprit();
                go_Tra_MatserSoul.transform.DOLocalMoveY(800, 6).SetEase(Ease.Linear);
                go_Tra_MatserSoul.transform.DOLocalMoveX(10000, 10).SetEase(Ease.InElastic);
            })
            .AppendInterval(1.3f)
            .AppendCallback(() =>
            {
                go_Tra_Bubble.DOScale(new Vector3(2f, 2f, 0f), 0.8f).SetEase(Ease.Linear);
                go_Tra_Bubble.GetComponent<Image>().DOFade(0, 0.5f).SetEase(Ease.Linear);
            })
            .SetAutoKill(false)
            .Pause();
        // When animing is set, this sequence waits until mainSeq reaches its end. Input on the
        // loading background is switched to raycast target and the pointer's tweens are paused
        // meanwhile. Otherwise the current mainSeq is killed and this sequence plays right away.
        if (animing)
        {
            UIRoot.Instance.m_LoadingBG.raycastTarget = true;
            m_WindowGame.m_PointerTrans.DOPause();
            // The callback is appended to the end of mainSeq, so the paused sequence starts only
            // after everything already in mainSeq has played. That is why it was built with Pause
            // and SetAutoKill(false).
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

    public void setBlackbeetle()
    {
        // The beetle sequence runs as follows. The beetle lands at 0.3s, the girl screams at 0.8s,
        // the door-side view shows from 1.4s, and the wolf shakes from 1.6s and vanishes at 2.2s.
        // The normal view returns at 2.7s, and the scared-off state is set at 3.5s.
        var tweener = DOTween.Sequence()
            .AppendCallback(() =>
            {
                image_FlyBlackbeetle.transform.DOMove(flyBlackbeetlePoint.transform.position, 0.3f);
            })
            .AppendInterval(0.3f)
            .AppendCallback(() =>
            {
                image_Blackbeetle.SetActive(true);
                image_FlyBlackbeetle.SetActive(false);
            })
            .AppendInterval(0.5f)
            .AppendCallback(() =>
            {
                SoundManager.Instance.PlayEffect(SoundName.effect_grilScream);
                image_Girl1.SetActive(false);
                image_Girl2.SetActive(true);
            })
            .AppendInterval(0.1f)
            .AppendCallback(() =>
            {
                image_Scream.SetActive(true);
            })
            .AppendInterval(0.5f)
            .AppendCallback(() =>
            {
                
                // This swaps to the door-side background and its switch button for the scare. It
                // does not read isCloseDoor, so the door image state is left as it was.
                go_Adapt_MainBg2.SetActive(false);
                go_Adapt_MainBg1.SetActive(true);
                image_SwitchBt2.SetActive(false);
                image_SwitchBt1.SetActive(true);
            })
            .AppendInterval(0.2f)
            .AppendCallback(() =>
            {
               
                image_WerwolfMark.SetActive(true);
                image_Werwolf.transform.DOShakePosition(0.6f, new Vector3(15, 15, 15), 10, 90);
            })
          
            
            .AppendInterval(0.6f)
            .AppendCallback(() =>
            {
                image_WerwolfMark.SetActive(false);
                image_Werwolf.SetActive(false);
            })
            .AppendInterval(0.5f)
            .AppendCallback(() =>
            {
                
                // This restores the other background and button. The swap has to be undone here,
                // or the view would stay on the door side after the wolf leaves.
                go_Adapt_MainBg2.SetActive(true);
                go_Adapt_MainBg1.SetActive(false);
                image_SwitchBt2.SetActive(true);
                image_SwitchBt1.SetActive(false);
            })
            .AppendInterval(0.8f)
            .AppendCallback(() =>
            {
                image_Girl2.SetActive(false);
                image_Scream.SetActive(false);
                image_WerwolfHasSlipper.SetActive(true);
                // This turns off raycasts on the door-side click image once the wolf is gone, so
                // it no longer catches clicks.
                image_AstrictClick.raycastTarget = false;
                // isBlack is set only at the very end, 3.5s after the call. A setShear call made
                // before then still takes the not-scared branches.
                isBlack = true;
                
                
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

    public void setCushion()
    {
        // The cushion flies to its point in 0.3s, and then the seated-on-cushion image replaces
        // it.
        var tweener = DOTween.Sequence()
            .AppendCallback(() =>
            {
                image_FlyCushion.transform.DOMove(flyCushionPoint.transform.position, 0.3f);
            })
            .AppendInterval(0.3f)
            .AppendCallback(() =>
            {
                image_FlyCushion.SetActive(false);
                image_CushionInOne.SetActive(true);
                // The flag is set only when the flight finishes, so calling setShear within the
                // first 0.3s still counts as having no cushion.
                isSetCushion = true;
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

    public  void clickSwitch()
    {
        // Each call flips the door between closed and open. The door-side switch button is hidden
        // while the door is closed and shown again when it opens.
        if (!isCloseDoor)
        {
            isCloseDoor = true;
            image_SwitchBt1.SetActive(false);
            image_DoorClose.SetActive(true);
            image_DoorOpen.SetActive(false);
        }
        else
        {
            isCloseDoor = false;
            image_SwitchBt1.SetActive(true);
            image_DoorOpen.SetActive(true);
            image_DoorClose.SetActive(false);
        }
    }

    public  void setShear()
    {
        // The ending is chosen from isBlack, isCloseDoor and isSetCushion. With no cushion, the
        // result is always FallDie with achievement 1, whatever the other two flags hold. With a
        // cushion but no scare, the wolf catches at once. With a scare, a cushion and an open
        // door, the wolf returns and catches after a delay. With a scare, a cushion and a closed
        // door, the level succeeds.
        if (!isBlack && !isSetCushion)
        {
            Failed(0,0,3f,null);
            GetAchieve(1);
            FallDie();
        }else if (!isBlack && isSetCushion)
        {
            SoundManager.Instance.PlayEffect(SoundName.effect_tigreShout);
            Failed(0, 0, 3f, null);
            go_Tra_BrotherHang.DOLocalMoveY(-180f, 1.5f).SetEase(Ease.InQuart);
            image_WerwolfMark.SetActive(true);
            Catched();
        }else if(isBlack && !isCloseDoor && !isSetCushion)
        {
            Failed(0, 0, 3f, null);
            GetAchieve(1);
            FallDie();
            
        }
        else if (isBlack && !isCloseDoor && isSetCushion)
        {
            // This is the wolf-returns ending. The brother falls onto the cushion while the wolf's
            // shadow slides to x 273 over the same 1.5s. The hit, bubble and shake then follow,
            // and the capture scene starts one second later.
            var tweener = DOTween.Sequence()            
                .AppendCallback(() =>
                {
                    Failed(0, 0, 5f, null);
                    GetAchieve(2);
                    SoundManager.Instance.PlayEffect(SoundName.effect_wolfHowl);
                    go_Tra_BrotherHang.DOLocalMoveY(-180f, 1.5f).SetEase(Ease.InQuart);
                    Image_SpeedLine.SetActive(true);
                    image_WerwolfShadow.DOLocalMoveX(273, 1.5f);
                })
                .AppendInterval(1.5f)
                .AppendCallback(() =>
                {
                    SoundManager.Instance.PlayEffect(SoundName.effect_hit);
                    go_Tra_Bubble.gameObject.SetActive(true);
                    go_Tra_Bubble.DOScale(new Vector3(2.5f, 2.5f, 0f), 1.3f).SetEase(Ease.Linear);
                    Camera.main.DOShakePosition(1, new Vector3(20, 20, 20), 10, 90);
                    // Invoke looks up Catched by its string name on this component. Renaming
                    // Catched would silently stop the capture scene in this branch.
                    Invoke("Catched", 1f);
                })
                .AppendInterval(1.3f)
                .AppendCallback(() =>
                {
                    go_Tra_Bubble.DOScale(new Vector3(2f, 2f, 0f), 0.8f).SetEase(Ease.Linear);
                    go_Tra_Bubble.GetComponent<Image>().DOFade(0, 0.5f).SetEase(Ease.Linear);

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
        else if (isBlack && isCloseDoor && !isSetCushion)
        {
            Failed(0, 0, 3f, null);
            GetAchieve(1);
            FallDie();
        }
        else if(isBlack && isCloseDoor && isSetCushion)
        {
            // This is the only branch that calls Success. The fall and bubble timing matches
            // FallDie, but there is no skeleton, no souls and no capture.
            var tweener = DOTween.Sequence()
                .AppendCallback(() =>
                {
                    Success(1, 1, 3f, null);
                    GetAchieve(0);
                    go_Tra_BrotherHang.DOLocalMoveY(-180f, 1.5f).SetEase(Ease.InQuart);
                    Image_SpeedLine.SetActive(true);

                })
                .AppendInterval(1.5f)
                .AppendCallback(() =>
                {
                    SoundManager.Instance.PlayEffect(SoundName.effect_hit);
                    Image_SpeedLine.SetActive(false);
                    go_Tra_Bubble.gameObject.SetActive(true);
                    go_Tra_Bubble.DOScale(new Vector3(2.5f, 2.5f, 0f), 1.3f).SetEase(Ease.Linear);

                })
                .AppendInterval(1.3f)
                .AppendCallback(() =>
                {
                    go_Tra_Bubble.DOScale(new Vector3(2f, 2f, 0f), 0.8f).SetEase(Ease.Linear);
                    go_Tra_Bubble.GetComponent<Image>().DOFade(0, 0.5f).SetEase(Ease.Linear);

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
       
    }

    //全失败砸死二师兄
    void  FallDie()
    {
        // Failed is called 0.5s into this sequence, after the caller in setShear has already
        // called Failed. The 1.5s fall then ends in the skeleton swap, the souls and the bubble.
        var tweener = DOTween.Sequence()
            .AppendInterval(0.5f)
            .AppendCallback(() =>
            {
                Failed(0, 0, 5f, null);
                go_Tra_BrotherHang.DOLocalMoveY(-180f, 1.5f).SetEase(Ease.InQuart);
                Image_SpeedLine.SetActive(true);
            })
            .AppendInterval(1.5f)
            .AppendCallback(() =>
            {
                SoundManager.Instance.PlayEffect(SoundName.effect_hit);
                Image_SpeedLine.SetActive(false);
                // The hanging brother is hidden and the skeleton shown in the same callback, so
                // there is no frame in which both or neither are visible.
                go_Tra_BrotherHang.gameObject.SetActive(false);
                image_BrotherDie.SetActive(true);
                SoulFly();
                
                go_Tra_Bubble.gameObject.SetActive(true);
                go_Tra_Bubble.DOScale(new Vector3(2.5f, 2.5f, 0f), 1.3f).SetEase(Ease.Linear);
                
            })
            .AppendInterval(1.3f)
            .AppendCallback(() =>
            {
                // The bubble grows to 2.5 over 1.3s. The grow finishes just as this step shrinks
                // it to 2 over 0.8s and fades its image to zero over 0.5s.
                go_Tra_Bubble.DOScale(new Vector3(2f, 2f, 0f), 0.8f).SetEase(Ease.Linear);
                go_Tra_Bubble.GetComponent<Image>().DOFade(0, 0.5f).SetEase(Ease.Linear);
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
    /// The capture scene goes black at 0.5s. At 1.0s the wolf effects are cleared and the visible
    /// wolf is restored, and the bound image replaces the standing master. It is reached directly
    /// from setShear or after a 1s Invoke.
    /// </summary>
    void Catched()
    {
        var tweener = DOTween.Sequence()
        .AppendInterval(0.5f)
        .AppendCallback(() =>
        {
            // The black cover is shown for 0.5s, and it hides the switch to the bound state that
            // is made in the next step.
            allBlack.SetActive(true);
        })
        .AppendInterval(0.5f)
        .AppendCallback(() =>
        {
            SoundManager.Instance.PlayEffect(SoundName.effect_masterAwkward);
            go_Tra_BrotherHang.gameObject.SetActive(false);
            allBlack.SetActive(false);
            image_WerwolfMark.SetActive(false);
            image_WerwolfShadow.gameObject.SetActive(false);
            image_Werwolf.SetActive(true);
            go_Tra_BrotherHang.gameObject.SetActive(false);
            image_BindAll.SetActive(true);
            image_MasterStand.SetActive(false);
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
    /// Plays the death sound and switches the sprite on all three soul objects. They start moving
    /// at once and do not wait for any sequence.
    /// </summary>
    void SoulFly()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_dead);
        go_Tra_WukongSoul.GetComponent<SwitchSprit>().switchSprit();
        go_Tra_PigSoul.GetComponent<SwitchSprit>().switchSprit();
        go_Tra_ShaSoul.GetComponent<SwitchSprit>().switchSprit();
        // Each soul rises 800 units linearly over 4s while its x moves to 10000 over 10s with
        // InElastic easing. The x motion stays near its start for most of the time and pulls away
        // late, so the souls rise almost straight up before drifting off.
        go_Tra_WukongSoul.transform.DOLocalMoveY(800, 4).SetEase(Ease.Linear);
        go_Tra_WukongSoul.transform.DOLocalMoveX(10000, 10).SetEase(Ease.InElastic);
        go_Tra_PigSoul.transform.DOLocalMoveY(800, 4).SetEase(Ease.Linear);
        go_Tra_PigSoul.transform.DOLocalMoveX(10000, 10).SetEase(Ease.InElastic);
        go_Tra_ShaSoul.transform.DOLocalMoveY(800, 4).SetEase(Ease.Linear);
        go_Tra_ShaSoul.transform.DOLocalMoveX(10000, 10).SetEase(Ease.InElastic);
    }
}
