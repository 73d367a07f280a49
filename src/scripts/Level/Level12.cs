/*
 * Drives the timed cutscenes of one puzzle level with DOTween. Each public handler builds a paused
 * Sequence of timed callbacks that move, scale, fade, shake and swap scene objects, and some of
 * those callbacks report Failed, Success or GetAchieve to LevelBase. Every handler then either
 * queues its sequence behind mainSeq when animing is set, or kills mainSeq and plays the new
 * sequence at once. The steps hand off to one another: the bush makes the saw clickable, and the
 * saw sequence makes getSevenBoy clickable and stops the gourd bob that Start began. setSevenBoy
 * then shows the switch button, and toggling it decides how clickGoldKing and clickBottle branch.
 */
using DG.Tweening;

public class Level12 : LevelBase
{
    /// <summary>
    /// The sequence that a new cutscene is queued behind when animing is true; when animing is
    /// false, each handler kills it before playing.
    /// </summary>
    DG.Tweening.Sequence mainSeq;

    /// <summary>
    /// Picks queue or interrupt in every handler: true appends the new sequence to mainSeq, false
    /// kills mainSeq and starts the new one immediately.
    /// </summary>
    private bool animing = false;

    private Window_Bag windowBag;

    public UnityEngine.RectTransform go_Tra_MasterStand;
    public UnityEngine.RectTransform go_Tra_ShaStand;
    public UnityEngine.GameObject image_SilverKingStandCucurbit;
    public UnityEngine.GameObject image_SilverKingAttackCucurbit;
    public UnityEngine.RectTransform go_Tra_SilverKingAttack;
    public UnityEngine.GameObject image_Praise;
    public UnityEngine.RectTransform go_Tra_CucurbitMount;
    public UnityEngine.GameObject image_WukongClap;
    public UnityEngine.RectTransform image_DoSaw;
    public UnityEngine.RectTransform go_Adapt_Parent;
    public UnityEngine.RectTransform image_CucurbitMount7;
    public UnityEngine.RectTransform go_Tra_CucurbitBoyStand;
    public UnityEngine.RectTransform go_Tra_SilverKingFly;
    public UnityEngine.GameObject image_SilverKingAttack1;
    public UnityEngine.GameObject image_SwitchButton;
    public UnityEngine.RectTransform go_Tra_SwitchButton;
    public UnityEngine.GameObject image_SilverKingStand;
    public UnityEngine.RectTransform go_Tra_CucurbitBoyAttack;
    public UnityEngine.UI.Image image_CucurbitBoyAttack;
    /// <summary>
    /// The endless idle bob of the standing gourd, started in Start. setSaw kills it right before
    /// the gourd's own move on local Y, so the bob stops writing that axis.
    /// </summary>
    DG.Tweening.Tweener normalCucurbit;
    public UnityEngine.UI.Image getSevenBoy;
    public UnityEngine.RectTransform go_Tra_GoldKingStir;
    void Start()
    {
        // SetLoops(-1) with Yoyo makes the gourd rise to local Y 145 over 0.8 s and sink back over
        // 0.8 s, repeating with no end.
        normalCucurbit = image_SilverKingStandCucurbit.transform.DOLocalMoveY(145, 0.8f).SetLoops(-1, LoopType.Yoyo);
    }

    public void clickBush()
    {
        // The bush animation's duration is read when this sequence is built. Halfway through that
        // animation getSaw becomes a raycast target, so the saw can be picked only after the bush
        // has half opened.
        Sequence tweener = DOTween.Sequence().AppendCallback(() => {

            image_Bush.GetComponent<DOTweenAnimation>().DOPlay();
        }).AppendInterval(image_Bush.GetComponent<DOTweenAnimation>().duration / 2).AppendCallback(() =>
        {
            getSaw.raycastTarget = true;

        }).SetAutoKill(false).Pause();

        // The same pattern closes every handler. With animing set, the loading background takes
        // raycasts, the pointer tween pauses, and the cutscene starts when mainSeq reaches the
        // appended callback; otherwise mainSeq is killed and the cutscene starts now.
        // SetAutoKill(false) with Pause() keeps the sequence alive and idle until one of these
        // Play calls.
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

    public void clickSilverKing()
    {
        // This is a losing move: Failed and achievement 1 fire first. After the attack sprite's
        // swicthTime the gourd starts shaking, and the master and Sha shrink to 0.1 scale while
        // sliding to about (-97, -29) and (-100, -30) over 2 s. They are hidden once the 2 s
        // interval ends.
        Sequence tweener = DOTween.Sequence().AppendCallback(() =>
        {
            Failed(0, 0, 3f);

            GetAchieve(1);

            go_Tra_SilverKingAttack.GetComponent<SwitchSprit>().switchSprit();
            SoundManager.Instance.PlayEffect(SoundName.effect_silverKing);
        }).AppendInterval(go_Tra_SilverKingAttack.GetComponent<SwitchSprit>().swicthTime).AppendCallback(() =>
        {
            SoundManager.Instance.PlayEffect(SoundName.effect_wind2);
            // The 0.5 s shake repeats with no end, so the gourd keeps shaking after both
            // characters are hidden.
            image_SilverKingAttackCucurbit.transform.DOShakePosition(0.5f, new UnityEngine.Vector3(2, 2, 2), 10, 90, false, true).SetLoops(-1);

            go_Tra_MasterStand.DOScale(new UnityEngine.Vector3(0.1f, 0.1f, 1), 2f);
            go_Tra_ShaStand.DOScale(new UnityEngine.Vector3(0.1f, 0.1f, 1), 2f);

            go_Tra_MasterStand.DOLocalMoveY(-29, 2f);

            go_Tra_MasterStand.DOLocalMoveX(-97, 2f);

            go_Tra_ShaStand.DOLocalMoveY(-30, 2f);

            go_Tra_ShaStand.DOLocalMoveX(-100, 2f);
        }).AppendInterval(2).AppendCallback(() =>
        {
            go_Tra_ShaStand.gameObject.SetActive(false);
            go_Tra_MasterStand.gameObject.SetActive(false);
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

    public void setSaw()
    {
        // Timeline from Play: the saw flies in for 0.3 s and saws for 3 s. The mount drops and
        // fades from 3.3 s, and the boy fades in from 3.8 s. He switches sprite at 4.8 s, the
        // gourd flies off after his swicthTime, and getSevenBoy becomes clickable 1.5 s after
        // that.
        Sequence tweener = DOTween.Sequence().AppendCallback(() =>
        {
            image_FlySaw.transform.DOMove(image_DoSaw.transform.position, 0.3f);

        }).AppendInterval(0.3f).AppendCallback(() =>
        {
            image_FlySaw.SetActive(false);
            image_DoSaw.gameObject.SetActive(true);
            SoundManager.Instance.PlayEffect(SoundName.effect_saw);
            // 10 yoyo loops of 0.3 s give 3 s of back-and-forth sawing on X. That matches the 3 s
            // linear drop on Y and the 3 s interval that follows.
            image_DoSaw.DOLocalMoveX(60, 0.3f).SetLoops(10, LoopType.Yoyo);

            image_DoSaw.DOLocalMoveY(25, 3).SetEase(Ease.Linear);

        }).AppendInterval(3).AppendCallback(() =>
        {
            image_DoSaw.gameObject.SetActive(false);
            image_CucurbitMount7.DOLocalMoveY(-120, 1).SetEase(Ease.Linear);

            image_CucurbitMount7.GetComponent<UnityEngine.UI.Image>().DOFade(0, 1).SetEase(Ease.Linear);

        }).AppendInterval(0.5f).AppendCallback(() =>
        {
            // Fades in the boy's first SwitchSprit object over 2 s. The sprite switch 1 s later
            // lands mid-fade.
            go_Tra_CucurbitBoyStand.GetComponent<SwitchSprit>().swicthGos[0].GetComponent<UnityEngine.UI.Image>().DOFade(1, 2);
        }).AppendInterval(1f).AppendCallback(() =>
        {
            go_Tra_CucurbitBoyStand.GetComponent<SwitchSprit>().switchSprit();
            normalCucurbit.Kill();
        }).AppendInterval(go_Tra_CucurbitBoyStand.GetComponent<SwitchSprit>().swicthTime).AppendCallback(() =>
        {
            SoundManager.Instance.PlayEffect(SoundName.effect_wind2);
            image_SilverKingStandCucurbit.transform.DOLocalMoveX(440, 1.5f);
            image_SilverKingStandCucurbit.transform.DOLocalMoveY(500, 1.5f);

            // The scale runs for 2 s while both moves take 1.5 s, so the gourd is still shrinking
            // when getSevenBoy turns clickable.
            image_SilverKingStandCucurbit.transform.DOScale(new UnityEngine.Vector3(0.8f, 0.8f, 1), 2);

            image_SilverKingAttack1.SetActive(true);
            image_SilverKingStand.SetActive(false);

        }).AppendInterval(1.5f).AppendCallback(() =>
        {
            getSevenBoy.raycastTarget = true;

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

    public void setSevenBoy()
    {
        // The dropped boy flies to his stand spot in 0.3 s, the silver king swaps to a flying
        // pose, and 0.3 s later the boy shakes. Meanwhile the silver king and his mount shrink to
        // 0.1 toward about (250, 330) over 2 s. Praise gives way to Wukong clapping 0.7 s into
        // that flight.
        Sequence tweener = DOTween.Sequence().AppendCallback(() =>
        {
            image_FlyCucurbitBoy.transform.DOMove(go_Tra_CucurbitBoyStand.transform.position, 0.3f);

        }).AppendInterval(0.3f).AppendCallback(() =>
        {
            image_FlyCucurbitBoy.SetActive(false);
            image_CucurbitBoyAttack.gameObject.SetActive(true);
            image_SilverKingAttack1.SetActive(false);
            go_Tra_SilverKingFly.gameObject.SetActive(true);
        }).AppendInterval(0.3f).AppendCallback(() =>
        {
            SoundManager.Instance.PlayEffect(SoundName.effect_wind2);
            go_Tra_CucurbitBoyAttack.DOShakePosition(2, new UnityEngine.Vector3(5, 5, 5), 10, 90, false, true);
           

            go_Tra_SilverKingFly.DOLocalMoveX(250, 2);
            go_Tra_SilverKingFly.DOLocalMoveY(330, 2);
            go_Tra_SilverKingFly.DOScale(new UnityEngine.Vector3(0.1f, 0.1f, 1), 2);

            go_Tra_CucurbitMount.DOLocalMoveX(257, 2);
            go_Tra_CucurbitMount.DOLocalMoveY(331, 2);
            go_Tra_CucurbitMount.DOScale(new UnityEngine.Vector3(0.1f, 0.1f, 1), 2);

        }).AppendInterval(0.7f).AppendCallback(() =>
        {
            image_Praise.SetActive(false);
            image_WukongClap.SetActive(true);
        }).AppendInterval(1.3f).AppendCallback(() =>
        {

            go_Tra_CucurbitMount.gameObject.SetActive(false);
            go_Tra_SilverKingFly.gameObject.SetActive(false);

            image_SwitchButton.SetActive(true);
            // LoopType.Restart snaps the button back at the end of each 0.8 s cycle and slides it
            // again to local X -340, repeating with no end.
            go_Tra_SwitchButton.DOLocalMoveX(-340, 0.8f).SetLoops(-1, LoopType.Restart);
        }).AppendInterval(0.8f).AppendCallback(() =>
        {
            // Runs 0.8 s after the switch button appears and plays the animation and path set up
            // on the attacking boy's components.
            image_CucurbitBoyAttack.GetComponent<DOTweenAnimation>().DOPlay();
            image_CucurbitBoyAttack.GetComponent<DOTweenPath>().DOPlay();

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

    public void clickSwitchButton()
    {
        // Each call switches the gold king's sprite. Whichever of its objects is active then
        // decides the branch taken in clickGoldKing and clickBottle.
        go_Tra_GoldKingStir.GetComponent<SwitchSprit>().switchSprit();
    }

    public UnityEngine.GameObject image_GoldKingAttcak;

    /// <summary>
    /// Set at the start of clickGoldKing and clickBottle from whether the stir's second swicthGos
    /// object is active in the hierarchy. Only that captured value picks which sequence gets built.
    /// </summary>
    bool isLook;

    public void clickGoldKing()
    {
        isLook = go_Tra_GoldKingStir.GetComponent<SwitchSprit>().swicthGos[1].activeInHierarchy;
        Sequence tweener = null;
        if (isLook)
        {
            // With the second sprite showing, the bottle is replaced by the attacking gold king.
            // Sha, the master and Wukong shrink to 0.1 toward about (-44, 365) over 2 s and are
            // then hidden. This branch matches the isLook branch of clickBottle and reports no
            // achievement.
            tweener = DOTween.Sequence().AppendCallback(() =>
            {
                Failed(0, 0, 4f);
                go_Tra_GoldKingStir.GetComponent<SwitchSprit>().Stop();
                image_Bottle.SetActive(false);
                image_GoldKingAttcak.SetActive(true);
            }).AppendInterval(0.5f).AppendCallback(() =>
            {
                SoundManager.Instance.PlayEffect(SoundName.effect_wind2);

                image_GoldKingAttcak.transform.DOShakePosition(2, new UnityEngine.Vector3(5, 5, 5), 10, 90, false, true);

                go_Tra_ShaStandIn2.DOLocalMoveX(-44, 2f);
                go_Tra_ShaStandIn2.DOLocalMoveY(365, 2f);
                go_Tra_ShaStandIn2.DOScale(new UnityEngine.Vector3(0.1f, 0.1f, 1), 2f);

                go_Tra_MasterStandIn2.DOLocalMoveX(-43, 2f);
                go_Tra_MasterStandIn2.DOLocalMoveY(365, 2f);
                go_Tra_MasterStandIn2.DOScale(new UnityEngine.Vector3(0.1f, 0.1f, 1), 2f);

                go_Tra_WukongStandIn2.DOLocalMoveX(-45, 2f);
                go_Tra_WukongStandIn2.DOLocalMoveY(370, 2f);
                go_Tra_WukongStandIn2.DOScale(new UnityEngine.Vector3(0.1f, 0.1f, 1), 2f);

            }).AppendInterval(2).AppendCallback(() =>
            {
                go_Tra_MasterStandIn2.gameObject.SetActive(false);
                go_Tra_ShaStandIn2.gameObject.SetActive(false);
                go_Tra_WukongStandIn2.gameObject.SetActive(false);

            }).SetAutoKill(false).Pause();
        }
        else
        {
            // Otherwise the master strikes: Failed and achievement 2 fire, and 0.5 s later the
            // fight cloud and the pot pig switch sprites. After the cloud's swicthTime the pig's
            // soul rises 800 on local Y over 6 s.
            tweener = DOTween.Sequence().AppendCallback(() =>
            {
                Failed(0, 0, 4f);
                GetAchieve(2);

                go_Tra_GoldKingStir.GetComponent<SwitchSprit>().Stop();

                image_MasterHitGoldKing.SetActive(true);

                go_Tra_MasterStandIn2.gameObject.SetActive(false);

            }).AppendInterval(0.5f).AppendCallback(() =>
            {
                go_Tra_FightClound.GetComponent<SwitchSprit>().switchSprit();

                SoundManager.Instance.PlayEffect(SoundName.effect_fight);

                go_Tra_PigInPot.GetComponent<SwitchSprit>().switchSprit();

            }).AppendInterval(go_Tra_FightClound.GetComponent<SwitchSprit>().swicthTime).AppendCallback(() =>
            {
                SoundManager.Instance.PlayEffect(SoundName.effect_masterAwkward);
                SoundManager.Instance.PlayEffect(SoundName.effect_dead);

                go_Tra_PigSoul.GetComponent<SwitchSprit>().switchSprit();

                go_Tra_PigSoul.transform.DOLocalMoveY(800, 6).SetEase(Ease.Linear);

                // Ease.InElastic swings back and forth near the start and leaps at the end. The
                // soul therefore jumps toward X 10000 late in its 10 s move, after it has finished
                // rising.
                go_Tra_PigSoul.transform.DOLocalMoveX(10000, 10).SetEase(Ease.InElastic);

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
    /// Characters moved and hidden by the gold king's attack in both clickGoldKing and clickBottle.
    /// </summary>
    public UnityEngine.RectTransform go_Tra_MasterStandIn2;
    public UnityEngine.RectTransform go_Tra_ShaStandIn2;
    public UnityEngine.RectTransform go_Tra_WukongStandIn2;

    public UnityEngine.GameObject image_MasterHitGoldKing;
    public UnityEngine.RectTransform go_Tra_PigInPot;
    public UnityEngine.RectTransform go_Tra_PigSoul;
    public UnityEngine.RectTransform go_Tra_FightClound;
    public UnityEngine.GameObject image_Bottle;
    public UnityEngine.RectTransform go_Tra_GoldkingFly;
    public UnityEngine.RectTransform go_Tra_PigFly;
    public UnityEngine.GameObject image_PigFlyOver;
    public UnityEngine.GameObject image_BottleOver;
    public UnityEngine.RectTransform go_Adapt_BottleOver;






    public void clickBottle()
    {

        isLook = go_Tra_GoldKingStir.GetComponent<SwitchSprit>().swicthGos[1].activeInHierarchy;
        Sequence tweener = null;

        if (isLook)
        {
            tweener = DOTween.Sequence().AppendCallback(() => {

                Failed(0, 0, 4);
                go_Tra_GoldKingStir.GetComponent<SwitchSprit>().Stop();

                image_Bottle.SetActive(false);
                image_GoldKingAttcak.SetActive(true);

            }).AppendInterval(0.5f).AppendCallback(() =>
            {
                SoundManager.Instance.PlayEffect(SoundName.effect_wind2);

                image_GoldKingAttcak.transform.DOShakePosition(2, new UnityEngine.Vector3(5, 5, 5), 10, 90, false, true);

                go_Tra_ShaStandIn2.DOLocalMoveX(-44, 2f);
                go_Tra_ShaStandIn2.DOLocalMoveY(365, 2f);
                go_Tra_ShaStandIn2.DOScale(new UnityEngine.Vector3(0.1f, 0.1f, 1), 2f);

                go_Tra_MasterStandIn2.DOLocalMoveX(-43, 2f);
                go_Tra_MasterStandIn2.DOLocalMoveY(365, 2f);
                go_Tra_MasterStandIn2.DOScale(new UnityEngine.Vector3(0.1f, 0.1f, 1), 2f);

                go_Tra_WukongStandIn2.DOLocalMoveX(-45, 2f);
                go_Tra_WukongStandIn2.DOLocalMoveY(370, 2f);
                go_Tra_WukongStandIn2.DOScale(new UnityEngine.Vector3(0.1f, 0.1f, 1), 2f);

            }).AppendInterval(2).AppendCallback(() =>
            {
                go_Tra_MasterStandIn2.gameObject.SetActive(false);
                go_Tra_ShaStandIn2.gameObject.SetActive(false);
                go_Tra_WukongStandIn2.gameObject.SetActive(false);

            }).SetAutoKill(false).Pause();

        }
        else
        {

            // This is the winning path: Success and achievement 0 fire at once, and the shaking
            // sealed bottle replaces the plain one. 0.3 s later the gold king shrinks toward (137,
            // 480) while the pig leaves the pot for (132, -105), both over 2.5 s.
            tweener = DOTween.Sequence().AppendCallback(() =>
            {
                Success(1, 1, 7);
                GetAchieve(0);

                image_Bottle.SetActive(false);
                image_BottleOver.SetActive(true);
                // Yoyo looping with -1 keeps the sealed bottle shaking for the rest of the scene.
                image_BottleOver.transform.DOShakePosition(2, new UnityEngine.Vector3(5, 5, 5), 10, 90, false, true).SetLoops(-1, LoopType.Yoyo);


            }).AppendInterval(0.3f).AppendCallback(() =>
            {
                SoundManager.Instance.PlayEffect(SoundName.effect_wind2);

                go_Tra_GoldKingStir.GetComponent<SwitchSprit>().Stop();
                go_Tra_GoldkingFly.gameObject.SetActive(true);

                go_Tra_GoldkingFly.DOLocalMoveX(137, 2.5f).SetEase(Ease.OutCubic);
                go_Tra_GoldkingFly.DOLocalMoveY(480, 2.5f);
                go_Tra_GoldkingFly.DOScale(new UnityEngine.Vector3(0.1f, 0.1f, 0.1f), 2.5f);

                go_Tra_PigInPot.gameObject.SetActive(false);
                go_Tra_PigFly.gameObject.SetActive(true);

                go_Tra_PigFly.DOLocalMoveX(132, 2.5f);
                go_Tra_PigFly.DOLocalMoveY(-105, 2.5f);
            }).AppendInterval(2.5f).AppendCallback(() =>
            {
                go_Tra_GoldkingFly.gameObject.SetActive(false);

            }).AppendCallback(() =>
            {
                // This callback has no interval before it, so it runs in the same step as hiding
                // the gold king, 2.8 s after Play.
                go_Tra_PigFly.gameObject.SetActive(false);

                image_PigFlyOver.SetActive(true);

            }).AppendInterval(0.3f).AppendCallback(() =>
            {
                // The 1.5 s rise starts at 3.1 s and ends at 4.6 s. The 1.3 s interval after it
                // puts the hit sound at 4.4 s, 0.2 s before the rise finishes.
                go_Adapt_BottleOver.DOLocalMoveY(40, 1.5f);

            }).AppendInterval(1.3f).AppendCallback(() =>
            {
                SoundManager.Instance.PlayEffect(SoundName.effect_hit);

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
    /// The bush, saw and flying objects used by clickBush and setSaw; getSaw becomes a raycast
    /// target halfway through the bush animation.
    /// </summary>
    public UnityEngine.GameObject image_Bush;
    public UnityEngine.UI.Image getSaw;
    public UnityEngine.GameObject image_FlySaw;


    /// <summary>
    /// The boy that setSevenBoy flies to the stand position and hides once he arrives.
    /// </summary>
    public UnityEngine.GameObject image_FlyCucurbitBoy;

}
