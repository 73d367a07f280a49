/*
 * Drives one puzzle level as a chain of click handlers that each build a paused, non-auto-killed
 * DOTween sequence and then start it. The sequence either starts right away after mainSeq is
 * killed or, when animing is set, is started by a callback appended to mainSeq. Bag items from
 * Window_Bag are combined (cage plus pole into a trap) or granted (meat, scarf), and scene objects
 * are swapped with SetActive to show each step. Shared fields carry progress between handlers:
 * isSetTrap gates Over, meatCount lets only the first two meat drops act, and isNoSmoke picks the
 * ending that setMonsterMeat reaches through Success or Failed.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class Level26 : LevelBase
{
    /// <summary>
    /// The handlers either kill this sequence or extend it; when animing is true a new step is
    /// queued onto it with AppendCallback, so that step starts only once mainSeq reaches the
    /// appended callback.
    /// </summary>
    DG.Tweening.Sequence mainSeq;

    //当前是否在动画执行中，阻止重复点击
    bool animing;

    //背包的ui显示
    Window_Bag windowBag;

    //妖怪的肉飞向的点
    public GameObject flyMonsterMeat;

    //合成的兔子陷阱出现的点
    public RectTransform go_Tra_MixPoint;

    //飘出来的猪
    public GameObject image_FlyPig;

    //飘在天上的大师
    public GameObject image_FlyMaster;

    //飘猫的叉
    public GameObject image_FlySha;

    //飘兔子进笼子
    public GameObject image_FlyCarrot;

    //飘从兔子里面取出来的陷阱
    public GameObject image_FlyRabbitTrap;

    //飘出来的扫把
    public GameObject image_FlyRake;

    //飘出来的妖怪的肉
    public GameObject image_FlyMonsterMeat;

    //飞出来的兔子围巾
    public GameObject image_FlyRabbitScraf;

    //妖怪全程用攻击的图片
    public GameObject image_SnakeAttack;

    //妖怪刚开始的图片
    public GameObject image_SnakeNormal;

    //扫完后妖怪的图片
    public GameObject image_SnakeScar;

    //没有悟空的妖怪
    public GameObject image_SnakeNoHasWukong;

    //人物的一系列动画集合
    private List<DOTweenAnimation> doTweenAnimationList;

    //妖怪挨打显示的点
    public RectTransform rakeHitPoint;

    //吉吉的正常的图片
    public GameObject image_WindGodNormal;

    //吉吉攻击的时候用的图片
    public GameObject image_WindGodAttack;

    //砸中的风的图片
    public Image image_Wind;

    //左边的烟的动画
    public GameObject image_SmokeLift;

    //右边的烟的动画
    public GameObject image_SmokeRight;

    //点击放陷阱的地点
    public Image image_SetTrap;

    //放置好的陷阱杆
    public GameObject image_Pole;

    //放置好的笼子
    public GameObject image_Cage;

    //是否已经放过陷阱了
    private bool isSetTrap = false;

    //白兔疯狂的图片
    public GameObject image_RabbitCrazy;

    //点击拉起妖怪的肉的地方
    public Image image_GetMonsterMeat;

    //控制转大圈时间的变量
    private float timeCost = 0;

    //计算放了的肉的数量
    private int meatCount;

    //猪舔肉之前的图片
    public GameObject image_PigStand;

    //猪疯狂的图片
    public GameObject image_PigCrazy;

    //扔到猪嘴里的肉的点
    public Image image_SetMonsterMeat;

    //下方的云动画
    public GameObject go_Tra_CloundFight;

    //之前烟有没有消散
    private bool isNoSmoke;

    //最后掉落悟空的时候用的图片切换
    public GameObject image_WukongDrop;

    //掉落的悟空的位置
    public GameObject go_Tra_WukongDrop;

    //切换出悟空灵魂片段
    public GameObject go_Tra_WukongSoul;

    //飘出来的猪耳朵
    public GameObject image_PigRecover;

    //妖怪攻击时一起播放动画的人物集合
    public GameObject go_Tra_AllPeople;

    //飘出来的兔子围巾的位置
    public GameObject image_RabbitScarf;

    //妖怪受伤嚎叫的图片
    public GameObject image_SnakeHurt;

    //天空中的烟转动的时候的切换
    public GameObject go_Tra_CloundInSkyLeft;

    //天空中的烟转动的时候的切换
    public GameObject go_Tra_CloundInSkyRight;

    //手指
    public Image image_ClickWindGod;

    /*-------方法-------*/

    void Awake()
    {
        // Created here so that clickSanke1, Over and playAnimation can clear and refill it; those
        // calls rely on Awake having run first.
        doTweenAnimationList = new List<DOTweenAnimation>();
    }

    /// <summary>
    /// 拿到兔子笼子
    /// </summary>
    public void getCage()
    {
        // Looked up on each call, so the HasItem check below reads the bag's current contents.
        windowBag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        // Stays null unless the pole is already in the bag; only then is a combine sequence built.
        Sequence tweener = null;
        //如果已经拿到杆
        if (windowBag.HasItem("L26TrapPole"))
            tweener = DOTween.Sequence()
            .AppendInterval(0.5f)
            .AppendCallback(() =>{
                //从背包里把笼子和杆清除
                windowBag.DeleteItem("L26RabbitCage");
                // Both parts are removed before the trap is granted at go_Tra_MixPoint; getPole
                // carries the same block, so whichever part is picked up second triggers the
                // combine.
                windowBag.DeleteItem("L26TrapPole");
                //合成兔子陷阱
                windowBag.GetItem("L26RabbitTrap", true, go_Tra_MixPoint.position);
            })
            .SetAutoKill(false)
            .Pause(); //暂停动画，阻负回调
        // This dispatch is shared by the sequence-building handlers in this class. With animing
        // set, the loading background takes raycasts, the pointer tween is paused and the new
        // sequence is queued behind mainSeq; otherwise mainSeq is killed and the new sequence
        // plays now.
        if (animing)
        {
            // Making the loading background a raycast target keeps new clicks from reaching the
            // scene while the queued step waits its turn.
            UIRoot.Instance.m_LoadingBG.raycastTarget = true;
            m_WindowGame.m_PointerTrans.DOPause(); //暂停手指动画，如果有的话
            mainSeq.AppendCallback(() =>
            {
                tweener.Play();
            });     //在本次动画完成后播放新动画
        }
        else
        {
            // Killing mainSeq drops any steps still pending on it, including callbacks queued by
            // earlier handlers, before this sequence plays.
            mainSeq.Kill();  //取消之前的动画
            tweener.Play();  //播放新动画
        }
    }


    /// <summary>
    /// 拿到杆
    /// </summary>
    public void getPole()
    {
        // Mirror of getCage with the roles swapped: the combine runs only when the cage is already
        // held.
        windowBag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        Sequence tweener = null;
        //如果已经拿过笼子
        if (windowBag.HasItem("L26RabbitCage"))
            tweener = DOTween.Sequence()
            .AppendInterval(0.5f)
        .AppendCallback(() =>
        {
            //从背包里把笼子和杆清除
            windowBag.DeleteItem("L26RabbitCage");
            windowBag.DeleteItem("L26TrapPole");
            //合成兔子陷阱
            windowBag.GetItem("L26RabbitTrap", true, go_Tra_MixPoint.position);
        })
            .SetAutoKill(false)
            .Pause(); //暂停动画，阻负回调
        if (animing)
        {
            UIRoot.Instance.m_LoadingBG.raycastTarget = true;
            m_WindowGame.m_PointerTrans.DOPause(); //暂停手指动画，如果有的话
            mainSeq.AppendCallback(() =>
            {
                tweener.Play();
            });     //在本次动画完成后播放新动画
        }
        else
        {
            mainSeq.Kill();  //取消之前的动画
            tweener.Play();  //播放新动画
        }
    }

    /// <summary>
    /// 点击妖怪1
    /// </summary>
    public void clickSanke1()
    {
        windowBag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        // Clicking the monster directly is the losing path. The one callback calls Failed, grants
        // achievement 1, swaps the normal monster image for the attack image and plays every
        // DOTweenAnimation on go_Tra_AllPeople together.
        Sequence tweener = DOTween.Sequence()
            .SetAutoKill(false)
            .Pause(); //暂停动画，阻负回调
        tweener.AppendCallback(() =>
        {
            Failed(0, 0, 2f, null);
            GetAchieve(1);
            SoundManager.Instance.PlayEffect(SoundName.effect_snakeShout, 1f, false);
            image_SnakeNormal.SetActive(false);
            image_SnakeAttack.SetActive(true);
            // Clearing first matters because Over also fills this list; without the clear, cage
            // animations left from an earlier Over would replay here.
            doTweenAnimationList.Clear();
            //把一系列人物还有图片的动画都放进去，统一播放
            doTweenAnimationList.AddRange(go_Tra_AllPeople.GetComponents<DOTweenAnimation>());
            playAnimation();
        });
        if (animing)
        {
            UIRoot.Instance.m_LoadingBG.raycastTarget = true;
            m_WindowGame.m_PointerTrans.DOPause(); //暂停手指动画，如果有的话
            mainSeq.AppendCallback(() =>
            {
                tweener.Play();
            });     //在本次动画完成后播放新动画
        }
        else
        {
            mainSeq.Kill();  //取消之前的动画
            tweener.Play();  //播放新动画
        }
    }

    /// <summary>
    /// 对妖怪使用笤帚
    /// </summary>
    public void clickSanke2()
    {
        windowBag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        // The rake image flies to rakeHitPoint over 0.3 s, and the matching 0.3 s interval waits
        // for it to land. Then the hurt and scar images appear and the meat item is granted at the
        // hit point, followed by 0.8 s of idle time.
        Sequence tweener = DOTween.Sequence()
            .SetAutoKill(false)
            .Pause(); //暂停动画，阻负回调
        tweener
        .AppendCallback(() =>
        {
            //打扫的小扫把飞行效果
            image_FlyRake.transform.DOMove(rakeHitPoint.transform.position, 0.3f);
        })
        .AppendInterval(0.3f)
        .AppendCallback(() =>
        {
            //打到妖怪后的反馈
            SoundManager.Instance.PlayEffect(SoundName.effect_hit, 1f, false);
            // The hurt and scar images shown here are the ones setMonsterMeat hides again in both
            // endings.
            image_SnakeNormal.SetActive(false);
            image_SnakeHurt.SetActive(true);
            image_FlyRake.SetActive(false);
            image_SnakeScar.SetActive(true);
            windowBag.GetItem("L26MonsterMeat", true, rakeHitPoint.transform.position);
        })
        .AppendInterval(0.8f)
        .AppendCallback(() =>
        {

        });
        if (animing)
        {
            UIRoot.Instance.m_LoadingBG.raycastTarget = true;
            m_WindowGame.m_PointerTrans.DOPause(); //暂停手指动画，如果有的话
            mainSeq.AppendCallback(() =>
            {
                tweener.Play();
            });     //在本次动画完成后播放新动画
        }
        else
        {
            mainSeq.Kill();  //取消之前的动画
            tweener.Play();  //播放新动画
        }
    }

    /// <summary>
    /// 点击风
    /// </summary>
    public void clickWindGod()
    {
        // Timeline: from 0 to 0.3 s the scarf flies to the wind god; at 0.3 s the attack image
        // shows and the wind fill starts looping; at 1.8 s both smoke animations play; after the
        // left smoke's duration the images reset and isNoSmoke is set.
        Sequence tweener = DOTween.Sequence()
            .SetAutoKill(false)
            .Pause(); //暂停动画，阻负回调
        tweener
        .AppendCallback(() =>
        {
            image_FlyRabbitScraf.transform.DOMove(image_WindGodNormal.transform.position, 0.3f);
        })
        .AppendInterval(0.3f)
        .AppendCallback(() =>
        {
            image_FlyRabbitScraf.SetActive(false);
            image_WindGodNormal.SetActive(false);
            image_WindGodAttack.SetActive(true);
            //0-1之间循环填充
            DOTween.To(() => { return image_Wind.fillAmount; }, x => image_Wind.fillAmount = x, 1, 1).SetLoops(-1, LoopType.Restart).SetTarget(image_Wind);
            SoundManager.Instance.PlayEffect(SoundName.effect_wind2, 1f, false);
        }) //播放吉吉的烟的动画
        .AppendInterval(1.5f)
        .AppendCallback(() =>
        {
            // The wait that follows uses only the left smoke's duration, read once when this
            // sequence is built, not the right smoke's.
            image_SmokeLift.GetComponent<DOTweenAnimation>().DOPlay();
            image_SmokeRight.GetComponent<DOTweenAnimation>().DOPlay();
        })
        .AppendInterval(image_SmokeLift.GetComponent<DOTweenAnimation>().duration)
        .AppendCallback(() =>
        {
            image_WindGodNormal.SetActive(true);
            image_WindGodAttack.SetActive(false);
            image_Wind.gameObject.SetActive(false);
            image_Wind.DOKill();
            // Nothing here resets this flag. The second meat drop in setMonsterMeat reads it to
            // choose Success over Failed.
            isNoSmoke = true;
        });
        if (animing)
        {
            UIRoot.Instance.m_LoadingBG.raycastTarget = true;
            m_WindowGame.m_PointerTrans.DOPause(); //暂停手指动画，如果有的话
            mainSeq.AppendCallback(() =>
            {
                tweener.Play();
            });     //在本次动画完成后播放新动画
        }
        else
        {
            mainSeq.Kill();  //取消之前的动画
            tweener.Play();  //播放新动画
        }
    }

    /// <summary>
    /// 放置陷阱
    /// </summary>
    public void setTrap()
    {
        // The trap flies to image_SetTrap in 0.3 s. Then the pole and cage show, and isSetTrap
        // opens the one-shot branch in Over.
        Sequence tweener = DOTween.Sequence()
            .SetAutoKill(false)
            .Pause(); //暂停动画，阻负回调
        tweener
         .AppendCallback(() =>
         {
             image_FlyRabbitTrap.transform.DOMove(image_SetTrap.transform.position, 0.3f);
         })
        .AppendInterval(0.3f)
        .AppendCallback(() =>
        {
            image_FlyRabbitTrap.SetActive(false);
            image_Pole.SetActive(true);
            image_Cage.SetActive(true);
            // Over clears this after one pass, so the cage animations play once for each placed
            // trap.
            isSetTrap = true;
        });
        if (animing)
        {
            UIRoot.Instance.m_LoadingBG.raycastTarget = true;
            m_WindowGame.m_PointerTrans.DOPause(); //暂停手指动画，如果有的话
            mainSeq.AppendCallback(() =>
            {
                tweener.Play();
            });     //在本次动画完成后播放新动画
        }
        else
        {
            mainSeq.Kill();  //取消之前的动画
            tweener.Play();  //播放新动画
        }
    }

    /// <summary>
    /// 兔子进入笼子后
    /// </summary>
    public void Over()
    {
        //防止重复生成兔子
        Invoke("IsSetTrap", 0.599f);
        // Each call also schedules IsSetTrap 0.599 s later, and IsSetTrap flips
        // image_SetTrap.raycastTarget. The branch therefore runs only while that spot is clickable
        // and a trap is placed, and the delayed flip changes the spot's clickability for the next
        // call.
        if (image_SetTrap.raycastTarget && isSetTrap)
        {
            image_RabbitCrazy.SetActive(false);
            image_Pole.GetComponent<DOTweenAnimation>().DOPlay();
            //把笼子里的动画添加播放
            doTweenAnimationList.Clear();
            doTweenAnimationList.AddRange(image_Cage.GetComponents<DOTweenAnimation>());
            playAnimation();

            // timeCost is tweened from its current value to 1 only as a timer lasting the pole
            // animation's duration. Its OnComplete then lets image_GetMonsterMeat receive clicks.
            DOTween.To(() => { return timeCost; }, x => timeCost = x, 1, image_Pole.GetComponent<DOTweenAnimation>().duration)
           .OnComplete(() =>
           {
               //下面大圈播放完后，点击拉起妖怪的肉
               image_GetMonsterMeat.raycastTarget = true;
           });
            isSetTrap = false;
        }
    }

    public void IsSetTrap()
    {
        // This toggles rather than sets the flag, so two pending Invoke calls from two quick Over
        // calls cancel each other out.
        image_SetTrap.raycastTarget = !image_SetTrap.raycastTarget;
    }

    /// <summary>
    /// 设置肉
    /// </summary>
    public void setMonsterMeat()
    {
        // The count is raised before the branch. The first call runs the lick step, the second
        // runs the ending, and a third or later call returns before any dispatch.
        meatCount += 1;
        windowBag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        Sequence tweener = null;
        //两次肉的操作，一次猪舔肉，一次猪疯狂
        if (meatCount == 1)
        {
            // First drop: the meat flies to flyMonsterMeat and the pig's stand animation plays.
            // After that animation's duration, the meat image comes back and image_SetMonsterMeat
            // becomes clickable for the second drop.
            tweener = DOTween.Sequence()
            .SetAutoKill(false)
            .Pause(); //暂停动画，阻负回调
            tweener
             .AppendCallback(() =>
             {
                 image_FlyMonsterMeat.transform.DOMove(flyMonsterMeat.transform.position, 0.3f);
             })
            .AppendInterval(0.3f)
            .AppendCallback(() =>
            {
                SoundManager.Instance.PlayEffect(SoundName.effect_eatMushroom, 1f, false);
                image_FlyMonsterMeat.SetActive(false);
                image_PigStand.GetComponent<DOTweenAnimation>().DOPlay();
            })
            .AppendInterval(image_PigStand.GetComponent<DOTweenAnimation>().duration)
            .AppendCallback(() =>
            {
                image_FlyMonsterMeat.SetActive(true);
                // Resetting localPosition puts the meat image back at its parent's origin, so the
                // second drop starts its flight from there.
                image_FlyMonsterMeat.transform.localPosition = Vector3.zero;
                image_SetMonsterMeat.raycastTarget = true;
            })
            .AppendInterval(0.3f);
        }
        else if (meatCount == 2)
        {
            //设置肉之前锁死场景，防止在倒计时过程中犯错
            UIRoot.Instance.m_LoadingBG.raycastTarget = true;
            // Second drop: after the crazy pig animation, the fight cloud switches sprites and the
            // looping fight sound runs for 2 s before it is stopped. 0.1 s later, isNoSmoke
            // decides the ending.
            tweener = DOTween.Sequence()
            .SetAutoKill(false)
            .Pause(); //暂停动画，阻负回调
            tweener
             .AppendCallback(() =>
             {
                 image_FlyMonsterMeat.transform.DOMove(flyMonsterMeat.transform.position, 0.3f);
             })
            .AppendInterval(0.3f)
            .AppendCallback(() =>
            {
                image_FlyMonsterMeat.SetActive(false);
                SoundManager.Instance.PlayEffect(SoundName.effect_eatMushroom, 1f, false);
                image_PigStand.SetActive(false);
                image_PigCrazy.SetActive(true);
            })
            .AppendInterval(image_PigCrazy.GetComponent<DOTweenAnimation>().duration)
            .AppendCallback(() =>
            {
                go_Tra_CloundFight.GetComponent<SwitchSprit>().switchSprit();
                SoundManager.Instance.PlayEffect(SoundName.effect_fight, true);
            })
            .AppendInterval(2)
            .AppendCallback(() =>
            {
                SoundManager.Instance.StopEffectLoop();
            })
            .AppendInterval(0.1f)
            .AppendCallback(() =>
            {
                // isNoSmoke is set only in the last step of clickWindGod, so the level is won only
                // if that sequence finished before this point; otherwise Failed runs with
                // achievement 2.
                if (isNoSmoke)
                {
                    //成功，不乱射烟，在云朵中静静待着
                    Success(1, 1, 3f, null);
                    GetAchieve(0);
                    image_SnakeHurt.SetActive(false);
                    image_SnakeScar.SetActive(false);
                    image_SnakeNoHasWukong.SetActive(true);
                    SoundManager.Instance.PlayEffect(SoundName.effect_runAway, 1f, false);
                    image_WukongDrop.SetActive(true);
                }
                else
                {
                    Failed(0, 0, 5f, null);
                    GetAchieve(2);
                    image_SnakeHurt.SetActive(false);
                    image_SnakeScar.SetActive(false);
                    image_SnakeNoHasWukong.SetActive(true);
                    SoundManager.Instance.PlayEffect(SoundName.effect_runAway, 1f, false);
                    // The drop sprite switch starts here. The timeCost tween below waits for its
                    // swicthTime before the soul part begins.
                    go_Tra_WukongDrop.GetComponent<SwitchSprit>().switchSprit();
                    //悟空掉落后过一段时间播放悟空化作灵魂的片段
                    DOTween.To(() => { return timeCost; }, x => timeCost = x, 1, go_Tra_WukongDrop.GetComponent<SwitchSprit>().swicthTime)
                    .OnComplete(() =>
                    {
                        SoundManager.Instance.PlayEffect(SoundName.effect_dead, 1f, false);
                        go_Tra_WukongSoul.GetComponent<SwitchSprit>().switchSprit();
                        // The soul rises 800 units on local Y over 4 s at constant speed.
                        go_Tra_WukongSoul.transform.DOLocalMoveY(800, 4)
                        .SetEase(Ease.Linear); //垂直上升
                        // Runs alongside the Y rise. Over 10 s the InElastic ease oscillates near
                        // the start and then covers most of the way to local X 10000 at the end.
                        go_Tra_WukongSoul.transform.DOLocalMoveX(10000, 10)
                        .SetEase(Ease.InElastic);
                    });
                }
            });
        }
        else return;
        // The else-return above means only the first two calls reach this dispatch, and each of
        // them has assigned tweener.
        if (animing)
        {
            UIRoot.Instance.m_LoadingBG.raycastTarget = true;
            m_WindowGame.m_PointerTrans.DOPause(); //暂停手指动画，如果有的话
            mainSeq.AppendCallback(() =>
            {
                tweener.Play();
            });     //在本次动画完成后播放新动画
        }
        else
        {
            mainSeq.Kill();  //取消之前的动画
            tweener.Play();  //播放新动画
        }
    }

    /// <summary>
    /// 拿到兔子围巾
    /// </summary>
    public void getRabbitScarf()
    {
        windowBag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        // The carrot flies to the crazy rabbit, the scarf image hides and the scarf item is
        // granted at the rabbit's position. The two empty callbacks and four 0.3 s intervals bring
        // the sequence to 1.2 s in all.
        Sequence tweener = DOTween.Sequence()
            .SetAutoKill(false)
            .Pause(); //暂停动画，阻负回调
        tweener
         .AppendCallback(() =>
         {
             image_FlyCarrot.transform.DOMove(image_RabbitCrazy.transform.position, 0.3f);
         })
        .AppendInterval(0.3f)
        .AppendCallback(() =>
        {
            image_FlyCarrot.SetActive(false);
            SoundManager.Instance.PlayEffect(SoundName.effect_eat, 1f, false);
            image_RabbitScarf.SetActive(false);
            windowBag.GetItem("L26RabbitScarf", true, image_RabbitCrazy.transform.position);
        })
        .AppendInterval(0.3f)
        .AppendCallback(() =>
        {

        })
         .AppendInterval(0.3f)
        .AppendCallback(() =>
        {

        })
        .AppendInterval(0.3f);
        if (animing)
        {
            UIRoot.Instance.m_LoadingBG.raycastTarget = true;
            m_WindowGame.m_PointerTrans.DOPause(); //暂停手指动画，如果有的话
            mainSeq.AppendCallback(() =>
            {
                tweener.Play();
            });     //在本次动画完成后播放新动画
        }
        else
        {
            mainSeq.Kill();  //取消之前的动画
            tweener.Play();  //播放新动画
        }
    }

    /// <summary>
    /// 空中的云动画
    /// </summary>
    public void clickClounInSky()
    {
        // Both cloud animations start together, but the wait uses only the right cloud's duration,
        // read when the sequence is built. After that wait, image_ClickWindGod accepts clicks.
        Sequence tweener = DOTween.Sequence()
            .SetAutoKill(false)
            .Pause(); //暂停动画，阻负回调
        tweener
        .AppendCallback(() =>
        {
            //开始转圈圈
            go_Tra_CloundInSkyLeft.GetComponent<DOTweenAnimation>().DOPlay();
            go_Tra_CloundInSkyRight.GetComponent<DOTweenAnimation>().DOPlay();
        })
        .AppendInterval(go_Tra_CloundInSkyRight.GetComponent<DOTweenAnimation>().duration)
        .AppendCallback(() =>
        {
            //允许点击吉吉
            image_ClickWindGod.raycastTarget = true;
        });
        if (animing)
        {
            UIRoot.Instance.m_LoadingBG.raycastTarget = true;
            m_WindowGame.m_PointerTrans.DOPause(); //暂停手指动画，如果有的话
            mainSeq.AppendCallback(() =>
            {
                tweener.Play();
            });     //在本次动画完成后播放新动画
        }
        else
        {
            mainSeq.Kill();  //取消之前的动画
            tweener.Play();  //播放新动画
        }
    }

    /// <summary>
    /// 将含有动画的物体放入统一个list集合，统一播放动画
    /// </summary>
    public void playAnimation()
    {
        // Calls DOPlay on each collected animation in list order within one call, so they start
        // together. The list is not cleared here, so callers clear and refill it first.
        foreach (var animation in doTweenAnimationList)
        {
            animation.DOPlay();
        }
    }
}
