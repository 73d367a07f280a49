/*
 * Runs a level whose scene images are switched on and off to show each step. Each public handler
 * builds a paused DOTween Sequence of callbacks and waits. When animing is set, that Sequence is
 * queued behind mainSeq; otherwise mainSeq is killed and the new Sequence plays at once. Steps
 * that can be seen by the camera set isDetection for their length, and Update turns that, together
 * with isCameraLook and isOver, into the caught ending through cameraLook. Being caught sets
 * isStop, which makes later callbacks of the phone and second-bowl Sequences skip their reveals.
 * Clicking the camera clears isCameraLook for four seconds so a detection window can pass unseen.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Level29 : LevelBase
{
    //当前执行动画的Sequence
    Sequence mainSeq;

    //判定有没有动画正在执行
    bool animing = false;

    /// <summary>
    /// Fetched again from WindowManager by each handler that uses the bag, rather than once at
    /// start.
    /// </summary>
    Window_Bag windowBag;

    public GameObject image_FlyBowl;

    public GameObject go_Fly_Mobbile;

    public GameObject image_CameraLook;

    public GameObject image_CameraNeglect;

    public GameObject image_CameraMark;

    public GameObject image_GodOneStand;

    public GameObject go_Tra_GodOne;

    public GameObject image_GodOneSearch;

    public GameObject image_GodTwoStand;

    public GameObject image_GodTwoLowerHead;

    public GameObject go_Tra_GodTwo;

    public Image image_SetBowl;

    public RectTransform flyMobbilePoint;

    public GameObject image_GoldCoin;

    public Image image_MobileLight;

    /// <summary>
    /// Set once the bowl goes to the second figure, so the phone Sequence's last step does not show
    /// the fake book over the real one.
    /// </summary>
    bool isSetBowl = false;

    public RectTransform flyBowlPoint;

    public GameObject image_RealBook;

    public GameObject image_FakeBook;

    public GameObject image_Warning;

    /// <summary>
    /// True only while a watched action is playing; Update reads it each frame.
    /// </summary>
    bool isDetection = false;

    public Image image_SetBowlForTwo1;

    public Image image_SetBowlForTwo2;

    /// <summary>
    /// Set when the camera catches the player; later callbacks check it before revealing the next
    /// click area or book.
    /// </summary>
    bool isStop = false;

    bool isCameraLook = true;

    /// <summary>
    /// Set first thing in cameraLook so the caught ending starts only once and not on every later
    /// frame.
    /// </summary>
    bool isOver = false;

    void Update()
    {
        // The player is caught only if a watched action is playing, the camera is not switched
        // off, and no caught ending has started.
        if(isDetection&&isCameraLook&&!isOver)
        {
            cameraLook();

            // Blocks further input and freezes the pointer so nothing else can be clicked after
            // being caught.
            UIRoot.Instance.m_LoadingBG.raycastTarget = true;
            m_WindowGame.m_PointerTrans.DOPause();
            isStop = true;
        }
    }

    /// <summary>
    /// 关闭摄像头
    /// </summary>
    public void clickCamera()
    {
        // Turns the camera off for 4 seconds, then back on; any isDetection window that falls
        // wholly inside those 4 seconds goes unseen.
        Sequence tweener = DOTween.Sequence()
            .AppendCallback(() =>
            {
                image_CameraLook.SetActive(false);
                image_CameraNeglect.SetActive(true);
                isCameraLook = false;
            })
            .AppendInterval(4)
            .AppendCallback(() =>
            {
                isCameraLook = true;
                image_CameraLook.SetActive(true);
                image_CameraNeglect.SetActive(false);
            })
            .SetAutoKill(false)
            .Pause();
        //如果当前有动画正在执行
        if (animing)
        {
            //生成一个透明图挡住交互
            UIRoot.Instance.m_LoadingBG.raycastTarget = true;
            //暂停当前指针跟随的Sequence
            m_WindowGame.m_PointerTrans.DOPause();
            //当前动画结束后执行该动画
            mainSeq.AppendCallback(() =>
            {
                tweener.Play();
            });
        }
        //如果没有正在执行的动画
        else
        {
            //停止当前主线动画
            mainSeq.Kill(false);
            // Kill(false) stops mainSeq without completing it, so its remaining callbacks do not
            // fire before this Sequence plays.
            tweener.Play();
        }
    }

    /// <summary>
    /// 放置碗
    /// </summary>
    public void setBowl()
    {
        // Nothing plays unless the bag has L29Bowl selected.
        windowBag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        Sequence tweener = null;
        // With the bowl selected, the detection window covers the 0.3 s flight plus 0.2 s after
        // landing, 0.5 s in total.
        if (windowBag.IsSelect("L29Bowl"))
        {
            tweener = DOTween.Sequence()
            .AppendCallback(() =>
            {
                windowBag.DeleteItem("L29Bowl");
                isDetection = true;
                // The move tween runs on its own, and the 0.3 s interval after this callback waits
                // for it to land.
                image_FlyBowl.transform.DOMove(go_Tra_GodOne.transform.position, 0.3f);
            })
            .AppendInterval(0.3f)
            .AppendCallback(() =>
            {
                image_FlyBowl.SetActive(false);
                // Called with the first figure's position after the flying bowl is hidden.
                windowBag.GetItem("L29Bowl", true, go_Tra_GodOne.transform.position);
                go_Tra_GodOne.GetComponent<SwitchSprit>().switchSprit();
            })
            .AppendInterval(0.2f)
            .AppendCallback(() =>
            {
                isDetection = false;
            })
            .AppendInterval(go_Tra_GodOne.GetComponent<SwitchSprit>().swicthTime-0.1f)
            .AppendCallback(() =>
            {
                //放置碗点击的部分
                image_SetBowl.raycastTarget = true;
                image_SetBowl.raycastTarget = true;
                // Resets the flying bowl to its parent's origin and shows it again so
                // setBowlForTwo2 can fly it later.
                image_FlyBowl.transform.localPosition = new Vector3();
                image_FlyBowl.SetActive(true);
                image_GodTwoStand.SetActive(false);
                image_GodTwoLowerHead.SetActive(true);
            })
            .SetAutoKill(false)
            .Pause();
        }
        else
        {
            // Without the bowl selected the click area is made clickable again and nothing else
            // happens.
            image_SetBowl.raycastTarget = true;
            return;
        }
        
        
        //如果当前有动画正在执行
        if (animing)
        {
            //生成一个透明图挡住交互
            UIRoot.Instance.m_LoadingBG.raycastTarget = true;
            //暂停当前指针跟随的Sequence
            m_WindowGame.m_PointerTrans.DOPause();
            //当前动画结束后执行该动画
            mainSeq.AppendCallback(() =>
            {
                tweener.Play();
            });

        }
        //如果没有正在执行的动画
        else
        {
            //停止当前主线动画
            mainSeq.Kill(false);
            tweener.Play();
        }
    }

    /// <summary>
    /// 放置手机
    /// </summary>
    public void setMobilePhone()
    {
        // isDetection stays true from the phone's flight until the coin has faded: 0.3 + 0.2 +
        // light duration + coin duration + 0.4 seconds.
        Sequence tweener = DOTween.Sequence()
            .AppendCallback(() =>
            {
                go_Fly_Mobbile.transform.DOMove(flyMobbilePoint.position, 0.3f);
                SoundManager.Instance.PlayEffect(SoundName.effect_pay);
                isDetection = true;
            })
            .AppendInterval(0.3f)
            .AppendCallback(() =>
            {
                // Fills the light image to full over 0.3 s; the following 0.2 s interval starts
                // its DOTweenAnimation before this fill has ended.
                DOTween.To(() =>
                {
                    return image_MobileLight.fillAmount;
                }, x =>
                {
                    image_MobileLight.fillAmount = x;
                },1f,0.3f);
                
            })
             .AppendInterval(0.2f)
            .AppendCallback(() =>
            {
                image_MobileLight.GetComponent<DOTweenAnimation>().DOPlay();
            })
            .AppendInterval(image_MobileLight.GetComponent<DOTweenAnimation>().duration)
            .AppendCallback(() =>
            {
                go_Fly_Mobbile.SetActive(false);
                image_GoldCoin.SetActive(true);
            })
            .AppendInterval(image_GoldCoin.GetComponent<DOTweenAnimation>().duration)
            .AppendCallback(() =>
            {
                image_GoldCoin.GetComponent<Image>().DOFade(0,0.4f)
                              .SetEase(Ease.Linear)
                              .OnComplete(() =>
                              {
                                  image_GoldCoin.SetActive(false);
                              });
            })
            .AppendInterval(0.4f)
            .AppendCallback(() =>
            {
                isDetection = false;
                // If the camera caught the player during the phone step, the two bowl areas and
                // the second figure's switch are skipped.
                if (!isStop)
                {
                    //如果吃到了碗，在设置手机后出现的点击区域
                    image_SetBowlForTwo1.raycastTarget = true;
                    //如果吃到了碗，在设置手机后出现的点击区域
                    image_SetBowlForTwo2.raycastTarget = true;
                    image_GodTwoLowerHead.SetActive(false);
                    image_GodOneSearch.SetActive(true);
                    image_GodOneStand.SetActive(false);
                    go_Tra_GodTwo.GetComponent<SwitchSprit>().switchSprit();
                }
            })
            .AppendInterval(go_Tra_GodTwo.GetComponent<SwitchSprit>().swicthTime)
            .AppendCallback(() =>
            {
                // If no bowl was placed for the second figure in that time, both figures go back
                // to standing and the fake book becomes the only choice.
                if(!isSetBowl&&!isStop)
                {
                    image_GodTwoStand.SetActive(true);
                    image_GodOneStand.SetActive(true);
                    image_GodOneSearch.SetActive(false);
                    //放置假书点击的区域
                    image_FakeBook.SetActive(true);
                } 
            })
            .SetAutoKill(false)
            .Pause();

        //如果当前有动画正在执行
        if (animing)
        {
            //生成一个透明图挡住交互
            UIRoot.Instance.m_LoadingBG.raycastTarget = true;
            //暂停当前指针跟随的Sequence
            m_WindowGame.m_PointerTrans.DOPause();
            //当前动画结束后执行该动画
            mainSeq.AppendCallback(() =>
            {
                tweener.Play();
            });

        }
        //如果没有正在执行的动画
        else
        {
            //停止当前主线动画
            mainSeq.Kill(false);
            tweener.Play();
        }
    }

    /// <summary>
    /// 放置碗For老鼠一
    /// </summary>
    public void setBowlForTwo1()
    {
        windowBag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        Sequence tweener = DOTween.Sequence()
            .AppendCallback(() =>
            {
                // Stops the second figure's sprite switching early and gives the same result as
                // the timeout branch of setMobilePhone: figures standing and the fake book shown.
                go_Tra_GodTwo.GetComponent<SwitchSprit>().Stop();
                image_GodTwoStand.SetActive(true);
                image_GodOneStand.SetActive(true);
                image_GodOneSearch.SetActive(false);
                //放置假书点击的区域
                image_FakeBook.SetActive(true);
            })
            .AppendInterval(0.3f)
            .SetAutoKill(false)
            .Pause();

        //如果当前有动画正在执行
        if (animing)
        {
            //生成一个透明图挡住交互
            UIRoot.Instance.m_LoadingBG.raycastTarget = true;
            //暂停当前指针跟随的Sequence
            m_WindowGame.m_PointerTrans.DOPause();
            //当前动画结束后执行该动画
            mainSeq.AppendCallback(() =>
            {
                tweener.Play();
            });

        }
        //如果没有正在执行的动画
        else
        {
            //停止当前主线动画
            mainSeq.Kill(false);
            tweener.Play();
        }
    }

    /// <summary>
    /// 放置碗For老鼠二
    /// </summary>
    public void setBowlForTwo2()
    {
        windowBag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        Sequence tweener = DOTween.Sequence()
        .AppendCallback(() =>
        {
            // isSetBowl is set here, before the phone Sequence's last callback can run, so that
            // callback leaves the fake book hidden.
            isDetection = true;
            isSetBowl = true;
            image_FlyBowl.transform.DOMove(flyBowlPoint.position, 0.3f);
        })
        .AppendInterval(0.3f)
        .AppendCallback(() =>
        {
            // The watched window lasts only the bowl's 0.3 s flight.
            isDetection = false;
            image_FlyBowl.SetActive(false);
            go_Tra_GodTwo.GetComponent<SwitchSprit>().Stop();
            image_GodTwoStand.SetActive(true);
            image_GodOneStand.SetActive(true);
            image_GodOneSearch.SetActive(false);
        })
        .AppendInterval(0.3f)
        .AppendCallback(() =>
        {
            // The real book appears only if the camera did not catch the player during any watched
            // step.
            if(!isStop)
                image_RealBook.SetActive(true);
        })
        .SetAutoKill(false)
        .Pause();
            

        

        //如果当前有动画正在执行
        if (animing)
        {
            //生成一个透明图挡住交互
            UIRoot.Instance.m_LoadingBG.raycastTarget = true;
            //暂停当前指针跟随的Sequence
            m_WindowGame.m_PointerTrans.DOPause();
            //当前动画结束后执行该动画
            mainSeq.AppendCallback(() =>
            {
                tweener.Play();
            });

        }
        //如果没有正在执行的动画
        else
        {
            //停止当前主线动画
            mainSeq.Kill(false);
            tweener.Play();
        }
    }

    /// <summary>
    /// 成功的结局
    /// </summary>
    public void getRealBook()
    {
        // Success ending: reports success and records achievement 0.
        Sequence tweener = DOTween.Sequence()
            .AppendCallback(() => 
            {
                Success(1, 1, 1);
                SoundManager.Instance.PlayEffect(SoundName.effect_masterSuccess);
                GetAchieve(0);
            })
            .SetAutoKill(false)
            .Pause();

        //如果当前有动画正在执行
        if (animing)
        {
            //生成一个透明图挡住交互
            UIRoot.Instance.m_LoadingBG.raycastTarget = true;
            //暂停当前指针跟随的Sequence
            m_WindowGame.m_PointerTrans.DOPause();
            //当前动画结束后执行该动画
            mainSeq.AppendCallback(() =>
            {
                tweener.Play();
            });

        }
        //如果没有正在执行的动画
        else
        {
            //停止当前主线动画
            mainSeq.Kill(false);
            tweener.Play();
        }
    }

    /// <summary>
    /// Failure ending for taking the fake book, reported with Failed(0, 0, 1) and achievement 2.
    /// </summary>
    public void getFakeBook()
    {
        Sequence tweener = DOTween.Sequence()
            .AppendCallback(() =>
            {
                Failed(0, 0, 1);
                SoundManager.Instance.PlayEffect(SoundName.effect_masterAwkward);
                GetAchieve(2);
            })
            .SetAutoKill(false)
            .Pause();

        //如果当前有动画正在执行
        if (animing)
        {
            //生成一个透明图挡住交互
            UIRoot.Instance.m_LoadingBG.raycastTarget = true;
            //暂停当前指针跟随的Sequence
            m_WindowGame.m_PointerTrans.DOPause();
            //当前动画结束后执行该动画
            mainSeq.AppendCallback(() =>
            {
                tweener.Play();
            });

        }
        //如果没有正在执行的动画
        else
        {
            //停止当前主线动画
            mainSeq.Kill(false);
            tweener.Play();
        }
    }


    public void cameraLook()
    {
        // Set before the Sequence is built, so even while it waits behind mainSeq, Update will not
        // call this again.
        isOver = true;
        Sequence tweener = DOTween.Sequence()
            .AppendCallback(() =>
            {
                // Caught ending: uses 3f as its last Failed argument where getFakeBook uses 1, and
                // records achievement 1.
                Failed(0, 0, 3f);
                GetAchieve(1);
                image_CameraMark.SetActive(true);
                // Stops the sound effects playing now so only the awkward and alarm sounds are
                // heard.
                SoundManager.Instance.StopEffect();
                SoundManager.Instance.PlayEffect(SoundName.effect_masterAwkward);
                SoundManager.Instance.PlayEffect(SoundName.effect_cameraAlarm);
            })
            .AppendInterval(0.5f)
            .AppendCallback(()=>
            {
                // The warning shows 0.5 s after the camera mark.
                image_Warning.SetActive(true);
            })
            .SetAutoKill(false)
            .Pause();

        //如果当前有动画正在执行
        if (animing)
        {
            //生成一个透明图挡住交互
            UIRoot.Instance.m_LoadingBG.raycastTarget = true;
            //暂停当前指针跟随的Sequence
            m_WindowGame.m_PointerTrans.DOPause();
            //当前动画结束后执行该动画
            mainSeq.AppendCallback(() =>
            {
                tweener.Play();
            });

        }
        //如果没有正在执行的动画
        else
        {
            //停止当前主线动画
            mainSeq.Kill(false);
            tweener.Play();
        }
    }
}
