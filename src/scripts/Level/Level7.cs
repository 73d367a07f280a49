/*
 * Drives one level's scene through DOTween animations. setCircle1, setCircle2 and setCircle3 put
 * the wukong, horse and pig circles into the next free slot, in the order they are called. clickGo
 * then builds an outcome sequence that depends on how many circles were placed and whether the pig
 * came third. Pick order is shared state: peopleConunt both counts placements and indexes
 * circlePoint, and the BeforeIsSelectFace/IsSelectFace pair carries the previous pick's faces
 * forward to the next setCircle call. Every outcome, and every hitSha method, builds a paused
 * Sequence and either queues it behind mainSeq or kills mainSeq and plays it at once, as animing
 * decides. Flip-book sprite effects run through switchSprit, which repeatedly invokes a
 * frame-cycle method by name.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// m_OperationDic, m_StepNow, m_WindowGame, Failed, Success and GetAchieve are inherited members,
/// used here without being declared.
/// </summary>
public class Level7 : LevelBase
{
    /// <summary>
    /// While animing is true, a new outcome sequence is appended to the end of mainSeq so it starts
    /// once mainSeq finishes; otherwise mainSeq is killed and the outcome plays immediately.
    /// </summary>
    Sequence mainSeq;
    bool animing;

    Window_Bag windowBag;
    /// <summary>
    /// switchCount through switchCount10 each hold the next frame index for one of the ten
    /// frame-cycle methods in the sprite region, one counter per array, so the cycles never disturb
    /// each other.
    /// </summary>
    int switchCount = 0;
    int switchCount2 = 0;
    int switchCount3 = 0;
    int switchCount4 = 0;
    int switchCount5 = 0;
    int switchCount6 = 0;
    int switchCount7 = 0;
    int switchCount8 = 0;
    int switchCount9 = 0;
    int switchCount10 = 0;
    int switchCount11 = 0;

    int count = 0;

    public GameObject shaStand;
    public GameObject shaFaint1;
    public GameObject shaFaint2;
    public GameObject spray;

    public GameObject pig1;
    public GameObject Wukong1;
    public GameObject horse1;

    bool isHit = false;

    /// <summary>
    /// Number of circles placed so far, and also the circlePoint index of the next free slot: the
    /// first setCircle call uses circlePoint[0], the second circlePoint[1], and so on.
    /// </summary>
    int peopleConunt = 0;
    public GameObject masterCircleZero;
    public GameObject wukongCircleZero;
    public GameObject horseCircleZero;
    public GameObject pigCircleZero;
    public GameObject[] masterRun;

    public GameObject masterFaceZero;
    public GameObject horseFaceZero;
    public GameObject wukongFaceZero;
    public GameObject pigFaceZero;

    public GameObject masterFaceOne;
    public GameObject horseFaceOne;
    public GameObject wukongFaceOne;
    public GameObject pigFaceOne;

    public GameObject[] circlePoint;

    /// <summary>
    /// Face pair of the most recent pick. The next setCircle call hides BeforeIsSelectFace and
    /// shows IsSelectFace, so a character's face changes only once someone is picked after it.
    /// </summary>
    GameObject BeforeIsSelectFace;
    GameObject IsSelectFace;

    GameObject IsSelect;
    GameObject IsSelectCircle;

    public GameObject wukongTail;
    public GameObject horseTail;
    public GameObject shaCurse;

    public GameObject pigEarRight;
    public GameObject pigEarLeft;
    public GameObject pigEarRightMid;
    public GameObject pigEarLeftMid;

    public GameObject[] shaHelp;
    public GameObject masterFaceTwo;
    public GameObject horseFaceTwo;
    public GameObject wukongFaceTwo;
    public GameObject pigFaceTwo;

    /// <summary>
    /// Set only by setCircle3 when the pig is placed as the third circle (peopleConunt == 2 at that
    /// moment); clickGo reads it to choose between the success and the sinking sequences.
    /// </summary>
    bool isLastPig = false;

    public GameObject[] shaGrasp1;
    public GameObject allSpray;

    public GameObject masterHandLeft;
    public GameObject masterHandRigth;
    public GameObject clound;

    public Transform[] soulPoint;
    public GameObject[] wukongSoul;
    public GameObject[] masterSoul;
    public GameObject[] pigSoul;
    public GameObject[] shaSoul;
    public GameObject[] horseSoul;
    public GameObject[] soul;
    public GameObject[] shaGrasp2;

    public GameObject lastSuccess;

    /// <summary>
    /// Seeds the face pair with the master's faces, so the very first setCircle call swaps the
    /// master's face rather than any character's.
    /// </summary>
    void Start()
    {
        BeforeIsSelectFace = masterFaceZero;
        IsSelectFace = masterFaceOne;
        // A single linear drift to local X -736 over 45 seconds, started once and not looped.
        clound.transform.DOLocalMoveX(-736f,45f).SetEase(Ease.Linear);
    }
    /// <summary>
    /// Places the wukong circle and its tail on the next slot. Example: as the first pick,
    /// peopleConunt is 0, so both go to circlePoint[0], the master's faces swap, and peopleConunt
    /// becomes 1.
    /// </summary>
    public void setCircle1()
    {
        // If the horse circle is already recorded in m_OperationDic and fewer than two circles are
        // placed, the step advances to 3; this only holds when wukong and horse fill the first two
        // slots.
        if (m_OperationDic.ContainsKey("setCircle2") && peopleConunt < 2)
        {
            m_StepNow = 3;
        }
        wukongCircleZero.SetActive(true);
        // Hides and shows the previous pick's faces before overwriting the pair; reversing these
        // steps would swap this character's own faces instead.
        BeforeIsSelectFace.SetActive(false);
        IsSelectFace.SetActive(true);
        BeforeIsSelectFace = this.wukongFaceZero;
        IsSelectFace = this.wukongFaceOne;
        // The tail is moved to the same slot point as the circle so the two stay together.
        wukongCircleZero.transform.position = circlePoint[peopleConunt].transform.position;
        wukongTail.transform.position = circlePoint[peopleConunt].transform.position;
        wukongTail.SetActive(true);
        // Incremented last, so the slot read above is the one that was free before this call.
        peopleConunt = peopleConunt + 1;
    }
    /// <summary>
    /// Mirror of setCircle1 for the horse: same slot, face and tail handling, and the same step-3
    /// test with the wukong key.
    /// </summary>
    public void setCircle2()
    {
        if (m_OperationDic.ContainsKey("setCircle1") && peopleConunt < 2)
        {
            m_StepNow = 3;
        }
        horseCircleZero.SetActive(true);
        BeforeIsSelectFace.SetActive(false);
        IsSelectFace.SetActive(true);
        BeforeIsSelectFace = this.horseFaceZero;
        IsSelectFace = this.horseFaceOne;
        horseCircleZero.transform.position = circlePoint[peopleConunt].transform.position;
        horseTail.transform.position = circlePoint[peopleConunt].transform.position;
        horseTail.SetActive(true);
        peopleConunt = peopleConunt + 1;
    }
    public void setCircle3()
    {
        if (m_StepNow == 4)
        {
            m_StepNow = 4;
        }
        // With two circles already placed the pig becomes the third, so the mid ears are hidden,
        // the side ears shown, and isLastPig is set for clickGo.
        if (peopleConunt == 2)
        {
            isLastPig = true;
            pigEarLeftMid.SetActive(false);
            pigEarRightMid.SetActive(false);
            pigEarRight.SetActive(true);
            pigEarLeft.SetActive(true);
        }
        // The pig gets no tail object, unlike wukong and the horse; only its circle is moved to
        // the slot.
        pigCircleZero.SetActive(true);
        BeforeIsSelectFace.SetActive(false);
        IsSelectFace.SetActive(true);
        BeforeIsSelectFace = this.pigFaceZero;
        IsSelectFace = this.pigFaceOne;
        pigCircleZero.transform.position = circlePoint[peopleConunt].transform.position;
        peopleConunt = peopleConunt + 1;
    }

    /// <summary>
    /// Builds one paused, non-auto-killed outcome sequence based on peopleConunt (0, 1 to 2, or 3
    /// split by isLastPig), then runs it through the animing switch at the end.
    /// </summary>
    public void clickGo()
    {
        Sequence tweener = null;
        // No circle placed: the master's circle glides to local X 145 over 3 seconds, the sha help
        // frames start at 1.5 s, and at 3 s the circle is hidden and the running master frames
        // take over.
        if (peopleConunt == 0)
        {
            tweener = DOTween.Sequence()
           .AppendCallback(() =>
           {
               // The failure call comes first in the sequence, so it fires as soon as the sequence
               // plays.
               Failed(0, 0, 5.5f);
               masterCircleZero.transform.parent.DOLocalMoveX(0 + 145, 3f).SetEase(Ease.Linear);
               // Four 0.75 s yoyo loops last 3 s, matching the 3 s glide; an even loop count
               // brings the hands back to their starting rotation.
               masterHandLeft.transform.DORotate(new Vector3(0, 0, 0 + 8), 0.75f).SetLoops(4, LoopType.Yoyo); ;
               masterHandRigth.transform.DORotate(new Vector3(0, 0, 0 - 8), 0.75f).SetLoops(4, LoopType.Yoyo);
           })
            .AppendInterval(1.5f)
            .AppendCallback(() =>
            {
                shaStand.SetActive(false);
                switchSprit(shaHelp, "shaHelpMethod", 0.2f);
            })
            .AppendInterval(1.5f)
            .AppendCallback(() =>
            {
                masterCircleZero.SetActive(false);
                SoundManager.Instance.PlayEffect(SoundName.effect_masterSuccess);
                switchSprit(masterRun, "masterRunMethod", 0.2f);
                // The running master moves to local X 450 over 4 s with DOTween's default ease,
                // since none is set here.
                masterRun[0].transform.parent.DOLocalMoveX(0 + 450, 4f);

            }).Pause().SetAutoKill(false);
        }
        else if (peopleConunt < 3)
        {
            tweener = DOTween.Sequence()
           .AppendCallback(() =>
           {
               Failed(0, 0, 3f);
               masterFaceZero.transform.parent.parent.DOLocalMoveX(0 + 145, 3f).SetEase(Ease.Linear);
               // Seven 0.75 s loops run 5.25 s, past the 3 s glide; with an odd count the hands
               // stop at the ±8 degree target rather than at rest.
               masterHandLeft.transform.DORotate(new Vector3(0, 0, 0 + 8), 0.75f).SetLoops(7, LoopType.Yoyo); ;
               masterHandRigth.transform.DORotate(new Vector3(0, 0, 0 - 8), 0.75f).SetLoops(7, LoopType.Yoyo);
           })
            .AppendInterval(1.5f)
            .AppendCallback(() =>
            {
                shaStand.SetActive(false);
                switchSprit(shaHelp, "shaHelpMethod", 0.2f);
            }).Pause().SetAutoKill(false);

        }
        else if (peopleConunt == 3)
        {
            // All three placed with the pig last: the success path. The other three-circle order
            // falls through to the sinking sequence below.
            if (isLastPig)
            {
                tweener = DOTween.Sequence()//猪八戒进入时执行的方法
               .AppendCallback(() =>
               {
                   Success(1, 1, 7f);
                   GetAchieve(0);
                   // Moves to local X 0 over 1.5 s; two 0.75 s hand loops fill the same 1.5 s and
                   // end back at rest.
                   masterFaceZero.transform.parent.parent.DOLocalMoveX(0, 1.5f).SetEase(Ease.Linear);
                   masterHandLeft.transform.DORotate(new Vector3(0, 0, 0 + 8), 0.75f).SetLoops(2, LoopType.Yoyo); ;
                   masterHandRigth.transform.DORotate(new Vector3(0, 0, 0 - 8), 0.75f).SetLoops(2, LoopType.Yoyo);
               })
                .AppendInterval(1.5f)
                .AppendCallback(() =>
                {
                    shaStand.SetActive(false);
                    shaGrasp2[0].SetActive(true);
                    // One loop is a single pass, so the grasp parent simply moves down to local Y
                    // -100 over 1 s.
                    shaGrasp2[0].transform.parent.DOLocalMoveY(-100f, 1.0f).SetLoops(1, LoopType.Yoyo);
                }).AppendInterval(1.0f)
                .AppendCallback(() =>
                {
                    shaGrasp2[0].SetActive(true);
                    // Reparenting with worldPositionStays false keeps local values, so the
                    // position is set right after to snap the grasp onto the third slot, which
                    // then carries it along.
                    shaGrasp2[0].transform.SetParent(circlePoint[2].transform, false);
                    shaGrasp2[0].transform.position = circlePoint[2].transform.position;
                    masterCircleZero.transform.parent.DORotate(new Vector3(0, 0, 0 - 2), 0.5f);
                })
                .AppendInterval(0.5f)
                .AppendCallback(() =>
                {
                    // Three 0.5 s yoyo loops last 1.5 s, matching the interval after them; the odd
                    // count leaves the boat tilted at +2 degrees.
                    masterCircleZero.transform.parent.DORotate(new Vector3(0, 0, 0 + 2), 0.5f).SetLoops(3, LoopType.Yoyo).SetEase(Ease.Linear);
                })
                .AppendInterval(1.5f)
                .AppendCallback(() =>
                {
                    // This 0.8 s tilt is still running when the next step starts 0.2 s later.
                    masterCircleZero.transform.parent.DORotate(new Vector3(0, 0, 0 - 3), 0.8f).SetEase(Ease.Linear);
                })
                .AppendInterval(0.2f)
                .AppendCallback(() =>
                {
                    masterFaceZero.transform.parent.parent.DOLocalMoveX(0 + 145, 1.5f).SetEase(Ease.Linear);
                    masterHandLeft.transform.DORotate(new Vector3(0, 0, 0 + 8), 0.75f).SetLoops(2, LoopType.Yoyo); ;
                    masterHandRigth.transform.DORotate(new Vector3(0, 0, 0 - 8), 0.75f).SetLoops(2, LoopType.Yoyo);
                })
                .AppendInterval(1.5f)
                .AppendCallback(() =>
                {
                    // Hides the whole master group and replaces it with lastSuccess for the final
                    // exit.
                    masterFaceZero.transform.parent.parent.gameObject.SetActive(false);
                    lastSuccess.SetActive(true);
                    lastSuccess.transform.DOLocalMoveX(0 + 400, 1.2f).SetEase(Ease.Linear);
                    // Four 0.3 s yoyo loops bounce Y to 460 and back over 1.2 s, matching the 1.2
                    // s X move, and end at the start height.
                    lastSuccess.transform.DOLocalMoveY(0 + 460, 0.3f).SetLoops(4, LoopType.Yoyo);
                })
                .Pause().SetAutoKill(false);
            }
            else
            {
                // Three placed but the pig not last: the grasp shakes the boat, every face
                // switches to its third variant, the circles sink, and five souls rise from
                // soulPoint[0].
                tweener = DOTween.Sequence()
               .AppendCallback(() =>
               {
                   Failed(0, 0, 8);
                   GetAchieve(2);
                   masterFaceZero.transform.parent.parent.DOLocalMoveX(0, 1.5f).SetEase(Ease.Linear);
                   masterHandLeft.transform.DORotate(new Vector3(0, 0, 0 + 8), 0.75f).SetLoops(2, LoopType.Yoyo); ;
                   masterHandRigth.transform.DORotate(new Vector3(0, 0, 0 - 8), 0.75f).SetLoops(2, LoopType.Yoyo);
               })
                .AppendInterval(1.5f)
                .AppendCallback(() =>
                {
                    shaStand.SetActive(false);
                    shaGrasp1[0].SetActive(true);
                    // As in the success path, one loop means a single 1 s move down to local Y
                    // -115.
                    shaGrasp1[0].transform.parent.DOLocalMoveY(-115f, 1.0f).SetLoops(1, LoopType.Yoyo);
                }).AppendInterval(1.0f)
                .AppendCallback(() =>
                {
                    shaGrasp1[0].transform.parent.DOLocalMoveY(-123f, 1f).SetLoops(1, LoopType.Yoyo);
                    // Both Y tweens start on the same transform at once; five 0.5 s yoyo loops
                    // give 2.5 s of bobbing while the grasp tilts to -15 degrees.
                    shaGrasp1[0].transform.parent.DOLocalMoveY(-125f, 0.5f).SetLoops(5, LoopType.Yoyo);
                    shaGrasp1[0].transform.DORotate(new Vector3(0, 0, 0f - 15), 0.5f);
                    // Five 0.5 s loops make the boat bob for 2.5 s and, being odd, finish at local
                    // Y 370.
                    masterCircleZero.transform.parent.DOLocalMoveY(0 + 370f, 0.5f).SetLoops(5, LoopType.Yoyo);
                })
                .AppendInterval(0.5f)
                 .AppendCallback(() =>
                 {
                     // The next three steps alternate the grasp between +15 and -15 degrees every
                     // 0.5 s, then settle it at 0 over 0.25 s.
                     shaGrasp1[0].transform.DORotate(new Vector3(0, 0, 0 + 15), 0.5f);
                 })
                .AppendInterval(0.5f)
                 .AppendCallback(() =>
                 {
                     shaGrasp1[0].transform.DORotate(new Vector3(0, 0, 0 - 15), 0.5f);
                 })
                .AppendInterval(0.5f)
                 .AppendCallback(() =>
                 {
                     shaGrasp1[0].transform.DORotate(new Vector3(0, 0, 0 + 15), 0.5f);
                 })
                .AppendInterval(0.5f)
                .AppendCallback(() =>
                {
                    shaGrasp1[0].transform.DORotate(new Vector3(0, 0, 0), 0.25f);
                })
                .AppendInterval(0.2f)
                .AppendCallback(() =>
                {
                    wukongTail.SetActive(false);
                    horseTail.SetActive(false);
                    // The third face variants are only ever shown here, when the whole group
                    // sinks.
                    horseFaceTwo.SetActive(true);
                    wukongFaceTwo.SetActive(true);
                    pigFaceTwo.SetActive(true);
                    masterFaceTwo.SetActive(true);
                    shaGrasp1[0].transform.parent.DOLocalMoveY(-250f, 1f).SetEase(Ease.Linear);
                    // All four circles drop to local Y -624 over 2 s together; the next step fires
                    // after 1 s, halfway down.
                    masterCircleZero.transform.DOLocalMoveY(-624f, 2f).SetEase(Ease.Linear);
                    wukongCircleZero.transform.DOLocalMoveY(-624f, 2f).SetEase(Ease.Linear);
                    horseCircleZero.transform.DOLocalMoveY(-624f, 2f).SetEase(Ease.Linear);
                    pigCircleZero.transform.DOLocalMoveY(-624f, 2f).SetEase(Ease.Linear);
                })
                .AppendInterval(1f)
                .AppendCallback(() =>
                {
                    // Two sound effects are started in the same step, so they overlap.
                    SoundManager.Instance.PlayEffect(SoundName.effect_fallInWaterBig);
                    SoundManager.Instance.PlayEffect(SoundName.effect_dead);
                    shaGrasp1[0].transform.parent.gameObject.SetActive(false);
                    // SetParent keeps the world position by default, so the position is set
                    // explicitly to start the soul at soulPoint[0].
                    shaSoul[0].transform.parent.SetParent(soulPoint[0]);
                    shaSoul[0].transform.parent.position = soulPoint[0].transform.position;
                    switchSprit(shaSoul, "shaSoulMethod", 0.2f);
                    // The soul climbs to local Y 800 in 4 s while its X heads toward 10000 over 10
                    // s with an elastic ease-in, so the sideways drift stays small at first and
                    // then swings out.
                    shaSoul[0].transform.parent.DOLocalMoveY(800, 4f).SetEase(Ease.Linear);
                    shaSoul[0].transform.parent.DOLocalMoveX(10000, 10f).SetEase(Ease.InElastic);
                    allSpray.SetActive(true);
                    allSpray.transform.DOScaleY(0, 0);
                    allSpray.transform.DOScaleY(2.5f, 1f).SetLoops(2, LoopType.Yoyo);
                })
                .AppendInterval(0.2f)
                .AppendCallback(() =>
                {
                    // Pig, wukong, horse and master follow sha 0.2 s apart, each hiding its circle
                    // and releasing its soul the same way.
                    pigCircleZero.SetActive(false);
                    pigSoul[0].transform.parent.SetParent(soulPoint[0]);
                    pigSoul[0].transform.parent.position = soulPoint[0].transform.position;
                    switchSprit(pigSoul, "pigSoulMethod", 0.2f);
                    pigSoul[0].transform.parent.DOLocalMoveY(800, 4f).SetEase(Ease.Linear);
                    pigSoul[0].transform.parent.DOLocalMoveX(10000, 10f).SetEase(Ease.InElastic);
                })
                .AppendInterval(0.2f)
                .AppendCallback(() =>
                {
                    wukongCircleZero.SetActive(false);
                    wukongSoul[0].transform.parent.SetParent(soulPoint[0]);
                    wukongSoul[0].transform.parent.position = soulPoint[0].transform.position;
                    switchSprit(wukongSoul, "wukongSoulMethod", 0.2f);
                    wukongSoul[0].transform.parent.DOLocalMoveY(800, 4f).SetEase(Ease.Linear);
                    wukongSoul[0].transform.parent.DOLocalMoveX(10000, 10f).SetEase(Ease.InElastic);
                })
                .AppendInterval(0.2f)
                .AppendCallback(() =>
                {
                    horseCircleZero.SetActive(false);
                    horseSoul[0].transform.parent.SetParent(soulPoint[0]);
                    horseSoul[0].transform.parent.position = soulPoint[0].transform.position;
                    switchSprit(horseSoul, "horseSoulMethod", 0.2f);
                    horseSoul[0].transform.parent.DOLocalMoveY(800, 4f).SetEase(Ease.Linear);
                    horseSoul[0].transform.parent.DOLocalMoveX(10000, 10f).SetEase(Ease.InElastic);
                })
                .AppendInterval(0.2f)
                .AppendCallback(() =>
                {
                    masterCircleZero.SetActive(false);
                    masterSoul[0].transform.parent.SetParent(soulPoint[0]);
                    masterSoul[0].transform.parent.position = soulPoint[0].transform.position;
                    switchSprit(masterSoul, "masterSoulMethod", 0.2f);
                    masterSoul[0].transform.parent.DOLocalMoveY(800, 4f).SetEase(Ease.Linear);
                    masterSoul[0].transform.parent.DOLocalMoveX(10000, 10f).SetEase(Ease.InElastic);
                })
                .Pause().SetAutoKill(false);

            }
        }
        // Shared tail of every outcome builder: the sequence was built paused, so nothing plays
        // until one of these branches starts it.
        if (animing)
        {
            // Turns on raycastTarget on UIRoot's loading background, so that graphic can receive
            // UI raycasts, and pauses the pointer's tweens while the outcome waits behind mainSeq.
            UIRoot.Instance.m_LoadingBG.raycastTarget = true;
            m_WindowGame.m_PointerTrans.DOPause();
            mainSeq.AppendCallback(() => { tweener.Play(); });
        }
        else
        {
            // Killing mainSeq drops whatever it still had queued before the outcome starts.
            mainSeq.Kill();
            tweener.Play();
        }
    }

    #region 孙悟空
    /// <summary>
    /// Wukong version of the hit-sha sequence: the character spins in, hits sha twice, both fall
    /// into the water, and their souls rise from soulPoint[1]. The callbacks begin at 0, 1, 2.5,
    /// 3.5 and 4.5 s, and sha's soul follows 0.5 s later.
    /// </summary>
    public void hitSha1()
    {
        Sequence tweener = DOTween.Sequence()
        .AppendCallback(() =>
        {
            // Failure and achievement calls come first, at time 0 of the sequence.
            Failed(0, 0, 6.5f);
            GetAchieve(1);
            Wukong1.SetActive(true);
            // -11520 degrees with FastBeyond360 is 32 full turns over 20 s, which keeps the spin
            // going long after the 5 s sequence.
            Wukong1.transform.parent.DORotate(new Vector3(0, 0, 0 - 11520), 20f, RotateMode.FastBeyond360).SetEase(Ease.Linear);
            Wukong1.transform.parent.DOLocalMoveX(0 - 160, 1f).SetEase(Ease.Linear);
        })
        .AppendInterval(1f)
        .AppendCallback(() =>
        {
            // The arc points are local offsets: (-160, start Y), then (19, -64) with a quadratic
            // ease-in drop, then (60, 0), then (134, -240).
            Wukong1.transform.parent.DOLocalMoveX(0 + 19, 1.5f).SetEase(Ease.Linear);
            Wukong1.transform.parent.DOLocalMoveY(0 - 64, 1.5f).SetEase(Ease.InQuad);
        })
        .AppendInterval(1.5f)
        .AppendCallback(() =>
        {
            // First hit: sha's standing sprite is swapped for the first faint sprite.
            SoundManager.Instance.PlayEffect(SoundName.effect_hit);
            shaStand.SetActive(false);
            shaFaint1.SetActive(true);
            Wukong1.transform.parent.DOLocalMoveX(0 + 60, 1f).SetEase(Ease.Linear);
            Wukong1.transform.parent.DOLocalMoveY(0 + 0, 1f).SetEase(Ease.OutQuart);
        })
        .AppendInterval(1f)
        .AppendCallback(() =>
        {
            // Wukong's path plays the hit sound again on the second hit.
            SoundManager.Instance.PlayEffect(SoundName.effect_hit);
            shaFaint1.SetActive(false);
            shaFaint2.SetActive(true);
            Wukong1.transform.parent.DOLocalMoveX(0 + 134, 1f).SetEase(Ease.Linear);
            Wukong1.transform.parent.DOLocalMoveY(0 - 240, 1f).SetEase(Ease.InQuad);

        })
        .AppendInterval(1f)
        .AppendCallback(() =>
        {
            SoundManager.Instance.PlayEffect(SoundName.effect_fallInWater);
            shaFaint2.SetActive(false);
            spray.SetActive(true);
            // A zero-duration scale sets Y to 0 at once; the splash then grows to 1.5 and shrinks
            // back over 2 s.
            spray.transform.DOScaleY(0, 0);
            spray.transform.DOScaleY(1.5f, 1f).SetLoops(2, LoopType.Yoyo);
            Wukong1.SetActive(false);
            //------------灵魂面板
            wukongSoul[0].transform.parent.SetParent(soulPoint[1]);
            wukongSoul[0].transform.parent.position = soulPoint[1].transform.position;
            switchSprit(wukongSoul, "wukongSoulMethod", 0.2f);
            // Same soul rise as in clickGo: local Y 800 over 4 s and X toward 10000 over 10 s.
            wukongSoul[0].transform.parent.DOLocalMoveY(800, 4f).SetEase(Ease.Linear);
            wukongSoul[0].transform.parent.DOLocalMoveX(10000, 10f).SetEase(Ease.InElastic);
        })
        .AppendInterval(0.5f)
        .AppendCallback(() =>
        {
            //------------灵魂面板
            shaSoul[0].transform.parent.SetParent(soulPoint[1]);
            shaSoul[0].transform.parent.position = soulPoint[1].transform.position;
            switchSprit(shaSoul, "shaSoulMethod", 0.2f);
            shaSoul[0].transform.parent.DOLocalMoveY(800, 4f).SetEase(Ease.Linear);
            shaSoul[0].transform.parent.DOLocalMoveX(10000, 10f).SetEase(Ease.InElastic);
        })
        .Pause().SetAutoKill(false);
        // Same queue-or-play tail as clickGo.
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
    #endregion

    #region 猪八戒
    /// <summary>
    /// Same timing and arc as hitSha1 with pig1 as the thrower; here the second impact plays the
    /// dead sound instead of a second hit sound.
    /// </summary>
    public void hitSha2()
    {
        Sequence tweener = DOTween.Sequence()
        .AppendCallback(() =>
        {
            Failed(0, 0, 6.5f);
            GetAchieve(1);
            pig1.SetActive(true);
            pig1.transform.parent.DORotate(new Vector3(0, 0, 0 - 11520), 20f, RotateMode.FastBeyond360).SetEase(Ease.Linear);
            pig1.transform.parent.DOLocalMoveX(0 - 160, 1f).SetEase(Ease.Linear);
        })
        .AppendInterval(1f)
        .AppendCallback(() =>
        {
            pig1.transform.parent.DOLocalMoveX(0 + 19, 1.5f).SetEase(Ease.Linear);
            pig1.transform.parent.DOLocalMoveY(0 - 64, 1.5f).SetEase(Ease.InQuad);
        })
        .AppendInterval(1.5f)
        .AppendCallback(() =>
        {
            SoundManager.Instance.PlayEffect(SoundName.effect_hit);
            shaStand.SetActive(false);
            shaFaint1.SetActive(true);
            pig1.transform.parent.DOLocalMoveX(0 + 60, 1f).SetEase(Ease.Linear);
            pig1.transform.parent.DOLocalMoveY(0 + 0, 1f).SetEase(Ease.OutQuart);
        })
        .AppendInterval(1f)
        .AppendCallback(() =>
        {
            SoundManager.Instance.PlayEffect(SoundName.effect_dead);
            shaFaint1.SetActive(false);
            shaFaint2.SetActive(true);
            pig1.transform.parent.DOLocalMoveX(0 + 134, 1f).SetEase(Ease.Linear);
            pig1.transform.parent.DOLocalMoveY(0 - 240, 1f).SetEase(Ease.InQuad);
        })
        .AppendInterval(1f)
        .AppendCallback(() =>
        {
            SoundManager.Instance.PlayEffect(SoundName.effect_fallInWater);
            shaFaint2.SetActive(false);
            spray.SetActive(true);
            spray.transform.DOScaleY(0, 0);
            spray.transform.DOScaleY(1.5f, 1f).SetLoops(2, LoopType.Yoyo);
            pig1.SetActive(false);
            //------------灵魂面板
            pigSoul[0].transform.parent.SetParent(soulPoint[1]);
            pigSoul[0].transform.parent.position = soulPoint[1].transform.position;
            switchSprit(pigSoul, "pigSoulMethod", 0.2f);
            pigSoul[0].transform.parent.DOLocalMoveY(800, 4f).SetEase(Ease.Linear);
            pigSoul[0].transform.parent.DOLocalMoveX(10000, 10f).SetEase(Ease.InElastic);
        })
        .AppendInterval(0.5f)
        .AppendCallback(() =>
        {
            //------------灵魂面板
            shaSoul[0].transform.parent.SetParent(soulPoint[1]);
            shaSoul[0].transform.parent.position = soulPoint[1].transform.position;
            switchSprit(shaSoul, "shaSoulMethod", 0.2f);
            shaSoul[0].transform.parent.DOLocalMoveY(800, 4f).SetEase(Ease.Linear);
            shaSoul[0].transform.parent.DOLocalMoveX(10000, 10f).SetEase(Ease.InElastic);
        }).Pause().SetAutoKill(false);
        // Same queue-or-play tail as clickGo.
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
    #endregion

    #region 小白马
    /// <summary>
    /// Same timing and arc as hitSha2, with horse1 as the thrower and the horse soul.
    /// </summary>
    public void hitSha3()
    {
        Sequence tweener = DOTween.Sequence()
        .AppendCallback(() =>
        {
            Failed(0, 0, 6.5f);
            GetAchieve(1);

            horse1.SetActive(true);
            horse1.transform.parent.DORotate(new Vector3(0, 0, 0 - 11520), 20f, RotateMode.FastBeyond360).SetEase(Ease.Linear);
            horse1.transform.parent.DOLocalMoveX(0 - 160, 1f).SetEase(Ease.Linear);
        })
        .AppendInterval(1f)
        .AppendCallback(() =>
        {
            horse1.transform.parent.DOLocalMoveX(0 + 19, 1.5f).SetEase(Ease.Linear);
            horse1.transform.parent.DOLocalMoveY(0 - 64, 1.5f).SetEase(Ease.InQuad);
        })
        .AppendInterval(1.5f)
        .AppendCallback(() =>
        {
            SoundManager.Instance.PlayEffect(SoundName.effect_hit);
            shaStand.SetActive(false);
            shaFaint1.SetActive(true);
            horse1.transform.parent.DOLocalMoveX(0 + 60, 1f).SetEase(Ease.Linear);
            horse1.transform.parent.DOLocalMoveY(0 + 0, 1f).SetEase(Ease.OutQuart);
        })
        .AppendInterval(1f)
        .AppendCallback(() =>
        {
            SoundManager.Instance.PlayEffect(SoundName.effect_dead);
            shaFaint1.SetActive(false);
            shaFaint2.SetActive(true);
            horse1.transform.parent.DOLocalMoveX(0 + 134, 1f).SetEase(Ease.Linear);
            horse1.transform.parent.DOLocalMoveY(0 - 240, 1f).SetEase(Ease.InQuad);
        })
        .AppendInterval(1f)
        .AppendCallback(() =>
        {
            SoundManager.Instance.PlayEffect(SoundName.effect_fallInWater);
            shaFaint2.SetActive(false);
            spray.SetActive(true);
            spray.transform.DOScaleY(0, 0);
            spray.transform.DOScaleY(1.5f, 1f).SetLoops(2, LoopType.Yoyo);
            horse1.SetActive(false);
            //------------灵魂面板
            horseSoul[0].transform.parent.SetParent(soulPoint[1]);
            horseSoul[0].transform.parent.position = soulPoint[1].transform.position;
            switchSprit(horseSoul, "horseSoulMethod", 0.2f);
            horseSoul[0].transform.parent.DOLocalMoveY(800, 4f).SetEase(Ease.Linear);
            horseSoul[0].transform.parent.DOLocalMoveX(10000, 10f).SetEase(Ease.InElastic);
        })
        .AppendInterval(0.5f)
        .AppendCallback(() =>
        {
            shaSoul[0].transform.parent.SetParent(soulPoint[1]);
            shaSoul[0].transform.parent.position = soulPoint[1].transform.position;
            switchSprit(shaSoul, "shaSoulMethod", 0.2f);
            shaSoul[0].transform.parent.DOLocalMoveY(800, 4f).SetEase(Ease.Linear);
            shaSoul[0].transform.parent.DOLocalMoveX(10000, 10f).SetEase(Ease.InElastic);
        })
        .Pause().SetAutoKill(false);
        // Same queue-or-play tail as clickGo.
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
    #endregion

    #region 切换精灵
    /// <summary>
    /// Advances masterRun by one frame per call. Example with 3 frames: counter 0 hides [2] and
    /// shows [0]; 1 hides [0] and shows [1]; 2 hides [1] and shows [2]; at 3 the counter only
    /// resets to 0. So a cycle takes 4 ticks, and at 0.2 s per tick the last frame stays up for 0.4
    /// s.
    /// </summary>
    public void masterRunMethod()
    {
        // The tick after the last frame changes no sprites; it only wraps the counter.
        if (switchCount > masterRun.Length - 1)
        {
            switchCount = 0;
        }
        else if (switchCount == 0)
        {
            // At index 0 the frame hidden is the last one, which closes the loop from the previous
            // cycle; on the very first call it is simply already hidden or gets hidden.
            masterRun[masterRun.Length - 1].SetActive(false);
            masterRun[switchCount].SetActive(true);
            switchCount++;
        }
        else
        {
            masterRun[switchCount - 1].SetActive(false);
            masterRun[switchCount].SetActive(true);
            switchCount++;
        }
    }
    /// <summary>
    /// Same flip-book pattern as masterRunMethod, over shaGrasp1 with switchCount2.
    /// </summary>
    public void shaGrasp1Method()
    {
        if (switchCount2 > shaGrasp1.Length - 1)
        {
            switchCount2 = 0;
        }
        else if (switchCount2 == 0)
        {
            shaGrasp1[shaGrasp1.Length - 1].SetActive(false);
            shaGrasp1[switchCount2].SetActive(true);
            switchCount2++;
        }
        else
        {
            shaGrasp1[switchCount2 - 1].SetActive(false);
            shaGrasp1[switchCount2].SetActive(true);
            switchCount2++;
        }
    }
    /// <summary>
    /// Same pattern over shaGrasp2 with switchCount3.
    /// </summary>
    public void shaGrasp2Method()
    {
        if (switchCount3 > shaGrasp2.Length - 1)
        {
            switchCount3 = 0;
        }
        else if (switchCount3 == 0)
        {
            shaGrasp2[shaGrasp2.Length - 1].SetActive(false);
            shaGrasp2[switchCount3].SetActive(true);
            switchCount3++;
        }
        else
        {
            shaGrasp2[switchCount3 - 1].SetActive(false);
            shaGrasp2[switchCount3].SetActive(true);
            switchCount3++;
        }
    }
    /// <summary>
    /// Same pattern over soul with switchCount4.
    /// </summary>
    public void soulMethod()
    {
        if (switchCount4 > soul.Length - 1)
        {
            switchCount4 = 0;
        }
        else if (switchCount4 == 0)
        {
            soul[soul.Length - 1].SetActive(false);
            soul[switchCount4].SetActive(true);
            switchCount4++;
        }
        else
        {
            soul[switchCount4 - 1].SetActive(false);
            soul[switchCount4].SetActive(true);
            switchCount4++;
        }
    }
    /// <summary>
    /// Same pattern over wukongSoul with switchCount5.
    /// </summary>
    public void wukongSoulMethod()
    {
        if (switchCount5 > wukongSoul.Length - 1)
        {
            switchCount5 = 0;
        }
        else if (switchCount5 == 0)
        {
            wukongSoul[wukongSoul.Length - 1].SetActive(false);
            wukongSoul[switchCount5].SetActive(true);
            switchCount5++;
        }
        else
        {
            wukongSoul[switchCount5 - 1].SetActive(false);
            wukongSoul[switchCount5].SetActive(true);
            switchCount5++;
        }
    }
    /// <summary>
    /// Same pattern over masterSoul with switchCount6.
    /// </summary>
    public void masterSoulMethod()
    {
        if (switchCount6 > masterSoul.Length - 1)
        {
            switchCount6 = 0;
        }
        else if (switchCount6 == 0)
        {
            masterSoul[masterSoul.Length - 1].SetActive(false);
            masterSoul[switchCount6].SetActive(true);
            switchCount6++;
        }
        else
        {
            masterSoul[switchCount6 - 1].SetActive(false);
            masterSoul[switchCount6].SetActive(true);
            switchCount6++;
        }
    }
    /// <summary>
    /// Same pattern over pigSoul with switchCount7.
    /// </summary>
    public void pigSoulMethod()
    {
        if (switchCount7 > pigSoul.Length - 1)
        {
            switchCount7 = 0;
        }
        else if (switchCount7 == 0)
        {
            pigSoul[pigSoul.Length - 1].SetActive(false);
            pigSoul[switchCount7].SetActive(true);
            switchCount7++;
        }
        else
        {
            pigSoul[switchCount7 - 1].SetActive(false);
            pigSoul[switchCount7].SetActive(true);
            switchCount7++;
        }
    }
    /// <summary>
    /// Same pattern over shaSoul with switchCount8.
    /// </summary>
    public void shaSoulMethod()
    {
        if (switchCount8 > shaSoul.Length - 1)
        {
            switchCount8 = 0;
        }
        else if (switchCount8 == 0)
        {
            shaSoul[shaSoul.Length - 1].SetActive(false);
            shaSoul[switchCount8].SetActive(true);
            switchCount8++;
        }
        else
        {
            shaSoul[switchCount8 - 1].SetActive(false);
            shaSoul[switchCount8].SetActive(true);
            switchCount8++;
        }
    }
    /// <summary>
    /// Same pattern over horseSoul with switchCount9.
    /// </summary>
    public void horseSoulMethod()
    {
        if (switchCount9 > horseSoul.Length - 1)
        {
            switchCount9 = 0;
        }
        else if (switchCount9 == 0)
        {
            horseSoul[horseSoul.Length - 1].SetActive(false);
            horseSoul[switchCount9].SetActive(true);
            switchCount9++;
        }
        else
        {
            horseSoul[switchCount9 - 1].SetActive(false);
            horseSoul[switchCount9].SetActive(true);
            switchCount9++;
        }
    }
    /// <summary>
    /// Same pattern over shaHelp with switchCount10.
    /// </summary>
    public void shaHelpMethod()
    {
        if (switchCount10 > shaHelp.Length - 1)
        {
            switchCount10 = 0;
        }
        else if (switchCount10 == 0)
        {
            shaHelp[shaHelp.Length - 1].SetActive(false);
            shaHelp[switchCount10].SetActive(true);
            switchCount10++;
        }
        else
        {
            shaHelp[switchCount10 - 1].SetActive(false);
            shaHelp[switchCount10].SetActive(true);
            switchCount10++;
        }
    }
    /// <summary>
    /// Starts a flip-book by method name; the frames come from the array inside the named method,
    /// which must be a method of this class for Unity's Invoke to find it.
    /// </summary>
    public void switchSprit(GameObject[] gos, string methodName, float intervalTime)
    {
        // First tick after 0.1 s, then one every intervalTime seconds; the shown code never
        // cancels it, so a second call for the same name adds another repeat at the same rate.
        InvokeRepeating(methodName, 0.1f, intervalTime);

    }
    #endregion

    /// <summary>
    /// Moves the step to 2 once the wukong and pig entries are already present in m_OperationDic.
    /// getWukong and getPig run the same test with their own pair of keys, so whichever of the
    /// three runs with the other two present triggers it.
    /// </summary>
    public void getHorse()
    {
        if (m_OperationDic.ContainsKey("getWukong") && m_OperationDic.ContainsKey("getPig"))
        {
            m_StepNow = 2;
        }
        ;
    }
    /// <summary>
    /// Same step-2 test as getHorse, needing the horse and pig entries.
    /// </summary>
    public void getWukong()
    {
        if (m_OperationDic.ContainsKey("getHorse") && m_OperationDic.ContainsKey("getPig"))
        {
            m_StepNow = 2;
        }
        ;
    }
    /// <summary>
    /// Same step-2 test as getHorse, needing the horse and wukong entries.
    /// </summary>
    public void getPig()
    {
        if (m_OperationDic.ContainsKey("getHorse") && m_OperationDic.ContainsKey("getWukong"))
        {
            m_StepNow = 2;
        }
        ;
    }
}
