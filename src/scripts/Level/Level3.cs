/*
 * Runs the third level's scene. Start makes a walking figure pace back and forth and a standing
 * figure shake. Each public handler builds a paused DOTween sequence of timed callbacks that turn
 * GameObjects on and off, move them and play sounds. Each sequence-based handler either kills
 * mainSeq and starts its own sequence at once, or, while animing is true, pauses the pointer and
 * queues its sequence behind mainSeq. Shared flags link the handlers: setArmorlock sets
 * isHaveArmorlock, which picks clickEnemy's success or failure branch, and the grass and mouse
 * handlers share isGetGrassMouse to merge two bag items.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;


public class Level3 : LevelBase {

    public GameObject masterHit;
    public GameObject masetrAmaze;
    public GameObject enemyDeath;
    public GameObject wukongEyes;
    public GameObject fireBg;
    /// <summary>
    /// Walking frames. Index 0 and 1 are rotated and hidden directly, their parent is the group
    /// that moves, and the array length bounds standMasterMethod's counter.
    /// </summary>
    public GameObject[] runWukong;
    public GameObject wukongStand;
    /// <summary>
    /// Cloud frames stepped by cloundMethod. The parent of clound[0] is hidden to remove the whole
    /// cloud group at once.
    /// </summary>
    public GameObject[] clound;
    public GameObject wukongLean;
    public GameObject wukongFaint;
    public GameObject wukongSoul;
    public GameObject masterSoul;
    public GameObject masterStand;
    public GameObject masterLean;
    public GameObject masterFaint;
    public GameObject snakeNormal;
    public GameObject snakeEat;
    /// <summary>
    /// Snake sleeping frames, stepped through once by snakeSleepMethod.
    /// </summary>
    public GameObject[] snakeSleep;
    public GameObject snakeAttack;
    public GameObject normalMouse;
    public GameObject mouseSleep;
    public GameObject buddhaBubble;

    public GameObject clothes;
    public GameObject snakeBubble;

    public GameObject mainOne;
    public GameObject mainTwo;
    /// <summary>
    /// Moved to the walking frame's world position before the standing, leaning and fainting poses
    /// are shown, so they appear where the walker stopped.
    /// </summary>
    public RectTransform wukongState;
    public GameObject successSet;
    /// <summary>
    /// 泡泡动画引用
    /// </summary>
    Tweener bubbleTweener1;
    Tweener bubbleTweener2;

    /// <summary>
    /// switchCount is the next runWukong index for standMasterMethod, and count tallies its
    /// completed rounds.
    /// </summary>
    int switchCount;
    int count;
    /// <summary>
    /// Which way the walking frames face: true after the 180-degree Y turn, false after turning
    /// back.
    /// </summary>
    bool isRotate;

    /// <summary>
    /// cloundMethod's frame index and finished-round tally. count4 is not reset when the rounds
    /// stop.
    /// </summary>
    int switchCount4;
    int count4;

    /// <summary>
    /// Set when the grass or mouse handler finds the other item already in the bag. Nothing in this
    /// class clears it.
    /// </summary>
    bool isGetGrassMouse;

    int snakeStatue;
    /// <summary>
    /// Set by setArmorlock and read by clickEnemy to choose its success branch over its failure
    /// branch.
    /// </summary>
    bool isHaveArmorlock;

    /// <summary>
    /// True while mainTwo is the visible scene. switchMethod flips it on every call.
    /// </summary>
    bool isMainTwo;

    /// <summary>
    /// snakeSleepMethod's frame index, reset to 0 when its single pass ends.
    /// </summary>
    int switchCount3;
    /// <summary>
    /// While false, each switch into mainTwo restarts both bubble scale tweens from zero.
    /// </summary>
    bool isFirstSwitch;
    /// <summary>
    /// 动画播放处理
    /// </summary>
    public GameObject image_FlyOil;
    public GameObject image_FlyArmorlock;
    public RectTransform oilFlyPoint;

    /// <summary>
    /// New sequences are queued behind this one while animing is true. Otherwise it is killed so
    /// the new sequence plays alone.
    /// </summary>
    Sequence mainSeq;

    /// <summary>
    ///正在播放动画
    /// </summary>
    bool animing = false;
    Window_Bag windowBag;
    /// <summary>
    /// Endless walk tween created by runWukongMethod. setArmorlock kills it to stop the walker.
    /// </summary>
    Tweener runTweener;
    public void Start()
    {
        Invoke("runWukongMethod", 0);
        // The walker moves 150 units in 2 s per yoyo leg. Flipping every 2 s, with the first flip
        // at 2 s, makes each flip land on a turnaround.
        InvokeRepeating("runWukongRotateMethod", 2, 2);
        // A yoyo between the current X and 26, with 0.1 s per leg, makes masterStand shake without
        // end.
        masterStand.transform.DOLocalMoveX(26, 0.1f).SetLoops(-1, LoopType.Yoyo);
    }
  
    /// <summary>
    /// 点击裂石松
    /// </summary>
    public void clickEnemy()
    {
  
        // Success timeline: at 0 s the fight starts with cloud cycling, at 0.6 s the fire sweeps,
        // at 1.8 s the clouds hide and the enemy-death and hit poses show, and at 2.3 s the
        // clothes fly off.
        if (isHaveArmorlock)
        {
            // Built paused with auto-kill off, so it can be started later from mainSeq's callback
            // instead of running or being destroyed first.
            var tweener = DOTween.Sequence().AppendCallback(delegate ()
            {
                Success(1, 1, 4);
                GetAchieve(0);                
                // Cycles the cloud frames every 0.2 s. cloundMethod cancels itself after four
                // rounds.
                switchSprit(clound, "cloundMethod", 0.2f);
                SoundManager.Instance.PlayEffect(SoundName.effect_fight);
            }).AppendInterval(0.6f).AppendCallback(delegate ()
            {
                // Two yoyo loops send the fire to -400 and back, 1.6 s in all. The looping fire
                // sound is stopped by a later callback.
                fireBg.transform.DOLocalMoveY(-400, 0.8f).SetLoops(2, LoopType.Yoyo);
                SoundManager.Instance.PlayEffect(SoundName.effect_strongFire,true);

            }
              ).AppendInterval(1.2f).AppendCallback(delegate ()
              {
                  // Hiding the parent removes every cloud frame together, whichever one
                  // cloundMethod left visible.
                  clound[0].transform.parent.gameObject.SetActive(false);
                  SoundManager.Instance.StopEffectLoop();
                  enemyDeath.SetActive(true);
                  masterHit.SetActive(true);
                  SoundManager.Instance.PlayEffect(SoundName.effect_masterHe);
              }
              ).AppendInterval(0.5f).AppendCallback(delegate ()
              {
                  clothes.SetActive(true);
                  // X and Y use different durations (2.5 s and 3.5 s), so the clothes move along a
                  // curve and keep rising after the sideways move ends.
                  clothes.transform.DOLocalMoveX(600f,2.5f);
                  clothes.transform.DOLocalMoveY(600f,3.5f);

                  
              }
              ).SetAutoKill(false).Pause();
            // While animing is true, this makes the loading background a raycast target, pauses
            // the pointer tween and queues this sequence to start when mainSeq reaches the
            // appended callback.
            if (animing)
            {
                UIRoot.Instance.m_LoadingBG.raycastTarget = true;
                m_WindowGame.m_PointerTrans.DOPause();
                mainSeq.AppendCallback(delegate {
                    tweener.Play();
                });

            }
            else
            {
                // When animing is false, mainSeq is killed and this sequence starts immediately.
                mainSeq.Kill();
                tweener.Play();

            }
        }
        else
        {
            // Failure timeline: at 0 s the fight and clouds start, at 0.6 s the fire sweeps, at
            // 1.0 s the walker becomes the standing pose, at 1.4 s the enemy and hit poses show,
            // at 2.2 s the master is amazed and Wukong leans, at 3.0 s he faints, and at 3.8 s the
            // soul rises.
            var tweener = DOTween.Sequence().AppendCallback(() =>
            {
                Failed(0,0, 5);
                switchSprit(clound, "cloundMethod", 0.2f);
                SoundManager.Instance.PlayEffect(SoundName.effect_fight);

            }).AppendInterval(0.6f).AppendCallback(delegate ()
            {
                fireBg.transform.DOLocalMoveY(-400, 0.8f).SetLoops(2, LoopType.Yoyo);
                SoundManager.Instance.PlayEffect(SoundName.effect_strongFire,true);

            }
            ).AppendInterval(0.4f).AppendCallback(delegate ()
            {
                // Aligns wukongState with the walker's current world position before the runner
                // group is hidden, so the standing pose appears where walking stopped.
                wukongState.position = runWukong[0].transform.position;
                runWukong[0].transform.parent.gameObject.SetActive(false);
                wukongStand.SetActive(true);
            }).AppendInterval(0.4f).AppendCallback(
              delegate ()
              {
                  clound[0].transform.parent.gameObject.SetActive(false);
                  SoundManager.Instance.StopEffectLoop();
                  SoundManager.Instance.PlayEffect(SoundName.effect_masterHe);
                  enemyDeath.SetActive(true);
                  masterHit.SetActive(true);

              }
              ).AppendInterval(0.8f).AppendCallback(
              delegate ()
              {
                  masterHit.SetActive(false);
                  masetrAmaze.SetActive(true);
                  wukongStand.SetActive(false);
                  wukongLean.SetActive(true);

              }
               ).AppendInterval(0.8f).AppendCallback(
              delegate ()
              {

                  wukongLean.SetActive(false);
                  wukongFaint.SetActive(true);
              }
               ).AppendInterval(0.8f).AppendCallback(
              delegate ()
              {
                  SoundManager.Instance.PlayEffect(SoundName.effect_dead);
                  wukongSoul.SetActive(true);
                  // Y finishes in 4 s while X runs for 10 s with InElastic easing, so the soul
                  // rises first and then keeps swinging sideways.
                  wukongSoul.transform.DOLocalMoveY(800, 4).SetEase(Ease.Linear);
                  wukongSoul.transform.DOLocalMoveX(300, 10).SetEase(Ease.InElastic);

              }
               )
              .SetAutoKill(false).Pause();
            if (animing)
            {
                UIRoot.Instance.m_LoadingBG.raycastTarget = true;
                m_WindowGame.m_PointerTrans.DOPause();
                mainSeq.AppendCallback(delegate {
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
    /// <summary>
    /// 点击房子
    /// </summary>
    public void clickHouse()
    {
        
        // House timeline: at 0 s the oil flies, at 0.3 s the fire starts, at 0.5 s the standing
        // pose shows, at 1.6 s both figures lean, at 2.1 s both faint, and at 2.4 s both souls
        // rise.
        var tweener = DOTween.Sequence().AppendCallback(
          delegate ()
          {

              Failed(0,0, 4);
              GetAchieve(1);

              // The 0.3 s flight matches the interval after it, so the oil is hidden just as it
              // arrives.
              image_FlyOil.transform.DOMove(oilFlyPoint.position,0.3f);
          }

        ).AppendInterval(0.3f).AppendCallback(delegate ()
        {
            image_FlyOil.SetActive(false);
            SoundManager.Instance.PlayEffect(SoundName.effect_strongFire,true);
            fireBg.transform.DOLocalMoveY(-400, 0.8f).SetLoops(2, LoopType.Yoyo);
        }
        ).AppendInterval(0.2f).AppendCallback(delegate ()
        {
            wukongState.position = runWukong[0].transform.position;
            runWukong[0].transform.parent.gameObject.SetActive(false);
            wukongStand.SetActive(true);
        }
        ).AppendInterval(1.1f).AppendCallback(delegate ()
        {
            SoundManager.Instance.StopEffectLoop();
            wukongStand.SetActive(false);
            masterStand.SetActive(false);    
            wukongLean.SetActive(true);
            masterLean.SetActive(true);

        }
        ).AppendInterval(0.5f).AppendCallback(delegate ()
        {
            wukongLean.SetActive(false);
            masterLean.SetActive(false);
            wukongFaint.SetActive(true);
            masterFaint.SetActive(true);

        }
        ).AppendInterval(0.3f).AppendCallback(delegate ()
        {
            SoundManager.Instance.PlayEffect(SoundName.effect_dead);
            wukongSoul.SetActive(true);
            wukongSoul.transform.DOLocalMoveY(800, 4).SetEase(Ease.Linear);
            wukongSoul.transform.DOLocalMoveX(300, 10).SetEase(Ease.InElastic);
            masterSoul.SetActive(true);
            masterSoul.transform.DOLocalMoveY(800, 4).SetEase(Ease.Linear);
            // masterSoul drifts sideways over 5 s, half of wukongSoul's 10 s.
            masterSoul.transform.DOLocalMoveX(300, 5).SetEase(Ease.InElastic);
        }
        )
      .SetAutoKill(false).Pause();
        if (animing)
        {
            UIRoot.Instance.m_LoadingBG.raycastTarget = true;
            m_WindowGame.m_PointerTrans.DOPause();
            mainSeq.AppendCallback(delegate {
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
    /// 获得老鼠
    /// </summary>
    public void Getmouse()
    {
        // The bag window is fetched on each call and kept in windowBag for the callbacks.
        windowBag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);

        var tweener = DOTween.Sequence().AppendCallback(delegate ()
        {
            // Checked when the sequence starts. The merge 0.8 s later runs only if the grass was
            // already held or the flag was set earlier.
            if (windowBag.HasItem("L3Grass"))
            {
                isGetGrassMouse = true;
            }

        }).AppendInterval(0.8f).AppendCallback(delegate ()
        {
            if (isGetGrassMouse)
            {
                windowBag.DeleteItem("L3Mouse");
                windowBag.DeleteItem("L3Grass");
                // Both parts are removed before the combined item is added at the position of the
                // scene object named point.
                windowBag.GetItem("L3GrassAndMouse", true, GameObject.Find("point").transform.position);
            }
        }
  ).SetAutoKill(false).Pause();
        if (animing)
        {
            UIRoot.Instance.m_LoadingBG.raycastTarget = true;
            m_WindowGame.m_PointerTrans.DOPause();
            mainSeq.AppendCallback(delegate {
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
    /// 得到草丛
    /// </summary>
    public void getGrass()
    {
        windowBag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        var tweener = DOTween.Sequence().AppendCallback(delegate ()
        {
            // Mirrors Getmouse with the roles swapped: here the mouse must already be in the bag.
            if (windowBag.HasItem("L3Mouse"))
            {
                isGetGrassMouse = true;
            }

        }).AppendInterval(0.8f).AppendCallback(delegate ()
        {
            if (isGetGrassMouse)
            {
                windowBag.DeleteItem("L3Mouse");
                windowBag.DeleteItem("L3Grass");
                windowBag.GetItem("L3GrassAndMouse", true, GameObject.Find("point").transform.position);

            }
        }
 ).SetAutoKill(false).Pause();
        if (animing)
        {
            UIRoot.Instance.m_LoadingBG.raycastTarget = true;
            m_WindowGame.m_PointerTrans.DOPause();
            mainSeq.AppendCallback(delegate {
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
    /// Runs immediately with no sequence, so animing neither delays nor queues it.
    /// </summary>
    public void clickSnake1()
    {
        Failed(0,0, 2);
        GetAchieve(2);

        SoundManager.Instance.PlayEffect(SoundName.effect_snakeShout);

    }

    public void clickSnake2()
    {
        var tweener = DOTween.Sequence().AppendCallback(delegate ()
        {
            snakeEat.SetActive(true);
            normalMouse.SetActive(true);
            // The mouse rises 400 units in 0.3 s, and the eating pose is cleared 0.45 s after the
            // start.
            normalMouse.transform.DOLocalMoveY(400,0.3f).SetEase(Ease.Linear);
            SoundManager.Instance.PlayEffect(SoundName.effect_eat);

        }).AppendInterval(0.45f).AppendCallback(delegate ()
        {
            normalMouse.SetActive(false);
            snakeEat.SetActive(false);
            snakeNormal.SetActive(true);
        }
  ).SetAutoKill(false).Pause();
        if (animing)
        {
            UIRoot.Instance.m_LoadingBG.raycastTarget = true;
            m_WindowGame.m_PointerTrans.DOPause();
            mainSeq.AppendCallback(delegate {
                tweener.Play();
            });
        }
        else
        {
            mainSeq.Kill();
            tweener.Play();

        }
    }
    public void clickSnake3()
    {
        var tweener = DOTween.Sequence().AppendCallback(delegate ()
        {
            mouseSleep.SetActive(true);
            mouseSleep.transform.DOLocalMoveY(400,0.3f).SetEase(Ease.Linear);
            SoundManager.Instance.PlayEffect(SoundName.effect_eat);

            snakeEat.SetActive(true);
        }).AppendInterval(0.3f).AppendCallback(delegate ()
        {
            // Steps the snake sleeping frames every 0.5 s, starting 0.1 s later. snakeSleepMethod
            // stops after one pass.
            switchSprit(snakeSleep, "snakeSleepMethod", 0.5f);
            SoundManager.Instance.PlayEffect(SoundName.effect_dizziness);
           

        }).AppendInterval(0.15f).AppendCallback(delegate ()
        {
            mouseSleep.SetActive(false);
            snakeEat.SetActive(false);
        }).AppendInterval(1.7f).AppendCallback(delegate ()
        {
            // At 2.15 s (0.3 + 0.15 + 1.7) the snake bubble appears and buddhaBubble's Image
            // starts accepting raycasts.
            snakeBubble.SetActive(true);
            buddhaBubble.GetComponent<Image>().raycastTarget = true;
        }
  ).SetAutoKill(false).Pause();
        if (animing)
        {
            UIRoot.Instance.m_LoadingBG.raycastTarget = true;
            m_WindowGame.m_PointerTrans.DOPause();
            mainSeq.AppendCallback(delegate {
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
    /// 获得盔甲锁
    /// </summary>
    public void setArmorlock()
    {
        var tweener = DOTween.Sequence().AppendCallback(delegate ()
        {
            // The walk tween is killed first so the walker stays put while the armorlock flies to
            // its position.
            runTweener.Kill();
            isHaveArmorlock = true;
            image_FlyArmorlock.transform.DOMove(runWukong[0].transform.position,0.3f);

        }
        ).AppendInterval(0.3f).AppendCallback(delegate ()
        {
            runWukong[0].SetActive(false);
            runWukong[1].SetActive(false);
            image_FlyArmorlock.SetActive(false);
            successSet.SetActive(true);

        }
     ).AppendInterval(0.3f).SetAutoKill(false).Pause();
        if (animing)
        {
            UIRoot.Instance.m_LoadingBG.raycastTarget = true;
            m_WindowGame.m_PointerTrans.DOPause();
            mainSeq.AppendCallback(delegate {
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
    /// 轮流显示行走武空
    /// </summary>
    public void standMasterMethod()
    {
        // With N frames, calls 1 to N show frames 0 to N-1 in turn and hide the previous one. Call
        // N+1 only resets the index and counts a round, so one round takes N+1 calls.
        if (switchCount > runWukong.Length - 1)
        {
            switchCount = 0;
            count++;
            return;
        }
        if (switchCount == 0)
        {
            // At index 0 the last frame is hidden, because the previous round left it showing.
            runWukong[runWukong.Length - 1].SetActive(false);
            runWukong[switchCount].SetActive(true);
            switchCount++;
            return;
        }
        runWukong[switchCount - 1].SetActive(false);
        runWukong[switchCount].SetActive(true);
        switchCount++;
    }

    /// <summary>
    /// 武空行走
    /// </summary>
    public void runWukongMethod()
    {
        // Moves the parent so every walking frame travels together: to local X 150 in 2 s, then
        // back, forever, at linear speed.
        runTweener = runWukong[0].transform.parent.transform.DOLocalMoveX(150,2).SetLoops(
            -1, LoopType.Yoyo).SetEase(Ease.Linear);
    }
    /// <summary>
    /// 武空转身
    /// </summary>
    public void runWukongRotateMethod()
    {
        // Turning both frames 180 degrees on Y mirrors them. The 0.1 s tween makes the turn nearly
        // instant.
        if (!isRotate)
        {
            runWukong[0].transform.DOLocalRotate(new Vector3(0, 180, 0), 0.1f);
            runWukong[1].transform.DOLocalRotate(new Vector3(0, 180, 0), 0.1f);
            isRotate = true;
        }
        else
        {
            runWukong[0].transform.DOLocalRotate(new Vector3(0, 0, 0), 0.1f);
            runWukong[1].transform.DOLocalRotate(new Vector3(0, 0, 0), 0.1f);

            isRotate = false;
        }
    }

    public void switchMethod()
    {
        // Going back to mainOne stops the sleep sound loop, kills both bubble tweens and sets both
        // bubble scales to zero so they vanish.
        if (isMainTwo)
        {
            mainOne.SetActive(true);
            mainTwo.SetActive(false);
            isMainTwo = false;
            SoundManager.Instance.StopEffectLoop();

            bubbleTweener1.Kill();
            bubbleTweener2.Kill();
            snakeBubble.transform.localScale = new Vector3();
            buddhaBubble.transform.parent.transform.localScale = new Vector3();
        }
        else
        {
            SoundManager.Instance.PlayEffect(SoundName.effect_sleep,true);
            mainTwo.SetActive(true);
            mainOne.SetActive(false);
            isMainTwo = true;
            if (!isFirstSwitch)
            {
                snakeBubble.transform.localScale = new Vector3();
                buddhaBubble.transform.parent.transform.localScale = new Vector3();
                // Both bubbles grow from zero scale to (2, 2, 0) in 1.75 s, shrink back, and
                // repeat endlessly until switchMethod kills them.
                bubbleTweener1 = buddhaBubble.transform.parent.transform.DOScale(new Vector3(2, 2, 0), 1.75f).SetLoops(-1,LoopType.Yoyo);
                bubbleTweener2 = snakeBubble.transform.DOScale(new Vector3(2, 2, 0), 1.75f).SetLoops(-1, LoopType.Yoyo);
            }
        }

    }
    /// <summary>
    /// 轮流显示云彩
    /// </summary>
    public void cloundMethod()
    {
        // Example with 3 clouds: calls 1 to 3 show frames 0 to 2, and call 4 resets the index and
        // makes count4 1. After 16 calls count4 reaches 4 and the repetition is cancelled, about
        // 3.1 s after start with a 0.1 s delay and 0.2 s interval.
        if (switchCount4 > clound.Length - 1)
        {
            switchCount4 = 0;
            count4++;
            if (count4 == 4)
            {
                CancelInvoke("cloundMethod");
            }
            return;
        }
        if (switchCount4 == 0)
        {
            clound[clound.Length - 1].SetActive(false);
            clound[switchCount4].SetActive(true);
            switchCount4++;
            return;
        }
        clound[switchCount4 - 1].SetActive(false);
        clound[switchCount4].SetActive(true);
        switchCount4++;
    }

    /// <summary>
    /// 蛇睡觉
    /// </summary>
    public void snakeSleepMethod()
    {
        if (switchCount3 > snakeSleep.Length - 1)
        {
            switchCount3 = 0;
            // Cancels after one pass. The last frame stays active, because only the next run's
            // first step hides it.
            CancelInvoke("snakeSleepMethod");
            return;
        }
        if (switchCount3 == 0)
        {
            snakeSleep[snakeSleep.Length - 1].SetActive(false);
            snakeSleep[switchCount3].SetActive(true);
            switchCount3++;
            return;
        }
        snakeSleep[switchCount3 - 1].SetActive(false);
        snakeSleep[switchCount3].SetActive(true);
        switchCount3++;
    }

    public void allFalse(GameObject[] gos)
    {
        // Deactivates every object in the array. There is no null check on the array or its
        // elements.
        foreach (var go in gos)
        {
            go.SetActive(false);
        }
    }

    public void switchSprit(GameObject[] gos, string methodName, float intervalTime)
    {
        // Only methodName and intervalTime are used. The named method steps its own array field,
        // with the first call 0.1 s from now.
        InvokeRepeating(methodName, 0.1f, intervalTime);
    }
}
