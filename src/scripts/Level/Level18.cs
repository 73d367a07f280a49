/*
 * Runs the scripted reactions for one puzzle level, where each public click handler builds its own
 * timed DOTween sequence that moves props, swaps visible images, plays sounds and reports a
 * success or failure. The handlers share one gate: if animing is set, the new sequence is queued
 * onto the end of mainSeq, otherwise mainSeq is killed and the new sequence starts at once.
 * Several handlers refill the shared doTweenAnimationList and then call playAnimation, so the list
 * only ever holds the most recent group of animations. Bag items are removed or added through the
 * Window_Bag looked up at click time.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Level18 : LevelBase
{
    /// <summary>
    /// Sequence that any click handler either waits behind (when animing is true) or kills before
    /// starting its own sequence.
    /// </summary>
    Sequence mainSeq;
    /// <summary>
    /// Chooses between queuing a click's sequence after mainSeq and killing mainSeq to play the
    /// click's sequence immediately.
    /// </summary>
    bool animing;
    /// <summary>
    /// Fetched again from WindowManager at the start of the handlers that use it, rather than
    /// cached once in Awake.
    /// </summary>
    Window_Bag windowBag;

    public GameObject go_Tra_Nezha;     //招魂的出生点
    public GameObject image_CowCircle;     //图释囚牛光圈

    public GameObject image_AllPeopel;  //图释囚牛施法效果

    public GameObject go_Tra_MasterBubble;    //师傅气泡
    public GameObject image_ChatFrame;      //师傅聊天气泡
    public GameObject image_Email;      //和师傅ok话聊

    public GameObject image_NezheHead;  //师傅说话头像
    public Image image_OK;      //师傅说话OK按钮

    public GameObject image_Nezha;      //哪吒出现

    /// <summary>
    /// Shared buffer of animations for playAnimation; each user clears it and adds a fresh group,
    /// so a later callback replaces what an earlier one put here.
    /// </summary>
    List<DOTweenAnimation> doTweenAnimationList;

    public GameObject image_FlyMobilePhone;     //可以飞的手机--带了动画效果
    public RectTransform mobilePhoneFlyToMaster; //飞向师傅的目的地

    public GameObject image_FlyBadBall;      //可以飞的小孩儿坏球--带了动画效果
    public GameObject image_FlyGoodBall;     //可以飞的小孩儿好球--带了动画效果
    public RectTransform ballFlyPoint;     //飞球到达的点

    public RectTransform image_WaterVat;    //水桶

    public GameObject image_BoyOutBlood;    //吐血图片

    public GameObject go_Tra_BoySleep;      //睡着的小孩儿
    public GameObject image_BoyStand;          //起来了的小孩儿
    public GameObject image_BoyCall;           //打电话的小孩儿
    public GameObject go_Tra_BoyBubble;     //小孩儿气泡
    public GameObject image_BoyChatFrame;      //小孩儿聊天气泡
    public GameObject image_BoyEmail;      //小孩儿OK话聊


    public GameObject image_GodMasterHead;  //神仙师傅说话头像
    public Image image_BoyOK;      //神仙师傅说话OK按钮

    public GameObject go_Tra_GodMaster;      //神仙师傅所在点
    public Image image_GetGodMaster;      //点击获得神仙师傅

    public GameObject image_FlyGodMaster;       //可以飞的师傅
    public RectTransform masterGodFlyPoint;   //飞师傅到达的点

    public GameObject image_MonsterGo;      //怪物离开

    public GameObject go_Tra_Monster;   //怪物点
    public GameObject image_CloundBecame;   //吃了师傅,怪物长大

    void Awake()
    {
        // The list is created here so the first Clear/AddRange in any click handler never runs on
        // null.
        doTweenAnimationList = new List<DOTweenAnimation>();
    }

    /// <summary>
    /// 点击猴子
    /// </summary>
    public void clickMonster1()
    {
        windowBag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        // Built paused with auto-kill off so it can either start right away or be started later
        // from a callback appended to mainSeq.
        Sequence tweener = DOTween.Sequence().AppendCallback(() =>
         {
             Failed(0, 0, 2f, null);
             GetAchieve(2);
             SoundManager.Instance.PlayEffect(SoundName.effect_lightLoop);
             image_CowCircle.GetComponent<DOTweenAnimation>().DOPlay();
         }).AppendInterval(1f).AppendCallback(() =>
         {
             SoundManager.Instance.PlayEffect(SoundName.effect_masterAwkward);
             // Loops -1 with Yoyo, so the monster keeps shaking with a strength of 2 on each axis
             // until something else stops it or the object is hidden.
             go_Tra_Monster.transform.DOShakePosition(1, new Vector3(2, 2, 2)).SetLoops(-1, LoopType.Yoyo);
             doTweenAnimationList.Clear();
             doTweenAnimationList.AddRange(image_AllPeopel.GetComponents<DOTweenAnimation>());
             playAnimation();
         }).SetAutoKill(false).Pause();

        // Queuing path: the loading background is made a raycast target and the pointer tween is
        // paused while mainSeq finishes, and then the queued callback starts this sequence.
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
            // Immediate path: mainSeq is stopped so its remaining steps cannot run alongside this
            // sequence.
            mainSeq.Kill();
            tweener.Play();
        }
    }

    /// <summary>
    /// 点击神仙出现
    /// </summary>
    public void clickMonster2()
    {
        windowBag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        Sequence tweener = DOTween.Sequence().AppendCallback(() =>
        {
            // The result is reported on the first step, before any of the following animation
            // plays out.
            Success(1, 1, 5f, null);
            GetAchieve(0);
            // The 0.3 s move matches the 0.3 s interval after it, so the god master is hidden at
            // the moment it reaches masterGodFlyPoint.
            image_FlyGodMaster.transform.DOMove(masterGodFlyPoint.position, 0.3f);
            windowBag.DeleteItem("L18GodMaster");
        }).AppendInterval(0.3f).AppendCallback(() =>
        {
            SoundManager.Instance.PlayEffect(SoundName.effect_smokeexplosion);
            image_FlyGodMaster.SetActive(false);
            doTweenAnimationList.Clear();
            // Starts every DOTweenAnimation on image_CloundBecame together; one second later the
            // monster object is swapped for image_MonsterGo, and that image's own animation
            // follows another 0.5 s after the swap.
            doTweenAnimationList.AddRange(image_CloundBecame.GetComponents<DOTweenAnimation>());
            playAnimation();
        }).AppendInterval(1f).AppendCallback(() =>
        {
            go_Tra_Monster.SetActive(false);
            image_MonsterGo.SetActive(true);
        }).AppendInterval(0.5f).AppendCallback(() =>
        {
            image_MonsterGo.GetComponent<DOTweenAnimation>().DOPlay();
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
    /// 点击师傅
    /// </summary>
    public void clickMaster()
    {
        // The callbacks fire at 0, 0.3, 0.8, 1.3, 1.8, 2.3, 3.3 and 4.3 s. Each one adds one
        // stage: the phone flies to the master, the chat bubble opens, the head appears, the OK
        // fills, Nezha's animations run, the circle appears and then the monster shakes.
        Sequence tweener = DOTween.Sequence().AppendCallback(() =>
        {
            Failed(0, 0, 5f, null);
            GetAchieve(2);
            image_FlyMobilePhone.transform.DOMove(mobilePhoneFlyToMaster.position, 0.3f);
            image_Nezha.SetActive(true);
        }).AppendInterval(0.3f).AppendCallback(() =>
        {
            SoundManager.Instance.PlayEffect(SoundName.effect_callPhone);
            image_FlyMobilePhone.SetActive(false);
            // Makes the bubble show its next sprite as the phone call starts, before the chat
            // frame animation plays.
            go_Tra_MasterBubble.GetComponent<SwitchSprit>().addSprit();
            image_ChatFrame.GetComponent<DOTweenAnimation>().DOPlay();
        }).AppendInterval(0.5f).AppendCallback(() =>
        {
            image_Email.GetComponent<DOTweenAnimation>().DOPlay();
        }).AppendInterval(0.5f).AppendCallback(() =>
        {
            image_NezheHead.GetComponent<DOTweenAnimation>().DOPlay();
        }).AppendInterval(0.5f).AppendCallback(() =>
        {
            // Tweens the OK image's fillAmount from its current value to 1 over 0.5 s; the next
            // step waits the same 0.5 s, so the fill is complete before Nezha's animations start.
            DOTween.To(() => image_OK.fillAmount, x => image_OK.fillAmount = x, 1, 0.5f);
        }).AppendInterval(0.5f).AppendCallback(() =>
        {
            doTweenAnimationList.Clear();
            doTweenAnimationList.AddRange(go_Tra_Nezha.GetComponents<DOTweenAnimation>());
            playAnimation();
        }).AppendInterval(1f).AppendCallback(() =>
        {
            image_CowCircle.GetComponent<DOTweenAnimation>().DOPlay();
            SoundManager.Instance.PlayEffect(SoundName.effect_lightLoop);
        }).AppendInterval(1f).AppendCallback(() =>
        {
            SoundManager.Instance.PlayEffect(SoundName.effect_masterAwkward);
            // Ends with the same steps as clickMonster1, but with a shake strength of 1 on each
            // axis instead of 2.
            go_Tra_Monster.transform.DOShakePosition(1, new Vector3(1, 1, 1)).SetLoops(-1, LoopType.Yoyo);
            doTweenAnimationList.Clear();
            doTweenAnimationList.AddRange(image_AllPeopel.GetComponents<DOTweenAnimation>());
            playAnimation();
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
    /// 点击小孩儿
    /// </summary>
    public void clickBoySleep1()
    {
        Sequence tweener = DOTween.Sequence().AppendCallback(() =>
        {
            // The ball takes 0.3 s to reach ballFlyPoint and is hidden at that moment; 0.3 s later
            // the sleeping boy is swapped for the standing one.
            image_FlyGoodBall.transform.DOMove(ballFlyPoint.position, 0.3f);
        }).AppendInterval(0.3f).AppendCallback(() =>
        {
            image_FlyGoodBall.SetActive(false);
        }).AppendInterval(0.3f).AppendCallback(() =>
        {
            go_Tra_BoySleep.SetActive(false);
            image_BoyStand.SetActive(true);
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
    /// 打小孩儿
    /// </summary>
    public void clickBoySleep2()
    {
        windowBag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        Sequence tweener = DOTween.Sequence().AppendCallback(() =>
        {
            // Failure and achievement 1 are reported first; the blood sprite swap waits until the
            // thrown ball lands 0.3 s later.
            Failed(0, 0, 3f, null);
            GetAchieve(1);
            image_FlyBadBall.transform.DOMove(ballFlyPoint.position, 0.3f);
        }).AppendInterval(0.3f).AppendCallback(() =>
        {
            image_FlyBadBall.SetActive(false);
            SoundManager.Instance.PlayEffect(SoundName.effect_dead);
            image_BoyOutBlood.GetComponent<SwitchSprit>().switchSprit();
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
    /// 把坏球倒在水桶里面
    /// </summary>
    public void clickWaterVat()
    {
        windowBag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        Sequence tweener = DOTween.Sequence().AppendCallback(() =>
        {
            // The bag item is removed as the ball starts flying, and the replacement is only
            // granted once the ball reaches the vat 0.3 s later.
            image_FlyBadBall.transform.DOMove(image_WaterVat.position, 0.3f);
            windowBag.DeleteItem("L18BadBall");
        }).AppendInterval(0.3f).AppendCallback(() =>
        {
            image_FlyBadBall.SetActive(false);
            // Adds "L18GoodBall" to the bag, passing the vat's position along with it.
            windowBag.GetItem("L18GoodBall", true, image_WaterVat.position);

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
    /// 点击小孩儿
    /// </summary>
    public void clickBoyStand()
    {
        // The callbacks fire at 0, 0.3, 0.5, 1.0, 1.5, 2.0, 2.5, 3.0 and 4.5 s. The phone flies to
        // the standing boy and the boy switches to the calling pose. The chat frame, OK fill and
        // god master animations follow, and the boy returns to standing at the end.
        Sequence tweener = DOTween.Sequence().AppendCallback(() =>
        {
            image_FlyMobilePhone.transform.DOMove(image_BoyStand.transform.position, 0.3f);
        }).AppendInterval(0.3f).AppendCallback(() =>
        {
            SoundManager.Instance.PlayEffect(SoundName.effect_callPhone);
            image_FlyMobilePhone.SetActive(false);
        }).AppendInterval(0.2f).AppendCallback(() =>
        {
            image_BoyStand.SetActive(false);
            image_BoyCall.SetActive(true);
        }).AppendInterval(0.5f).AppendCallback(() =>
        {
            go_Tra_BoyBubble.GetComponent<SwitchSprit>().addSprit();
            image_BoyChatFrame.GetComponent<DOTweenAnimation>().DOPlay();
        }).AppendInterval(0.5f).AppendCallback(() =>
        {
            image_BoyEmail.GetComponent<DOTweenAnimation>().DOPlay(); ;
        }).AppendInterval(0.5f).AppendCallback(() =>
        {
            image_GodMasterHead.GetComponent<DOTweenAnimation>().DOPlay();
        }).AppendInterval(0.5f).AppendCallback(() =>
        {
            // Same fillAmount reveal as in clickMaster: 0.5 s to reach 1, and the next step waits
            // until the fill is complete.
            DOTween.To(() => image_BoyOK.fillAmount, x => image_BoyOK.fillAmount = x, 1, 0.5f);
        }).AppendInterval(0.5f).AppendCallback(() =>
        {
            doTweenAnimationList.Clear();
            doTweenAnimationList.AddRange(go_Tra_GodMaster.GetComponents<DOTweenAnimation>());
            playAnimation();
        }).AppendInterval(1.5f).AppendCallback(() =>
        {
            // image_GetGodMaster starts receiving raycasts only here, 1.5 s after the god master
            // animations start, so it cannot be clicked earlier in the scene.
            image_GetGodMaster.raycastTarget = true;
            image_BoyCall.SetActive(false);
            image_BoyStand.SetActive(true);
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
    /// 逐一播放 doTweenAnimationList里面的动画
    /// </summary>
    public void playAnimation()
    {
        // Calls DOPlay on each entry one after another in the same frame, so all of them run
        // together. An empty list plays nothing, and the contents are whatever the most recent
        // Clear/AddRange left.
        foreach (var item in doTweenAnimationList)
        {
            item.DOPlay();
        }
    }
}
