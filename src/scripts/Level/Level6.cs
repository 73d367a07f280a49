/*
 * Runs one Unity game level: looping sprite-frame animations plus timed DOTween sequences that
 * play out the result of each player action. Start begins several frame loops through switchSprit,
 * which uses InvokeRepeating to call a cycle method by name at a fixed interval. Each cycle method
 * steps its own counter through one GameObject array. Each public action method builds a paused
 * sequence of timed callbacks that show, hide, move and spin scene objects and call Failed,
 * Success or GetAchieve. While animing is true the sequence is queued behind mainSeq; otherwise
 * mainSeq is killed and the sequence plays at once.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// A whole frame animation is removed from view by hiding the parent of its frame 0, as the action
/// methods do, so the frames of one array are expected to sit under that parent.
/// </summary>
public class Level6 : LevelBase
{
    /// <summary>
    /// Frame arrays like this one are stepped by a cycle method: each tick hides the previously
    /// shown element and shows the next one.
    /// </summary>
    public GameObject[] wukongTornado;
    public GameObject go_Tra_WukongTornado;
    public GameObject[] monsterAmaze;
    public GameObject wukongFaint; //悟空晕倒
    public GameObject[] tornado1;
    public GameObject[] tornado2;
    public GameObject[] tornado3;
    public GameObject go_Tra_Tornado3;
    public GameObject[] monsterAttack;
    public GameObject monsterInit;
    public GameObject[] tornadoForWukong;
    public Image iamge_GetYasuo;
    public GameObject windWall;
    public GameObject[] yasuo;
    public GameObject masterStand;
    public GameObject masterFlute;
    public Image monsterClick;
    public Image mountClick;
    public GameObject[] monsterOnMount;
    public GameObject pig;
    public GameObject image_FlyBead;
    public GameObject image_FlyFlute;
    public GameObject image_FlyBuddha;
    public GameObject cage;
    public GameObject godHit;
    public GameObject godAway;
    public GameObject[] tornadoForAll;
    /// <summary>
    /// Sequence that a new action is queued behind while animing is true; when animing is false it
    /// is killed before the action plays.
    /// </summary>
    Sequence mainSeq;
    bool animing;
    Window_Bag windowBag;
    /// <summary>
    /// The four loops use slightly different intervals (0.2, 0.18, 0.21 and 0.22 seconds), so their
    /// frames do not change on the same ticks.
    /// </summary>
    private void Start()
    {
        switchSprit(wukongTornado, "wukongTornadoMethod", 0.2f);
        switchSprit(tornado1, "tornado1Method", 0.18f);
        switchSprit(tornado2, "tornado2Method", 0.21f);
        switchSprit(tornado3, "tornado3Method", 0.22f);
        SoundManager.Instance.PlayEffect(SoundName.effect_windScene, true);
    }

    /// <summary>
    /// Counters belong to whichever cycle method's code reads them, not to the method they are
    /// declared above: this one is read by tornado1Method, and switchCount3 by tornado3Method.
    /// </summary>
    int switchCount;
    /// <summary>
    /// Outcome where the bead is thrown at the tornado holding Wukong: the level is failed and
    /// Wukong is blown away. Callbacks run at 0, 0.3, 1.5, 3.3 and 4.8 seconds after play.
    /// </summary>
    public void savaWukong()
    {
        var tweener = DOTween.Sequence()
            .AppendCallback(() =>
            {
                // Failed is called here and again in the next callback with the same arguments.
                Failed(0, 0, 7);
                GetAchieve(2);
                // The bead image flies to frame 0 of the tornado in 0.3 seconds, matching the
                // interval before it is hidden.
                image_FlyBead.transform.DOMove(wukongTornado[0].transform.position, 0.3f);
            }).AppendInterval(0.3f).AppendCallback(() =>
            {
                image_FlyBead.SetActive(false);
                monsterInit.SetActive(false);
                go_Tra_WukongTornado.SetActive(false);
                wukongFaint.SetActive(true);
                Failed(0, 0, 7);
                // Starts a new repeating loop; within this class only monsterOnMountMethod stops
                // its own loop, so this one keeps ticking after its parent is hidden at 1.5
                // seconds.
                switchSprit(monsterAmaze, "monsterAmazeMethod", 0.3f);
            }).AppendInterval(1.2f).AppendCallback(() =>
            {
                monsterAmaze[0].transform.parent.gameObject.SetActive(false);
                SoundManager.Instance.PlayEffectDelay(SoundName.effect_flute, 0.5f, 1);
                switchSprit(monsterAttack, "monsterAttackMethod", 0.3f);
            }).AppendInterval(1.8f).AppendCallback(() =>
            {
                monsterAttack[0].transform.parent.gameObject.SetActive(false);
                monsterInit.SetActive(true);
                wukongTornado[0].transform.parent.gameObject.SetActive(false);
                switchSprit(tornadoForWukong, "tornadoForWukongMethod", 0.3f);
                SoundManager.Instance.PlayEffect(SoundName.effect_wind2, 1);
                // The tornado container slides to local x -1300 over 3 seconds at constant speed;
                // Wukong is picked up 1.5 seconds into this move.
                tornadoForWukong[0].transform.parent.DOLocalMoveX(-1300, 3f)
                    .SetEase(Ease.Linear); //龙卷风来
            }).AppendInterval(1.5f) //龙卷风吸走悟空
            .AppendCallback(() =>
            {
                wukongFaint.transform.DOLocalMoveX(-600, 4f);
                wukongFaint.transform.DOLocalMoveY(700, 8f);
                SoundManager.Instance.PlayEffect(SoundName.effect_dead, 1);
                // Wukong's x motion and spin last 4 seconds, while the rise to y 700 takes 8, so
                // he keeps climbing after the spin ends; 2880 degrees added on the local axis is 8
                // full turns.
                wukongFaint.transform.DORotate(new Vector3(0, 0, 2880), 4f, RotateMode.LocalAxisAdd).SetEase(Ease.Linear);
            }).SetAutoKill(false).Pause();
        // SetAutoKill(false).Pause() above keep the sequence alive and stopped, so it only starts
        // in one of these two branches.
        if (animing)
        {
            UIRoot.Instance.m_LoadingBG.raycastTarget = true;
            m_WindowGame.m_PointerTrans.DOPause();
            // While another animation runs, the loading background is made a raycast target, the
            // pointer tween is paused, and this sequence is started by a callback appended to the
            // end of mainSeq.
            mainSeq.AppendCallback(() => { tweener.Play(); });
        }
        else
        {
            mainSeq.Kill();
            tweener.Play();
        }
    }

    /// <summary>
    /// Master plays the flute: the sound starts at once, at 1 second the Yasuo frames start and
    /// iamge_GetYasuo takes raycasts, and at 2.2 seconds the flute pose is swapped for the standing
    /// pose.
    /// </summary>
    public void masterFluting()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_flute, 1);

        var tweener = DOTween.Sequence().AppendInterval(1).AppendCallback(() =>
        {
            iamge_GetYasuo.raycastTarget = true;
            switchSprit(yasuo, "yasuoMethod", 0.3f);
        }).AppendInterval(1.2f).AppendCallback(() =>
        {
            masterFlute.SetActive(false);
            masterStand.SetActive(true);
        }).SetAutoKill(false).Pause();
        if (animing)
        {
            UIRoot.Instance.m_LoadingBG.raycastTarget = true;
            m_WindowGame.m_PointerTrans.DOPause();
            mainSeq.AppendCallback(() => { tweener.Play(); });
        }
        else
        {
            mainSeq.Kill();
            tweener.Play();
        }
    }

    /// <summary>
    /// Wind-wall outcome. At 0.22 seconds the wall rises to local y 990 over 2 seconds; at 0.62
    /// Wukong drops out of his tornado; at 1.02 Yasuo, two tornadoes and the idle monster are
    /// hidden; at 2.22 the mount becomes clickable.
    /// </summary>
    public void clickWind()
    {
        var tweener = DOTween.Sequence().AppendInterval(0.22f).AppendCallback(() =>
        {
            windWall.SetActive(true);
            SoundManager.Instance.PlayEffect(SoundName.effect_yasuoW, 1);
            windWall.transform.DOLocalMoveY(990f, 2f).SetEase(Ease.Linear);
        }).AppendInterval(0.4f).AppendCallback(() =>
        {
            wukongTornado[0].transform.parent.gameObject.SetActive(false);
            wukongFaint.SetActive(true);
        }).AppendInterval(0.4f).AppendCallback(() =>
        {
            yasuo[0].transform.parent.gameObject.SetActive(false);
            tornado1[0].transform.parent.gameObject.SetActive(false);
            tornado2[0].transform.parent.gameObject.SetActive(false);
            monsterInit.SetActive(false);

            monsterOnMount[0].SetActive(true);
            // The monster becomes clickable 1.2 seconds before the mount does.
            monsterClick.raycastTarget = true;

            // The looping wind sound started in Start is meant to end here, as the tornadoes are
            // gone.
            SoundManager.Instance.StopEffectLoop();
        }).AppendInterval(1.2f).AppendCallback(() => { mountClick.raycastTarget = true; })
            .SetAutoKill(false).Pause();
        if (animing)
        {
            UIRoot.Instance.m_LoadingBG.raycastTarget = true;
            m_WindowGame.m_PointerTrans.DOPause();
            mainSeq.AppendCallback(() => { tweener.Play(); });
        }
        else
        {
            mainSeq.Kill();
            tweener.Play();
        }
    }

    /// <summary>
    /// Clicking the monster fails the level: it plays its mount animation, then a tornado sweeps in
    /// and carries off Wukong, the master and the pig.
    /// </summary>
    public void clickMonster()
    {
        var tweener = DOTween.Sequence().AppendCallback(() =>
        {
            Failed(0, 0, 6);
            GetAchieve(1);
            // monsterOnMountMethod cancels its own loop after two passes, so this animation does
            // not repeat forever; the callback at 1.5 seconds then resets it to frame 0.
            switchSprit(monsterOnMount, "monsterOnMountMethod", 0.3f);
            SoundManager.Instance.PlayEffect(SoundName.effect_flute, 1);
        }).AppendInterval(1.5f).AppendCallback(() =>
        {
            monsterOnMount[1].SetActive(false);
            monsterOnMount[0].SetActive(true);
            switchSprit(tornadoForAll, "tornadoForAllMethod", 0.3f);
            SoundManager.Instance.PlayEffect(SoundName.effect_wind2, 1);
            // This tornado travels further than the one in savaWukong, to local x -1500 over 3
            // seconds.
            tornadoForAll[0].transform.parent.DOLocalMoveX(-1500, 3f)
                .SetEase(Ease.Linear); //龙卷风来
        }).AppendInterval(1.5f)
            .AppendCallback(() =>
            {
                SoundManager.Instance.PlayEffect(SoundName.effect_dead, 1);
                wukongFaint.transform.DOLocalMoveX(-600, 4f);
                wukongFaint.transform.DOLocalMoveY(700, 8f);
                wukongFaint.transform.DORotate(new Vector3(0, 0, 2880), 4f, RotateMode.LocalAxisAdd).SetEase(Ease.Linear);
                // The master is moved through its grandparent, so every object under that
                // transform travels with it; 5760 degrees over 6 seconds is 16 turns.
                masterStand.transform.parent.parent.DOLocalMoveX(-700, 7f);
                masterStand.transform.parent.parent.DOLocalMoveY(0, 4f);
                masterStand.transform.parent.parent
                    .DORotate(new Vector3(0, 0, 5760), 6f, RotateMode.LocalAxisAdd).SetEase(Ease.Linear);
                pig.transform.DOLocalMoveX(-400, 6f);
                pig.transform.DOLocalMoveY(360, 4f);
                pig.transform.DORotate(new Vector3(0, 0, 2880), 4f, RotateMode.LocalAxisAdd).SetEase(Ease.Linear);
            }).SetAutoKill(false).Pause();
        if (animing)
        {
            UIRoot.Instance.m_LoadingBG.raycastTarget = true;
            m_WindowGame.m_PointerTrans.DOPause();
            mainSeq.AppendCallback(() => { tweener.Play(); });
        }
        else
        {
            mainSeq.Kill();
            tweener.Play();
        }
    }

    /// <summary>
    /// Success outcome: the Buddha image flies to the monster in 0.3 seconds; at 0.4 seconds the
    /// hit shows and the monster and cage vanish; at 1.2 seconds the hit image is swapped for the
    /// departing god.
    /// </summary>
    public void summonGod()
    {
        var tweener = DOTween.Sequence().AppendCallback(() =>
        {
            Success(1, 1, 3);
            GetAchieve(0);
            image_FlyBuddha.transform.DOMove(monsterOnMount[0].transform.position, 0.3f);
        }).AppendInterval(0.4f).AppendCallback(() =>
        {
            image_FlyBuddha.SetActive(false);
            godHit.SetActive(true);
            monsterOnMount[0].SetActive(false);
            SoundManager.Instance.PlayEffect(SoundName.effect_hit, 1);
            cage.SetActive(false);
        }).AppendInterval(0.8f).AppendCallback(() =>
        {
            godHit.SetActive(false);
            godAway.SetActive(true);
        }).SetAutoKill(false).Pause();
        if (animing)
        {
            UIRoot.Instance.m_LoadingBG.raycastTarget = true;
            m_WindowGame.m_PointerTrans.DOPause();
            mainSeq.AppendCallback(() => { tweener.Play(); });
        }
        else
        {
            mainSeq.Kill();
            tweener.Play();
        }
    }

    /// <summary>
    /// The bead flies to tornado3's first frame in 0.3 seconds, then the bead and the tornado3
    /// container are both hidden.
    /// </summary>
    public void clickTornado()
    {
        var tweener = DOTween.Sequence().AppendCallback(() =>
        {
            image_FlyBead.transform.DOMove(tornado3[0].transform.position, 0.3f);
        }).AppendInterval(0.3f).AppendCallback(() =>
        {
            image_FlyBead.SetActive(false);
            go_Tra_Tornado3.SetActive(false);
        }).SetAutoKill(false).Pause();
        if (animing)
        {
            UIRoot.Instance.m_LoadingBG.raycastTarget = true;
            m_WindowGame.m_PointerTrans.DOPause();
            mainSeq.AppendCallback(() => { tweener.Play(); });
        }
        else
        {
            mainSeq.Kill();
            tweener.Play();
        }
    }

    int switchCount2;

    /// <summary>
    /// For an array of n frames one cycle takes n + 1 ticks. With 3 frames: counter 0 hides [2] and
    /// shows [0]; 1 hides [0] and shows [1]; 2 hides [1] and shows [2]; 3 only resets to 0, so the
    /// last frame stays up for two ticks.
    /// </summary>
    public void tornado1Method()
    {
        // With an empty array the bound is -1, so every tick just resets the counter and nothing
        // is shown or indexed.
        if (switchCount > tornado1.Length - 1)
        {
            switchCount = 0;
            return;
        }

        // The wrap-around step hides the last frame, which is still shown from the previous cycle.
        if (switchCount == 0)
        {
            tornado1[tornado1.Length - 1].SetActive(false);
            tornado1[switchCount].SetActive(true);
            switchCount++;
            return;
        }

        tornado1[switchCount - 1].SetActive(false);
        tornado1[switchCount].SetActive(true);
        switchCount++;
    }

    int switchCount3;

    /// <summary>
    /// Same stepping as tornado1Method, using switchCount2.
    /// </summary>
    public void tornado2Method()
    {
        if (switchCount2 > tornado2.Length - 1)
        {
            switchCount2 = 0;
            return;
        }

        if (switchCount2 == 0)
        {
            tornado2[tornado2.Length - 1].SetActive(false);
            tornado2[switchCount2].SetActive(true);
            switchCount2++;
            return;
        }

        tornado2[switchCount2 - 1].SetActive(false);
        tornado2[switchCount2].SetActive(true);
        switchCount2++;
    }

    int switchCount4;

    /// <summary>
    /// Same stepping, using switchCount3.
    /// </summary>
    public void tornado3Method()
    {
        if (switchCount3 > tornado3.Length - 1)
        {
            switchCount3 = 0;
            return;
        }

        if (switchCount3 == 0)
        {
            tornado3[tornado3.Length - 1].SetActive(false);
            tornado3[switchCount3].SetActive(true);
            switchCount3++;
            return;
        }

        tornado3[switchCount3 - 1].SetActive(false);
        tornado3[switchCount3].SetActive(true);
        switchCount3++;
    }

    int switchCount5;

    /// <summary>
    /// Same stepping, using switchCount4.
    /// </summary>
    public void wukongTornadoMethod()
    {
        if (switchCount4 > wukongTornado.Length - 1)
        {
            switchCount4 = 0;
            return;
        }

        if (switchCount4 == 0)
        {
            wukongTornado[wukongTornado.Length - 1].SetActive(false);
            wukongTornado[switchCount4].SetActive(true);
            switchCount4++;
            return;
        }

        wukongTornado[switchCount4 - 1].SetActive(false);
        wukongTornado[switchCount4].SetActive(true);
        switchCount4++;
    }

    int switchCount6;

    /// <summary>
    /// Same stepping, using switchCount5.
    /// </summary>
    public void monsterAttackMethod()
    {
        if (switchCount5 > monsterAttack.Length - 1)
        {
            switchCount5 = 0;
            return;
        }

        if (switchCount5 == 0)
        {
            monsterAttack[monsterAttack.Length - 1].SetActive(false);
            monsterAttack[switchCount5].SetActive(true);
            switchCount5++;
            return;
        }

        monsterAttack[switchCount5 - 1].SetActive(false);
        monsterAttack[switchCount5].SetActive(true);
        switchCount5++;
    }

    int switchCount7;

    /// <summary>
    /// Same stepping, using switchCount6.
    /// </summary>
    public void monsterAmazeMethod()
    {
        if (switchCount6 > monsterAmaze.Length - 1)
        {
            switchCount6 = 0;
            return;
        }

        if (switchCount6 == 0)
        {
            monsterAmaze[monsterAmaze.Length - 1].SetActive(false);
            monsterAmaze[switchCount6].SetActive(true);
            switchCount6++;
            return;
        }

        monsterAmaze[switchCount6 - 1].SetActive(false);
        monsterAmaze[switchCount6].SetActive(true);
        switchCount6++;
    }

    int switchCount8;

    /// <summary>
    /// Same stepping, using switchCount7.
    /// </summary>
    public void yasuoMethod()
    {
        if (switchCount7 > yasuo.Length - 1)
        {
            switchCount7 = 0;
            return;
        }

        if (switchCount7 == 0)
        {
            yasuo[yasuo.Length - 1].SetActive(false);
            yasuo[switchCount7].SetActive(true);
            switchCount7++;
            return;
        }

        yasuo[switchCount7 - 1].SetActive(false);
        yasuo[switchCount7].SetActive(true);
        switchCount7++;
    }

    int switchCount9;
    /// <summary>
    /// Number of completed passes of monsterOnMountMethod.
    /// </summary>
    int count;

    /// <summary>
    /// Same stepping, using switchCount8, except that it stops itself after its second full pass.
    /// </summary>
    public void monsterOnMountMethod()
    {
        if (switchCount8 > monsterOnMount.Length - 1)
        {
            switchCount8 = 0;
            // count reaches 2 on the second wrap-around, and CancelInvoke stops further calls; the
            // last frame stays shown until clickMonster resets it.
            count++;
            if (count == 2)
                CancelInvoke("monsterOnMountMethod");
            return;
        }

        if (switchCount8 == 0)
        {
            monsterOnMount[monsterOnMount.Length - 1].SetActive(false);
            monsterOnMount[switchCount8].SetActive(true);
            switchCount8++;
            return;
        }

        monsterOnMount[switchCount8 - 1].SetActive(false);
        monsterOnMount[switchCount8].SetActive(true);
        switchCount8++;
    }

    int switchCount10;

    /// <summary>
    /// Same stepping, using switchCount9.
    /// </summary>
    public void tornadoForWukongMethod()
    {
        if (switchCount9 > tornadoForWukong.Length - 1)
        {
            switchCount9 = 0;
            return;
        }

        if (switchCount9 == 0)
        {
            tornadoForWukong[tornadoForWukong.Length - 1].SetActive(false);
            tornadoForWukong[switchCount9].SetActive(true);
            switchCount9++;
            return;
        }

        tornadoForWukong[switchCount9 - 1].SetActive(false);
        tornadoForWukong[switchCount9].SetActive(true);
        switchCount9++;
    }

    int switchCount11;

    /// <summary>
    /// Same stepping, using switchCount10.
    /// </summary>
    public void tornadoForAllMethod()
    {
        if (switchCount10 > tornadoForAll.Length - 1)
        {
            switchCount10 = 0;
            return;
        }

        if (switchCount10 == 0)
        {
            tornadoForAll[tornadoForAll.Length - 1].SetActive(false);
            tornadoForAll[switchCount10].SetActive(true);
            switchCount10++;
            return;
        }

        tornadoForAll[switchCount10 - 1].SetActive(false);
        tornadoForAll[switchCount10].SetActive(true);
        switchCount10++;
    }

    /// <summary>
    /// Starts the named cycle method at once (delay 0) and repeats it every intervalTime seconds;
    /// the name must match a method on this component.
    /// </summary>
    public void switchSprit(GameObject[] gos, string methodName, float intervalTime)
    {
        InvokeRepeating(methodName, 0, intervalTime);
    }
}
