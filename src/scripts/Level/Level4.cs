/*
 * Plays level 4's scripted outcomes. Each public action handler builds a paused DOTween sequence
 * of timed callbacks. The callbacks toggle GameObjects, move sprites, play sounds and report
 * results through Failed, Success and GetAchieve. All handlers share one gate on the animing flag:
 * when it is set, the new sequence is started from a callback appended to mainSeq while input is
 * blocked; otherwise mainSeq is killed and the sequence plays at once. Looping frame animations
 * are started through switchSprit, which schedules a frame method by name with InvokeRepeating;
 * each frame method steps its own index field through its own array and shows one element at a
 * time. getDrink and getPepper together merge the pepper and drink bag items into one combined
 * item, whichever is collected first.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class Level4 : LevelBase
{
    /// <summary>
    /// 电饭煲里的悟空灵魂
    /// </summary>
    public GameObject wukongSoul;
    /// <summary>
    /// wukong在锅里的死状态
    /// </summary>
    public GameObject wukongDeath;     
    /// <summary>
    /// wukong在锅里的死前状态2
    /// </summary>
    public GameObject wukongInPote2;
    /// <summary>
    /// wukong在锅里的死前状态3
    /// </summary>
    public GameObject wukongInPote3;
    /// <summary>
    /// 判断开关属于哪个主场景
    /// </summary>
    bool isMainOne = false;
    /// <summary>
    /// 判断开关是否第一次切换场景
    /// </summary>
    bool isFirstSwitch = false;
    /// <summary>
    /// 主场景一
    /// </summary>
    public GameObject main1;
    /// <summary>
    /// Second main scene. clickBear shows it in place of main1 partway through its cutscene.
    /// </summary>
    public GameObject main2;        
    /// <summary>
    /// 第一个主场景需要消失的wukongInPote
    /// </summary>
    public GameObject wukongInPote;
    /// <summary>
    /// 熊要站的台子
    /// </summary>
    public GameObject bearStand;
    /// <summary>
    /// 喝了茶后的熊
    /// </summary>
    public GameObject bearDrink;
    /// <summary>
    /// 熊倒地的状态
    /// </summary>
    public GameObject bearinit;
    /// <summary>
    /// wukong被熊拖偏后的状态1
    /// </summary>
    public GameObject wukongDrag1;
    /// <summary>
    /// wukong被熊拖偏后的状态2
    /// </summary>
    public GameObject wukongDrag2;
    /// <summary>
    /// 缸上master被熊拖的偏后状态1
    /// </summary>
    public GameObject masterDrag1;
    /// <summary>
    /// 缸上master被熊拖的偏后状态2
    /// </summary>
    public GameObject masterDrag2;
    /// <summary>
    /// master掉到水缸后的状态
    /// </summary>
    public GameObject falldown;
    /// <summary>
    /// master的灵魂
    /// </summary>
    public GameObject masterSoul;
    /// <summary>
    /// 点击一次茶水的那个猫头鹰
    /// </summary>
    public Image clickMaozi1;
    /// <summary>
    /// 点击二次茶水的那个猫头鹰
    /// </summary>
    public Image clickMaozi2;
    /// <summary>
    /// 茶水那有猫头鹰的飞来飞去
    /// </summary>
    public GameObject[] maoziCrazy;

    /// <summary>
    /// maoziCrazy的序列帧指针，超过最后一帧时置为0
    /// </summary>
    int switchCount = 0;
    /// <summary>
    /// 计数器1;
    /// </summary>
    int count = 0;


    /// <summary>
    /// 判断猫是否转身
    /// </summary>
    bool isRotate;

    /// <summary>
    /// crazyMaoziInOne的序列帧指针，超过最后一帧时置为0
    /// </summary>
    int switchCount3 = 0;
    /// <summary>
    /// 主场景一的那只飞来飞去的猫
    /// </summary>
    public GameObject[] crazyMaoziInOne;
    /// <summary>
    /// 主场景一的熊跑来跑的序列帧指针，超过最后一帧时置为0
    /// </summary>
    int switchCount2 = 0;
    /// <summary>
    /// 主场景一的熊的跑来跑去的熊
    /// </summary>
    public GameObject[] bearRun;
    /// <summary>
    /// 主场景2中熊跑来跑去的容器
    /// </summary>
    public GameObject[] bearRunInMainTwo;
    /// <summary>
    /// 在主场景二中熊转来转去的指针
    /// </summary>
    int switchCount4 = 0;
    /// <summary>
    /// 主场景二中熊跑来跑去的指针
    /// </summary>
    int switchCount5 = 0;
    /// <summary>
    /// wukong说我是不是无聊了居然这个死了
    /// </summary>
    public GameObject boringGod1;
    /// <summary>
    /// 猫说他是无聊的神，我随手一挥袖子也就无聊的话
    /// </summary>
    public GameObject boringGod2;
    /// <summary>
    /// 这个是可以下滑的杆子
    /// </summary>
    public Image pole;
    /// <summary>
    /// 上边的开关
    /// </summary>
    public GameObject switchBotton1;
    /// <summary>
    /// 下边的开关
    /// </summary>
    public GameObject switchBotton2;
    /// <summary>
    /// 哥麻死了之后要站的台子
    /// </summary>
    public GameObject masterStand;
    /// <summary>
    /// 两个死神的气泡
    /// </summary>
    public GameObject[] godBubble;

    /// <summary>
    /// 这个是不能点击的图片
    /// </summary>
    public Image restrict;
    /// <summary>
    /// 从锅里救起后的wukong
    /// </summary>
    public GameObject saveWukongPole;
    /// <summary>
    /// 初始化悟空初始的位置
    /// </summary>
    public RectTransform traWukongInPole;
    /// <summary>
    /// 初始化悟空从锅里出来狗带后的位置
    /// </summary>
    public RectTransform traWukongInPole2;

    /// <summary>
    /// 道具链接点击飞
    /// </summary>
    public GameObject image_FlyDrink;
    /// <summary>
    /// Item icon that clickBear3 flies onto the bear stand before the pot turns into pepperPot.
    /// </summary>
    public GameObject image_FlyPepper;
    /// <summary>
    /// Combined pepper-and-drink icon that clickMaoziSleep2 flies to initMaozi before the owl
    /// starts its loop.
    /// </summary>
    public GameObject image_FlyPepperAndDrink;
    /// <summary>
    /// Icon that clickBear2 flies onto the bear stand.
    /// </summary>
    public GameObject image_FlyMaoziSleep;
    /// <summary>
    /// Icon that clickBear flies onto the bear stand to start the scene change.
    /// </summary>
    public GameObject image_FlyMaoziCrazy;
    /// <summary>
    /// 锅
    /// </summary>
    public GameObject pot;
    /// <summary>
    /// 有辣椒的锅
    /// </summary>
    public GameObject pepperPot;
    /// <summary>
    /// Target position for image_FlyPepperAndDrink. Its GameObject is hidden when the looping owl
    /// replaces it.
    /// </summary>
    public RectTransform initMaozi;

    /// <summary>
    /// Shared sequence that every handler either appends its playback to or kills.
    /// </summary>
    Sequence mainSeq;
    /// <summary>
    /// Selects which branch of the gate each handler takes.
    /// </summary>
    bool animing;
    /// <summary>
    /// Bag window, fetched again from WindowManager on every getDrink or getPepper call.
    /// </summary>
    Window_Bag windowBag;


    /// <summary>
    /// 使茶水处猫头鹰睡着
    /// </summary>
    public void clickMaoziSleep2()
    {
        // Built paused and with auto-kill off, so the sequence stays usable until it is started,
        // either here or later from a callback on mainSeq.
        Sequence mySequence = DOTween.Sequence()
          .AppendCallback(() =>
          {
              // The icon needs 0.3 s to reach the owl; the following 0.3 s interval waits for it
              // to land.
              image_FlyPepperAndDrink.transform.DOMove(initMaozi.position, 0.3f);
          })
          .AppendInterval(0.3f)
          .AppendCallback(() =>
          {
              image_FlyPepperAndDrink.SetActive(false);
              initMaozi.gameObject.SetActive(false);
              // Starts the owl's frame loop through maoziCrazyMethod, one frame every 0.2 s.
              switchSprit(maoziCrazy, "maoziCrazyMethod", 0.2f);
          })
          .AppendInterval(0.2f)
          .AppendCallback(() =>
          {
              // The owl's parent swings to local X -200 and back, 2 s each way, with no end.
              maoziCrazy[0].transform.parent.transform.DOLocalMoveX(-200f, 2f).SetLoops(-1, LoopType.Yoyo);
              // Flips the owl every 2 s, first after 2 s, so the turns line up with the ends of
              // each 2 s yoyo leg.
              InvokeRepeating("runMaoziRotateMethod", 2f, 2f);
          })
          .SetAutoKill(false)
          .Pause();
        // While another animation is marked as running, this one waits. The loading background
        // catches clicks, the pointer tween is paused, and playback is handed to a callback
        // appended to mainSeq.
        if (animing)
        {
            UIRoot.Instance.m_LoadingBG.raycastTarget = true;
            m_WindowGame.m_PointerTrans.DOPause();
            mainSeq.AppendCallback(() =>
            {
                mySequence.Play();
            });
        }
        else
        {
            // Nothing is pending, so any leftover mainSeq is killed before this sequence starts.
            mainSeq.Kill();
            mySequence.Play();
        }
    }
    /// <summary>
    /// 救wukong进行第一步
    /// </summary>
    public void saveWukong1()
    {
        Sequence mySequence = DOTween.Sequence()
           .AppendCallback(() =>
           {
               // The result and achievement are reported in the first callback. The drag-and-fall
               // stages then play for another 0.8 + 0.8 + 0.6 = 2.2 s before the souls appear.
               Failed(0, 0, 5f, null);
               GetAchieve(2);
               wukongInPote.SetActive(false);
               masterStand.SetActive(false);
               // The drag is shown as two poses of master and wukong, each held 0.8 s.
               masterDrag1.SetActive(true);
               wukongDrag1.SetActive(true);
           })
           .AppendInterval(0.8f)
           .AppendCallback(() =>
           {
               masterDrag1.SetActive(false);
               wukongDrag1.SetActive(false);
               masterDrag2.SetActive(true);
               wukongDrag2.SetActive(true);
           })
           .AppendInterval(0.8f)
           .AppendCallback(() =>
           {
               SoundManager.Instance.PlayEffect(SoundName.effect_fallInWater);
               masterDrag2.SetActive(false);
               wukongDrag2.SetActive(false);
               falldown.SetActive(true);
           })
           .AppendInterval(0.6f)
           .AppendCallback(() =>
           {
               SoundManager.Instance.PlayEffect(SoundName.effect_dead);
               falldown.SetActive(false);
               masterSoul.SetActive(true);
               wukongSoul.SetActive(true);
               // Y reaches 800 in 4 s at constant speed, while X eases to 300 over 10 s. The souls
               // therefore keep drifting sideways for about 6 s after the climb ends.
               wukongSoul.transform.DOLocalMoveY(800f, 4f).SetEase(Ease.Linear);
               wukongSoul.transform.DOLocalMoveX(300f, 10f).SetEase(Ease.InOutCubic);
               // masterSoul gets the same pair of tweens, so both souls move together.
               masterSoul.transform.DOLocalMoveY(800f, 4f).SetEase(Ease.Linear);
               masterSoul.transform.DOLocalMoveX(300f, 10f).SetEase(Ease.InOutCubic);       
           })
           .SetAutoKill(false)
           .Pause();
        if (animing)
        {
            UIRoot.Instance.m_LoadingBG.raycastTarget = true;
            m_WindowGame.m_PointerTrans.DOPause();
            mainSeq.AppendCallback(() =>
            {
                mySequence.Play();
            });
        }
        else
        {
            mainSeq.Kill();
            mySequence.Play();
        }
    }
    /// <summary>
    /// 救wukong进行第二步
    /// </summary>
    public void saveWukong2()
    {
        Sequence mySequence = DOTween.Sequence()
           .AppendCallback(() =>
           {
               // The success branch has a single step: it reports success and shows wukong on the
               // pole at once, with no timed stages.
               Success(1, 1, 1.3f, null);
               GetAchieve(0);
               saveWukongPole.SetActive(true);
               wukongInPote.SetActive(false);
               traWukongInPole2.gameObject.SetActive(true);
           })
           .SetAutoKill(false)
           .Pause();
        if (animing)
        {
            UIRoot.Instance.m_LoadingBG.raycastTarget = true;
            m_WindowGame.m_PointerTrans.DOPause();
            mainSeq.AppendCallback(() =>
            {
                mySequence.Play();
            });
        }
        else
        {
            mainSeq.Kill();
            mySequence.Play();
        }
    }
    /// <summary>
    /// 点击缸后的茶点
    /// </summary>
    public void getDrink()
    {
        windowBag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        // The combined item is made only when the pepper is already held. If it is not, this call
        // builds no sequence.
        if (windowBag.HasItem("L4Pepper"))
        {
            Sequence mySequence = DOTween.Sequence()
                .AppendInterval(0.8f)
                .AppendCallback(() =>
                {
                    // Both source items are deleted before the combined one is added, 0.8 s after
                    // the click.
                    windowBag.DeleteItem("L4Pepper");
                    windowBag.DeleteItem("L4Drink");
                    windowBag.GetItem("L4PepperAndDrink");
                    // Swaps which owl image takes clicks. clickMaozi1 stops receiving raycasts and
                    // clickMaozi2 starts, so the next owl click can lead to clickMaoziSleep2.
                    clickMaozi1.raycastTarget = false;
                    clickMaozi2.raycastTarget = true;
                })
                .SetAutoKill(false)
                .Pause();
            if (animing)
            {
                UIRoot.Instance.m_LoadingBG.raycastTarget = true;
                m_WindowGame.m_PointerTrans.DOPause();
                mainSeq.AppendCallback(() =>
                {
                    mySequence.Play();
                });
            }
            else
            {
                mainSeq.Kill();
                mySequence.Play();
            }
        }
    }
    /// <summary>
    /// 点击缸前的口
    /// </summary>
    public void getPepper()
    {
        windowBag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        // Mirror of getDrink, keyed on the drink instead. Together they let the two items combine
        // in either collection order.
        if (windowBag.HasItem("L4Drink"))
        {
            Sequence mySequence = DOTween.Sequence()
               .AppendInterval(0.8f)
               .AppendCallback(() =>
               {
                   windowBag.DeleteItem("L4Pepper");
                   windowBag.DeleteItem("L4Drink");
                   windowBag.GetItem("L4PepperAndDrink");
                   clickMaozi1.raycastTarget = false;
                   clickMaozi2.raycastTarget = true;
               })
               .SetAutoKill(false)
               .Pause();

            if (animing)
            {
                UIRoot.Instance.m_LoadingBG.raycastTarget = true;
                m_WindowGame.m_PointerTrans.DOPause();
                mainSeq.AppendCallback(() =>
                {
                    mySequence.Play();
                });
            }
            else
            {
                mainSeq.Kill();
                mySequence.Play();
            }
        }
    }
    /// <summary>
    /// 猫点击后熊的反映
    /// </summary>
    public void clickBear()
    {
        Sequence mySequence = DOTween.Sequence()
         .AppendCallback(() =>
         {
             // The icon flies to the bear stand in 0.3 s; the interval after it waits for the
             // flight.
             image_FlyMaoziCrazy.transform.DOMove(bearStand.transform.position, 0.3f);
         })
         .AppendInterval(0.3f)
         .AppendCallback(() =>
         {
             image_FlyMaoziCrazy.SetActive(false);
             bearinit.SetActive(false);
             // restrict starts catching raycasts, blocking clicks for the rest of this cutscene
             // until the last step hands input to the pole.
             restrict.raycastTarget = true;
             switchSprit(crazyMaoziInOne, "crazyMaoziInOneMethod", 0.2f);
             // Both frame loops run at 0.2 s per frame, each with its own index field.
             switchSprit(bearRun, "bearRunMethod", 0.2f);
         })
         .AppendInterval(0.2f)
         .AppendCallback(() =>
         {
             // The moves start 0.5 s after the click and both parents are hidden 1.8 s later. The
             // bear's 2 s tween and the owl's 5 s tween are both still running at that point.
             bearRun[0].transform.parent.transform.DOLocalMoveX(-540f, 2f);
             crazyMaoziInOne[0].transform.parent.transform.DOLocalMoveX(-540f, 5f);
         })
         .AppendInterval(1.8f)
         .AppendCallback(() =>
         {
             // About 2.3 s after the click, the view switches to main2 and the lower switch
             // replaces the upper one.
             main1.SetActive(false);
             main2.SetActive(true);
             godBubble[0].SetActive(true);
             switchBotton1.SetActive(false);
             switchBotton2.SetActive(true);
             bearRun[0].transform.parent.gameObject.SetActive(false);
             crazyMaoziInOne[0].transform.parent.gameObject.SetActive(false);
             switchSprit(bearRunInMainTwo, "bearRunInMainTwoMethod", 0.2f);
             // The bear in main2 walks linearly to -130 over 3 s. It is hidden 0.5 + 2.5 s later,
             // just as that move ends.
             bearRunInMainTwo[0].transform.parent.transform.DOLocalMoveX(-130f, 3f).SetEase(Ease.Linear);
         })
         .AppendInterval(0.5f)
         .AppendCallback(() =>
         {
             // The second god's bubble follows the first by 0.5 s.
             godBubble[1].SetActive(true);
         })
         .AppendInterval(2.5f)
         .AppendCallback(() =>
         {
             bearRunInMainTwo[0].transform.parent.gameObject.SetActive(false);
             // Hiding the bubbles' shared parent removes both bubbles at once.
             godBubble[0].transform.parent.gameObject.SetActive(false);
             boringGod1.SetActive(false);
             boringGod2.SetActive(true);
         })
         .AppendInterval(1.2f)
         .AppendCallback(() =>
         {
             // Last step, about 6.5 s after the click: the pole becomes clickable and restrict
             // stops catching raycasts.
             pole.raycastTarget = true;
             restrict.raycastTarget = false;
         })
         .SetAutoKill(false)
         .Pause();
        if (animing)
        {
            UIRoot.Instance.m_LoadingBG.raycastTarget = true;
            m_WindowGame.m_PointerTrans.DOPause();
            mainSeq.AppendCallback(() =>
            {
                mySequence.Play();
            });
        }
        else
        {
            mainSeq.Kill();
            mySequence.Play();
        }
    }
    /// <summary>
    /// 两个物品点击后熊的反映
    /// </summary>
    public void clickBear2()
    {
        Sequence mySequence = DOTween.Sequence()
          .AppendCallback(() =>
          {
              // Failure is reported in the first step, before the icon flies to the stand.
              Failed(0, 0, 4f, null);
              image_FlyMaoziSleep.transform.DOMove(bearStand.transform.position, 0.3f);
          })
          .AppendInterval(0.3f)
          .AppendCallback(() =>
          {
              image_FlyMaoziSleep.SetActive(false);
              SoundManager.Instance.PlayEffect(SoundName.effect_happyMusic,2);
              // bearinit and bearStand are both hidden, leaving only bearDrink visible for the
              // bear.
              bearinit.SetActive(false);
              bearStand.SetActive(false);
              bearDrink.SetActive(true);
          })
          .AppendInterval(0.6f)
          .AppendCallback(() =>
          {
              // wukong moves through pot stages 2 and 3, 0.6 s apart. Its soul appears 0.5 s after
              // stage 3.
              wukongInPote.SetActive(false);
              wukongInPote2.SetActive(true);

          })
          .AppendInterval(0.6f)
          .AppendCallback(() =>
          {
              wukongInPote2.SetActive(false);
              wukongInPote3.SetActive(true);
          })
          .AppendInterval(0.5f)
          .AppendCallback(() =>
          {
              SoundManager.Instance.PlayEffect(SoundName.effect_dead);
              wukongSoul.SetActive(true);
              // Same rise as in saveWukong1: Y to 800 in 4 s, X to 300 over 10 s.
              wukongSoul.transform.DOLocalMoveY(800f, 4f).SetEase(Ease.Linear);
              wukongSoul.transform.DOLocalMoveX(300f, 10f).SetEase(Ease.InOutCubic);
          })
          .SetAutoKill(false)
          .Pause();
        if (animing)
        {
            UIRoot.Instance.m_LoadingBG.raycastTarget = true;
            m_WindowGame.m_PointerTrans.DOPause();
            mainSeq.AppendCallback(() =>
            {
                mySequence.Play();
            });
        }
        else
        {
            mainSeq.Kill();
            mySequence.Play();
        }
    }
    /// <summary>
    /// 辣椒点击后熊的反映
    /// </summary>
    public void clickBear3()
    {
        Sequence mySequence = DOTween.Sequence()
          .AppendCallback(() =>
          {
              Failed(0, 0, 4f, null);
              // Reports failure and achievement 1 before the pepper icon's 0.3 s flight.
              GetAchieve(1);
              image_FlyPepper.transform.DOMove(bearStand.transform.position, 0.3f);
          })
          .AppendInterval(0.3f)
          .AppendCallback(() =>
          {
              SoundManager.Instance.PlayEffect(SoundName.effect_boiling, 2);
              image_FlyPepper.SetActive(false);
              pot.SetActive(false);
              // The plain pot is replaced by the pepper pot while the boiling effect plays.
              pepperPot.SetActive(true);
          })
          .AppendInterval(0.5f)
          .AppendCallback(() =>
          {
              bearinit.SetActive(false);
              // Unlike clickBear2, bearStand is shown here rather than hidden.
              bearStand.SetActive(true);
              wukongInPote.SetActive(false);
              // The same pot stages follow as in clickBear2, 0.6 s and then 0.5 s apart, ending
              // with the soul's rise.
              wukongInPote2.SetActive(true);
          })
          .AppendInterval(0.6f)
          .AppendCallback(() =>
          {
              wukongInPote2.SetActive(false);
              wukongInPote3.SetActive(true);
          })
          .AppendInterval(0.5f)
          .AppendCallback(() =>
          {
              SoundManager.Instance.PlayEffect(SoundName.effect_dead);
              wukongSoul.SetActive(true);
              wukongSoul.transform.DOLocalMoveY(800f, 4f).SetEase(Ease.Linear);
              wukongSoul.transform.DOLocalMoveX(300f, 10f).SetEase(Ease.InOutCubic);
          })
          .SetAutoKill(false)
          .Pause();
        if (animing)
        {
            UIRoot.Instance.m_LoadingBG.raycastTarget = true;
            m_WindowGame.m_PointerTrans.DOPause();
            mainSeq.AppendCallback(() =>
            {
                mySequence.Play();
            });
        }
        else
        {
            mainSeq.Kill();
            mySequence.Play();
        }
    }

    /// <summary>
    /// 猫头鹰旋转的方法
    /// </summary>
    public void runMaoziRotateMethod()
    {
        // isRotate records the current facing. Each call tweens the owl's parent to the other of 0
        // and 180 degrees around Y, taking 0.1 s.
        if (!isRotate)
        {
            maoziCrazy[0].transform.parent.transform.DOLocalRotate(new Vector3(0, 180, 0), 0.1f);
            isRotate = true;
        }
        else
        {
            maoziCrazy[0].transform.parent.transform.DOLocalRotate(new Vector3(0, 0, 0), 0.1f);
            isRotate = false;
        }
    }
    /// <summary>
    /// 农场内悟空消失的那个开关
    /// </summary>
    public void switchMethod()
    {
    }
    /// <summary>
    /// 猫头鹰的序列帧
    /// </summary>
    public void maoziCrazyMethod()
    {
        // Example with 3 frames. The first call shows 0 and hides 2, the next shows 1 and hides 0,
        // then 2 replaces 1. The fourth tick changes nothing visible, resets the index and adds 1
        // to count. A loop of N frames therefore takes N+1 ticks, and the last frame stays up for
        // two ticks.
        if (switchCount > maoziCrazy.Length - 1)
        {
            switchCount = 0;
            count += 1;
            return;
        }
        // At index 0 the frame to hide is the last element, which closes the loop. On the very
        // first call that frame may already be hidden.
        if (switchCount == 0)
        {
            maoziCrazy[maoziCrazy.Length - 1].SetActive(false);
            maoziCrazy[switchCount].SetActive(true);
            switchCount++;
            return;
        }
       
        maoziCrazy[switchCount - 1].SetActive(false);
        maoziCrazy[switchCount].SetActive(true);
        switchCount++;
    }
    /// <summary>
    /// 熊跑动的序列帧
    /// </summary>
    public void bearRunMethod()
    {
        // Same cycle as maoziCrazyMethod, but with its own index and without touching count.
        if (switchCount2 > bearRun.Length - 1)
        {
            switchCount2 = 0;
            return;
        }
        if (switchCount2 == 0)
        {
            bearRun[bearRun.Length - 1].SetActive(false);
            bearRun[switchCount2].SetActive(true);
            switchCount2++;
            return;
        }
        bearRun[switchCount2 - 1].SetActive(false);
        bearRun[switchCount2].SetActive(true);
        switchCount2++;
    }
    /// <summary>
    /// 在主场景二中熊跑来跑去
    /// </summary>
    public void bearRunInMainTwoMethod()
    {
        // Same cycle again, for the bear in main2, using switchCount5.
        if (switchCount5 > bearRunInMainTwo.Length - 1)
        {
            switchCount5 = 0;
            return;
        }
        if (switchCount5 == 0)
        {
            bearRunInMainTwo[bearRunInMainTwo.Length - 1].SetActive(false);
            bearRunInMainTwo[switchCount5].SetActive(true);
            switchCount5++;
            return;
        }
        bearRunInMainTwo[switchCount5 - 1].SetActive(false);
        bearRunInMainTwo[switchCount5].SetActive(true);
        switchCount5++;
    }
    /// <summary>
    /// 转圈圈的带帽子猫在主场一中的方法
    /// </summary>
    public void crazyMaoziInOneMethod()
    {
        if (switchCount3 > crazyMaoziInOne.Length - 1)
        {
            switchCount3 = 0;
            // Shares count with maoziCrazyMethod, so count adds up the finished loops of both owl
            // animations.
            count += 1;
            return;
        }
        if (switchCount3 == 0)
        {
            crazyMaoziInOne[crazyMaoziInOne.Length - 1].SetActive(false);
            crazyMaoziInOne[switchCount3].SetActive(true);
            switchCount3++;
            return;
        }
        
        crazyMaoziInOne[switchCount3 - 1].SetActive(false);
        crazyMaoziInOne[switchCount3].SetActive(true);
        switchCount3++;
    }

    /// <summary>        
    /// 序列图片方法
    /// </summary>
    public void switchSprit(GameObject[] gos, string methodName, float intervalTime)
    {
        // The method is found by name on this component and reads its own array field. Its first
        // frame appears 0.1 s after this call and each following one intervalTime later.
        InvokeRepeating(methodName, 0.1f, intervalTime);
    }
}
