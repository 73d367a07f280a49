/*
 * Plays the scene's reactions to player actions as DOTween sequences: each public handler builds a
 * paused sequence of callbacks and intervals that moves the public scene objects, switches their
 * active state and plays sounds, then starts it. Every handler ends the same way: when animing is
 * true it blocks input through the loading background, pauses the pointer tween and appends a
 * callback to mainSeq that plays the new sequence; otherwise it kills mainSeq and plays at once.
 * setRabbit and clickClock share isSetRabbitGurad, which setRabbit sets only in the last step of
 * its sequence, so clickClock unlocks only after that sequence has finished.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Level27 : LevelBase {
    /// <summary>
    /// Shared sequence that each handler either queues its own sequence behind, when animing is
    /// true, or kills before playing its own.
    /// </summary>
    private Sequence mainSeq;
    /// <summary>
    /// Chooses between queuing behind mainSeq and killing it; starts false.
    /// </summary>
    private bool animing = false;
    /// <summary>
    /// Fetched again at the top of getCorrot, the three clickRabbitQueen handlers and clickClock;
    /// only getCorrot's sequence uses it, to hand over the L27Carrot item.
    /// </summary>
    private Window_Bag windowBag;

    [Header("钱币 钥匙 胡萝卜 公主"), Space(10)]
    public GameObject image_FlyGoldCoin;  // 飞行的钱币
    public GameObject image_FlyKey;
    public GameObject image_FlyCarrat;
    public GameObject image_FlyPrincess;
    public GameObject image_FlyRabbitSoldier;

    [Header("小精灵"), Space(10)]
    public GameObject image_Pedlar;              // 小精灵
    public GameObject image_GoToTwo;             // 到二号旁

    [Header("1"), Space(10)]
    public GameObject image_RabbitQueue1;        // 配军1
    public GameObject image_Ball;                // 球
    public GameObject image_WukongStand;         // 孙悟空站立
    public GameObject image_WukongFaint;         // 晕厥

    [Header("2"), Space(10)]
    public GameObject image_CarrotInRabbitQueue; // 兔兵胡萝卜
    public RectTransform go_Tra_CarrotPoint;     // 胡萝卜落点
    public GameObject image_RabbitSoldierBodyLeft;    // 打斗身体1
    public GameObject image_RabbitSoldierBodyRight;   // 打斗身体2
    public GameObject image_RabbitSoldierHeadLeft;    // 打斗头部1
    public GameObject image_RabbitSoldierHeadRight;   // 打斗头部2
    public GameObject go_Tra_CloundFight;             // 云彩打斗
    public GameObject go_Tra_RabbitFaint;    

    /// <summary>
    /// Set true only in the last step of setRabbit's sequence and not reset in this class;
    /// clickClock reads it to pick between unlocking and the trap failure.
    /// </summary>
    bool isSetRabbitGurad = false;   // 兔兵放入牢笼状态

    [Header("3"), Space(10)]
    public GameObject image_LockBottom;          // 下方带锁
    public GameObject image_PrincessLock;        // 公主带锁
    public GameObject image_PrincessStand;    // 公主站立
    public GameObject image_Key;                 // 钥匙
    public GameObject image_RabbitInCage;        // 兔兵进入牢笼
    public GameObject image_WukongOnBoard;       // 孙悟空脚踏板上
    public GameObject image_WukongInCage;        // 孙悟空陷落牢笼
    public GameObject image_CageTop;             // 牢笼顶部
    public GameObject image_TrapBoard;           // 陷阱板
    public GameObject image_PrincessStandWithRabbit;  // 公主站立有兔子
    public GameObject image_RabbitQueenMark;     // 配军标记
    public GameObject image_EmptyClothes;        // 空衣服
    public GameObject go_Tra_CloundRabbitRunAway;// 兔子飞行远离


    [Header("主人"), Space(10)]
    public GameObject image_FlyCarrat2;          // 主人的胡萝卜
    /// <summary>
    /// Typed as Image so setRabbit can turn its raycastTarget off while the rabbit drops and back
    /// on afterwards.
    /// </summary>
    public Image image_SetKey;                   // 放置钥匙
    public GameObject go_Tra_CloundFight2;       // 飞行打斗云
    public GameObject image_MasterHitWukong;     // 主人击打悟空
    public GameObject image_MasterMark;          // 主人标记
    public GameObject image_MasterStand;         // 主人站立

    #region 主线剧情_兔兵的哨兵

    #region 拿取胡萝卜
    // 拿取胡萝卜
    public void getCorrot()
    {
        windowBag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        
        // Timeline: the coin flies for 0.3s and hides at 0.3s, the item is granted at 0.5s, the
        // pedlar animation starts at 0.8s, and image_GoToTwo appears 0.8s plus that animation's
        // duration after the start.
        Sequence sequence = DOTween.Sequence();
        sequence.AppendCallback(()=>{   // 钱币飞向小精灵
            image_FlyGoldCoin.transform.DOMove(image_Pedlar.transform.position, 0.3f);
        });
        sequence.AppendInterval(0.3f);
        
        sequence.AppendCallback(()=>{   // 钱币隐藏
            image_FlyGoldCoin.SetActive(false);
        });
        sequence.AppendInterval(0.2f);
        
        sequence.AppendCallback(()=>{   // 获得胡萝卜
            windowBag.GetItem("L27Carrot", true, image_Pedlar.transform.position);
        });
        sequence.AppendInterval(0.3f);
        
        sequence.AppendCallback(()=>{   // 小精灵展示
            image_Pedlar.GetComponent<DOTweenAnimation>().DOPlay();
        });
        // The duration is read when the sequence is built, so a later change to the
        // DOTweenAnimation's duration does not stretch this wait.
        sequence.AppendInterval(image_Pedlar.GetComponent<DOTweenAnimation>().duration);
        
        sequence.AppendCallback(()=>{   // 小精灵移动
            image_GoToTwo.SetActive(true);
        });
        // Keeping the sequence alive and paused lets the branch below decide when it starts;
        // DOTween would otherwise play it on the next update and kill it on completion.
        sequence.SetAutoKill(false);
        sequence.Pause();

        // Queue path: the loading background becomes a raycast target so it catches clicks, the
        // pointer tween pauses, and this sequence plays from a callback appended to mainSeq.
        if (animing) {
            UIRoot.Instance.m_LoadingBG.raycastTarget = true;
            m_WindowGame.m_PointerTrans.DOPause();
            mainSeq.AppendCallback(()=>{
                sequence.Play();
            });
        } else {
            // Direct path: mainSeq is stopped before this sequence plays, so the two do not
            // animate the scene at the same time.
            mainSeq.Kill();
            sequence.Play();
        }
    }
    #endregion

    #region 用胡萝卜引开兔兵1
    // 用胡萝卜引开兔兵01
    public void clickRabbitQueen1()
    {
        windowBag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        
        // Failure path with no carrot: Failed and GetAchieve(1) are called at time 0, before any
        // of the animation plays.
        Sequence sequence = DOTween.Sequence();
        sequence.AppendCallback(()=>{
            Failed(0, 0, 6f, null);
            GetAchieve(1);

            image_RabbitQueue1.GetComponent<DOTweenAnimation>().DOPlay();
            image_Ball.GetComponent<DOTweenAnimation>().DOPlay();
        });
        sequence.AppendInterval(0.6f);

        sequence.AppendCallback(()=>{
            image_Ball.GetComponent<DOTweenPath>().DOPlay();
        });
        // The hit lands when the ball's DOTweenPath ends: 0.6s of wind-up plus the path duration,
        // for example 0.6 + 1.0 = 1.6s for a 1s path.
        sequence.AppendInterval(image_Ball.GetComponent<DOTweenPath>().duration);

        sequence.AppendCallback(()=>{
            image_Ball.SetActive(false);
            SoundManager.Instance.PlayEffect(SoundName.effect_hit,1);
            image_WukongStand.SetActive(false);
            image_WukongFaint.SetActive(true);
        });
        sequence.AppendInterval(0.3f);

        // Unlike clickRabbitQueen2, this version plays effect_masterHe when the mark shows.
        sequence.AppendCallback(()=>{   // 主人标记展示
            image_MasterMark.SetActive(true);
            SoundManager.Instance.PlayEffect(SoundName.effect_masterHe,1);
        });
        sequence.AppendInterval(0.5f);

        // Master, mark and fainted Wukong hide together as the fight cloud starts switching
        // sprites; image_MasterHitWukong shows after the cloud's swicthTime.
        sequence.AppendCallback(()=>{
            image_MasterStand.SetActive(false);
            image_MasterMark.SetActive(false);
            image_WukongFaint.SetActive(false);
            go_Tra_CloundFight2.GetComponent<SwitchSprit>().switchSprit();
            SoundManager.Instance.PlayEffect(SoundName.effect_fight,1);
        });
        sequence.AppendInterval(go_Tra_CloundFight2.GetComponent<SwitchSprit>().swicthTime);

        sequence.AppendCallback(()=>{
            image_MasterHitWukong.SetActive(true);
        });
        sequence.SetAutoKill(false);
        sequence.Pause();

        if (animing) {
            UIRoot.Instance.m_LoadingBG.raycastTarget = true;
            m_WindowGame.m_PointerTrans.DOPause();
            mainSeq.AppendCallback(()=>{
                sequence.Play();
            });
        } else {
            mainSeq.Kill();
            sequence.Play();
        }
    }
    #endregion

    #region 用胡萝卜引开兔兵2
    // 用胡萝卜引开兔兵02
    public void clickRabbitQueen2()
    {
        windowBag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);

        // Same failure outcome as clickRabbitQueen1, but the carrot also flies to the rabbit
        // soldier over 1s; its swap at 0.6 + 0.4 = 1.0s matches that 1s flight.
        Sequence sequence = DOTween.Sequence();
        sequence.AppendCallback(()=>{
            Failed(0, 0, 6f, null);
            GetAchieve(1);

            image_RabbitQueue1.GetComponent<DOTweenAnimation>().DOPlay();
            image_Ball.GetComponent<DOTweenAnimation>().DOPlay();            
            image_FlyCarrat.transform.DOMove(image_RabbitQueue1.transform.position, 1f);
        });
        sequence.AppendInterval(0.6f);

        sequence.AppendCallback(()=>{
            image_Ball.GetComponent<DOTweenPath>().DOPlay();
        });
        sequence.AppendInterval(0.4f);
        
        sequence.AppendCallback(()=>{   // 胡萝卜隐藏
            image_FlyCarrat.SetActive(false);
            image_CarrotInRabbitQueue.SetActive(true);
        });
        // Splitting the path wait into 0.4s and the duration minus 0.4s keeps the hit at 0.6s plus
        // the path duration, as in clickRabbitQueen1; a path shorter than 0.4s would make this
        // interval negative.
        sequence.AppendInterval(image_Ball.GetComponent<DOTweenPath>().duration-0.4f);

        sequence.AppendCallback(()=>{
            image_Ball.SetActive(false);
            SoundManager.Instance.PlayEffect(SoundName.effect_hit,1);
            image_WukongStand.SetActive(false);
            image_WukongFaint.SetActive(true);
        });
        sequence.AppendInterval(0.3f);
        
        sequence.AppendCallback(()=>{   // 展示主人标记
            image_MasterMark.SetActive(true);
        });
        sequence.AppendInterval(0.5f);

        sequence.AppendCallback(()=>{
            image_MasterStand.SetActive(false);
            image_MasterMark.SetActive(false);
            image_WukongFaint.SetActive(false);
            go_Tra_CloundFight2.GetComponent<SwitchSprit>().switchSprit();
            SoundManager.Instance.PlayEffect(SoundName.effect_fight,1);
        });
        sequence.AppendInterval(go_Tra_CloundFight2.GetComponent<SwitchSprit>().swicthTime);

        sequence.AppendCallback(()=>{
            image_MasterHitWukong.SetActive(true);
        });
        sequence.SetAutoKill(false);
        sequence.Pause();

        if (animing) {
            UIRoot.Instance.m_LoadingBG.raycastTarget = true;
            m_WindowGame.m_PointerTrans.DOPause();
            mainSeq.AppendCallback(()=>{
                sequence.Play();
            });
        } else {
            mainSeq.Kill();
            sequence.Play();
        }
    }
    #endregion
    
    #region 夺回公主
    // 夺回公主
    public void clickRabbitQueen3()
    {
        windowBag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        
        // Success path: Success and GetAchieve(0) run at time 0, the princess reaches her spot by
        // the rabbit at 0.3s, the rabbit's mark shows at 1.1s, and at 1.9s the rabbit, ball and
        // mark vanish, leaving the empty clothes as the run-away cloud switches sprites.
        Sequence sequence = DOTween.Sequence();
        sequence.AppendCallback(()=>{
            Success(1, 1, 3.5f, null);
            GetAchieve(0);
            image_FlyPrincess.transform.DOMove(image_PrincessStandWithRabbit.transform.position, 0.3f);
        });
        sequence.AppendInterval(0.3f);

        sequence.AppendCallback(()=>{
            image_FlyPrincess.SetActive(false);
            image_PrincessStandWithRabbit.SetActive(true);
        });
        sequence.AppendInterval(0.8f);

        sequence.AppendCallback(()=>{       
        image_RabbitQueenMark.SetActive(true);
            SoundManager.Instance.PlayEffect(SoundName.effect_xiadao,1);
        });
        sequence.AppendInterval(0.8f);
        
        sequence.AppendCallback(()=>{       
            image_RabbitQueenMark.SetActive(false);
            image_RabbitQueue1.SetActive(false);
            image_Ball.SetActive(false);
            image_EmptyClothes.SetActive(true);
            go_Tra_CloundRabbitRunAway.SetActive(true);
            go_Tra_CloundRabbitRunAway.GetComponent<SwitchSprit>().switchSprit();
            SoundManager.Instance.PlayEffect(SoundName.effect_flyGoAway,1);
        });
        sequence.AppendInterval(0.3f);

        sequence.AppendCallback(()=>{
            
        });
        sequence.AppendInterval(0.3f);

        sequence.AppendCallback(()=>{
            
        });
        sequence.AppendCallback(()=>{
            
        });
        sequence.AppendInterval(0.3f);
        sequence.AppendInterval(0.3f);
        sequence.SetAutoKill(false);
        sequence.Pause();
        
        if (animing) {
            UIRoot.Instance.m_LoadingBG.raycastTarget = true;
            m_WindowGame.m_PointerTrans.DOPause();
            mainSeq.AppendCallback(()=>{
                sequence.Play();
            });
        } else {
            mainSeq.Kill();
            sequence.Play();
        }
    }
    #endregion

    #endregion










    #region 主线剧情_困住兔兵哨

    // 给兔兵做胡萝卜
    public void setCarrot() {
        // The carrot is rotated to z 720 in FastBeyond360 mode, so it spins two full turns during
        // its 1s flight instead of taking the shortest rotation.
        Sequence sequence = DOTween.Sequence();
        sequence.AppendCallback(()=>{
            image_FlyCarrat2.transform.DOMove(go_Tra_CarrotPoint.transform.position, 1f);
            image_FlyCarrat2.transform.DOLocalRotate(new Vector3(0,0,720),1f,RotateMode.FastBeyond360);
        });
        sequence.AppendInterval(1f);
       
        sequence.AppendCallback(()=>{   // 兔子打起来
            image_RabbitSoldierHeadLeft.GetComponent<DOTweenAnimation>().DOPlay();
            image_RabbitSoldierHeadRight.GetComponent<DOTweenAnimation>().DOPlay();
        });
        // A fixed 1.6s is given to the heads' animations here, not their own durations.
        sequence.AppendInterval(1.6f);

        sequence.AppendCallback(()=>{   // 隐藏兔子
            image_RabbitSoldierBodyLeft.SetActive(false);
            image_RabbitSoldierBodyRight.SetActive(false);
            image_FlyCarrat2.SetActive(false);
            go_Tra_CloundFight.GetComponent<SwitchSprit>().switchSprit();
            // effect_fight is started with true here and stopped by StopEffectLoop once the
            // cloud's swicthTime has passed.
            SoundManager.Instance.PlayEffect(SoundName.effect_fight, true);
            // The key becomes visible at the moment the fighting rabbits are replaced by the
            // cloud.
            image_Key.SetActive(true);
        });
        sequence.AppendInterval(go_Tra_CloundFight.GetComponent<SwitchSprit>().swicthTime);
        
        sequence.AppendCallback(()=>{   // 兔子消失
            SoundManager.Instance.StopEffectLoop();
            go_Tra_RabbitFaint.SetActive(true);
        });
        sequence.SetAutoKill(false);
        sequence.Pause();

        if (animing) {
            UIRoot.Instance.m_LoadingBG.raycastTarget = true;
            m_WindowGame.m_PointerTrans.DOPause();
            mainSeq.AppendCallback(()=>{
                sequence.Play();
            });
        } else {
            mainSeq.Kill();
            sequence.Play();
        }
    }

    #endregion


    #region 主线剧情_困住兔子

    #region 开锁或者掉落兔兵
    // 开锁
    public void clickClock()
    {
        windowBag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);

        // Both branches assign sequence, since the else-if test is the negation of the if test, so
        // the Play calls below always have a sequence.
        Sequence sequence = null;
        
        if (isSetRabbitGurad) { // 若已经将兔兵放在底部，玩家就可以开锁获得钥匙
            sequence = DOTween.Sequence();
            sequence.AppendCallback(()=>{
                image_FlyKey.transform.DOMove(image_LockBottom.transform.position, 0.3f);
            });
            sequence.AppendInterval(0.3f);

            sequence.AppendCallback(()=>{
                SoundManager.Instance.PlayEffect(SoundName.effect_unlock,1);
                
                image_FlyKey.SetActive(false);

                image_LockBottom.GetComponent<DOTweenAnimation>().DOPlay();
            });
            // The princess swaps from locked to standing 0.3s plus the lock's animation duration
            // after the click.
            sequence.AppendInterval(image_LockBottom.GetComponent<DOTweenAnimation>().duration);

            sequence.AppendCallback(()=>{
                image_PrincessLock.SetActive(false);
                image_PrincessStand.SetActive(true);
            });
            sequence.SetAutoKill(false);
            sequence.Pause();
            
        } else if (!isSetRabbitGurad) { // 若兔兵没有放在底盘，玩家开锁，则兔兵掉落
            // Trap failure: Failed and GetAchieve(2) run at time 0, then Wukong stands on the
            // board while the trap board animates.
            sequence = DOTween.Sequence();
            sequence.AppendCallback(()=>{
                Failed(0, 0, 3.5f, null);
                GetAchieve(2);

                image_WukongOnBoard.SetActive(true);
                image_TrapBoard.GetComponent<DOTweenAnimation>().DOPlay();
            });
            sequence.AppendInterval(image_TrapBoard.GetComponent<DOTweenAnimation>().duration);

            sequence.AppendCallback(()=>{   // 孙悟空掉落
                image_CageTop.GetComponent<DOTweenAnimation>().DOPlay();
            });
            // Waiting 0.3s less than the cage top animation makes the landing sound and the swap
            // to image_WukongInCage happen 0.3s before that animation ends; the two trailing 0.3s
            // waits keep the sequence running past it.
            sequence.AppendInterval(image_CageTop.GetComponent<DOTweenAnimation>().duration - 0.3f);

            sequence.AppendCallback(()=>{
                SoundManager.Instance.PlayEffect(SoundName.effect_cageLand,3);
                
                image_WukongOnBoard.SetActive(false);
                image_WukongInCage.SetActive(true);
            });
            sequence.AppendInterval(0.3f);

            sequence.AppendCallback(()=>{
            });

            sequence.AppendInterval(0.3f);
            sequence.SetAutoKill(false);
            sequence.Pause();
        }

        if (animing) {
            UIRoot.Instance.m_LoadingBG.raycastTarget = true;
            m_WindowGame.m_PointerTrans.DOPause();
            mainSeq.AppendCallback(()=>{
                sequence.Play();
            });
        } else {
            mainSeq.Kill();
            sequence.Play();
        }
    }
    #endregion

    #region 选择兔兵
    // 放入兔兵
    public void setRabbit()
    {
        // image_SetKey stops catching raycasts from time 0 until the final step, for the whole
        // flight and drop.
        Sequence sequence = DOTween.Sequence();
        sequence.AppendCallback(()=>{
            image_SetKey.raycastTarget = false;
            image_FlyRabbitSoldier.transform.DOMove(image_RabbitInCage.transform.position, 0.3f);
        });
        sequence.AppendInterval(0.3f);

        sequence.AppendCallback(()=>{
            image_FlyRabbitSoldier.SetActive(false);
            image_RabbitInCage.SetActive(true);

            image_TrapBoard.GetComponent<DOTweenAnimation>().DOPlay();
        });
        sequence.AppendInterval(image_TrapBoard.GetComponent<DOTweenAnimation>().duration);

        sequence.AppendCallback(()=>{   // 兔兵掉落
            image_CageTop.GetComponent<DOTweenAnimation>().DOPlay();
        });
        // The full cage top duration is used here, unlike clickClock's failure branch which cuts
        // 0.3s, so the landing sound plays as the cage animation finishes.
        sequence.AppendInterval(image_CageTop.GetComponent<DOTweenAnimation>().duration);

        sequence.AppendCallback(()=>{
            SoundManager.Instance.PlayEffect(SoundName.effect_cageLand,4);
            image_SetKey.raycastTarget = true;
            // Set only after the cage lands, so a clickClock call made before this step still
            // takes the trap branch.
            isSetRabbitGurad = true;
        });
        sequence.SetAutoKill(false);
        sequence.Pause();
        
        if (animing) {
            UIRoot.Instance.m_LoadingBG.raycastTarget = true;
            m_WindowGame.m_PointerTrans.DOPause();
            mainSeq.AppendCallback(()=>{
                sequence.Play();
            });
        } else {
            mainSeq.Kill();
            sequence.Play();
        }
    }
    #endregion
    #endregion
}
