/*
 * Drives the clickable steps of a level in which thrown stones, a horse, a dragon and a master
 * react to the player, using DOTween sequences and sprite-switching components. Each public
 * handler builds a paused sequence for its reaction and then either queues it behind mainSeq or
 * kills mainSeq and plays the reaction at once, depending on animing. stoneCount is shared by
 * clickDargon1 and clickDargon2, so the first stone thrown by either makes the dragon catch it and
 * the next one knocks it down. clickWukong1, clickWukong2 and masterGo end in Failed,
 * clickDragonFaint ends in Success, and clickHorse only unlocks imageGetStone2 for further input.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class Level2 : LevelBase
{
    /// <summary>
    /// Sequence the handlers wait on: while animing is true, each handler appends a callback that
    /// starts its own reaction after this sequence ends; otherwise the handler kills it before
    /// playing.
    /// </summary>
    private Sequence mainSeq;
    /// <summary>
    /// Selects how each handler treats mainSeq: true queues the new reaction behind it, false
    /// interrupts it.
    /// </summary>
    private bool animing = false;
    private Window_Bag windowBag;
    public GameObject image_FlyStone1;
    public GameObject image_FlyStone2;
    public GameObject image_DragonNormal;
    public GameObject image_DragonDieWukong;
    public GameObject go_Tra_WukongSoul;
    public GameObject go_Tra_MasterNormalAndAwkward;
    public RectTransform hitWukongPoint;
    private GameObject isSelectStone;
    public GameObject go_Tra_HorseChange;
    public Image imageGetStone2;
    public GameObject go_Tra_MasterFallDown;
    public GameObject go_Tra_MasterSoul;
    public GameObject go_Tra_MasterAngry;
    public Image imageClickHorse;
    /// <summary>
    /// Number of stones the dragon has caught so far: 0 selects the catch branch in clickDargon1
    /// and clickDargon2, and 1 selects the knockdown branch. Only the catch branch increments it,
    /// so this class never raises it past 1.
    /// </summary>
    private int stoneCount;
    public RectTransform hitDragonPointOne;
    public RectTransform hitDragonPointTwo;
    public GameObject image_DragonGripStone;
    public GameObject image_DragonFallDown;
    public GameObject image_DragonFaint;
    public GameObject go_Tra_MasterStand;
    public Image imageClickDragon;
    public GameObject go_Tra_CloundMasterHitHorse;
    public GameObject image_DragonBeHorse;
    public GameObject go_Tra_MasterRideDragon;
    /// <summary>
    /// Losing branch for the first stone. The stone tweens to hitWukongPoint in 0.3 s, and the 0.3
    /// s interval that follows makes the hit sound, the dragon swap and the soul animation start
    /// just as the stone arrives.
    /// </summary>
    public void clickWukong1()
    {
        // Built paused and with auto-kill off, so it does not start on creation and is still valid
        // when a mainSeq callback calls Play on it later.
        Sequence tweener = DOTween.Sequence().AppendCallback(() => {/* Wukong killed */
            Failed(0, 0, 4.0f, null);
            GetAchieve(1);
            image_FlyStone1.transform.DOMove(hitWukongPoint.position, 0.3f);
        }).AppendInterval(0.3f).AppendCallback(() => {
            SoundManager.Instance.PlayEffect(SoundName.effect_hit, 1.0f);
            image_FlyStone1.SetActive(false);
            go_Tra_MasterNormalAndAwkward.GetComponent<SwitchSprit>().switchSprit();
            SoundManager.Instance.PlayEffect(SoundName.effect_masterAwkward, 1.0f);
            image_DragonNormal.SetActive(false);
            image_DragonDieWukong.SetActive(true);
            SoundManager.Instance.PlayEffect(SoundName.effect_dead, 1.0f);
            go_Tra_WukongSoul.GetComponent<SwitchSprit>().switchSprit();
            go_Tra_WukongSoul.transform.DOLocalMoveY(800.0f, 4.0f).SetEase(Ease.Linear);
            // Y rises 800 linearly over 4 s while X eases with InQuart over 10 s. At 4 s the X
            // progress is 0.4^4 ≈ 0.026, so the soul has moved only about 2.6% of the way toward
            // 10000 when the climb ends, then speeds off sideways.
            go_Tra_WukongSoul.transform.DOLocalMoveX(10000.0f, 10.0f).SetEase(Ease.InQuart);

        }).SetAutoKill(false).Pause();
        // When queuing, input is blocked by letting m_LoadingBG catch raycasts and the pointer
        // tween is paused. When not queuing, mainSeq is killed so its remaining steps cannot
        // overlap the new reaction.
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
    /// Same losing branch as clickWukong1, but thrown with image_FlyStone2.
    /// </summary>
    public void clickWukong2()
    {
        Sequence tweener = DOTween.Sequence().AppendCallback(() => {/* Wukong killed */
            Failed(0, 0, 4.0f, null);
            GetAchieve(1);
            image_FlyStone2.transform.DOMove(hitWukongPoint.position, 0.3f);

        }).AppendInterval(0.3f).AppendCallback(() => {
            SoundManager.Instance.PlayEffect(SoundName.effect_hit, 1.0f);
            image_FlyStone2.SetActive(false);
            go_Tra_MasterNormalAndAwkward.GetComponent<SwitchSprit>().switchSprit();
            SoundManager.Instance.PlayEffect(SoundName.effect_masterAwkward, 1.0f);
            image_DragonNormal.SetActive(false);
            image_DragonDieWukong.SetActive(true);
            SoundManager.Instance.PlayEffect(SoundName.effect_dead, 1.0f);
            go_Tra_WukongSoul.GetComponent<SwitchSprit>().switchSprit();
            go_Tra_WukongSoul.transform.DOLocalMoveY(800.0f, 4.0f).SetEase(Ease.Linear);
            go_Tra_WukongSoul.transform.DOLocalMoveX(10000.0f, 10.0f).SetEase(Ease.InQuart);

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
    /// Turns the horse and sends it running, then makes imageGetStone2 clickable. The master's
    /// animation is restarted in step with the horse change.
    /// </summary>
    public void clickHorse()
    {
        Sequence tweener = DOTween.Sequence().AppendCallback(() => {
            go_Tra_HorseChange.GetComponent<SwitchSprit>().switchSprit();
            // Resetting the master's frame index to 0 and copying the horse's swicthTime into its
            // intervalTime starts both sprite animations together with the same timing.
            go_Tra_MasterNormalAndAwkward.GetComponent<SwitchSprit>().indexSave = 0;
            go_Tra_MasterNormalAndAwkward.GetComponent<SwitchSprit>().intervalTime = go_Tra_HorseChange.GetComponent<SwitchSprit>().swicthTime;
            go_Tra_MasterNormalAndAwkward.GetComponent<SwitchSprit>().switchSprit();
        })
            .AppendInterval(this.go_Tra_HorseChange.GetComponent<SwitchSprit>().swicthTime).AppendCallback(() => {
                go_Tra_HorseChange.transform.DOLocalMoveX(-500f, 1.0f).SetEase(Ease.Linear);
                SoundManager.Instance.PlayEffect(SoundName.effect_run, 1.0f);                // Do jump
                // SetLoops(-1, Yoyo) bounces Y between its current value and 20 with no end;
                // nothing in this class stops it, so it continues while the horse runs to X −500.
                go_Tra_HorseChange.transform.DOLocalMoveY(20f, 0.3f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);


            }).AppendInterval(0.5f).AppendCallback(
            () =>
            {
                // Half a second after the run starts, imageGetStone2 begins receiving clicks.
                imageGetStone2.raycastTarget = true;
            }
            ).SetAutoKill(false).Pause();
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
    /// Throws the first stone at the dragon. With stoneCount 0 the dragon catches it at
    /// hitDragonPointOne. With stoneCount 1 the stone hits hitDragonPointTwo, the dragon falls,
    /// then after 1 s it faints and the master stands.
    /// </summary>
    public void clickDargon1()
    {
        Sequence tweener = null;
        // stoneCount changes only inside the delayed callback, 0.3 s after the throw starts. Until
        // that callback runs, another call still sees 0.
        if (stoneCount == 0)
        {
            tweener = DOTween.Sequence().AppendCallback(() =>
            {
                image_FlyStone1.transform.DOMove(hitDragonPointOne.position, 0.3f);
            }
            ).AppendInterval(0.3f).AppendCallback(() =>
            {
                SoundManager.Instance.PlayEffect(SoundName.effect_catch, 1.0f);
                image_FlyStone1.SetActive(false);
                image_DragonNormal.SetActive(false);
                image_DragonGripStone.SetActive(true);
                // Marks that the dragon holds a stone, so the next throw from either stone takes
                // the knockdown branch.
                this.stoneCount++;
            }
            ).SetAutoKill(false).Pause();
        }
        else if (stoneCount == 1)
        {
            tweener = DOTween.Sequence().AppendCallback(() =>
            {
                image_FlyStone1.transform.DOMove(hitDragonPointTwo.position, 0.3f);
            }
            ).AppendInterval(0.3f).AppendCallback(() =>
            {
                SoundManager.Instance.PlayEffect(SoundName.effect_ao, 1.0f);
                SoundManager.Instance.PlayEffect(SoundName.effect_hit, 1.0f);
                image_FlyStone1.SetActive(false);
                image_DragonGripStone.SetActive(false);
                image_DragonFallDown.SetActive(true);
            }
            ).AppendInterval(1.0f).AppendCallback(() =>
            {
                image_DragonFallDown.SetActive(false);
                go_Tra_MasterNormalAndAwkward.SetActive(false);
                image_DragonFaint.SetActive(true);
                go_Tra_MasterNormalAndAwkward.GetComponent<SwitchSprit>().Stop();
                go_Tra_MasterStand.GetComponent<SwitchSprit>().switchSprit();
                // With the dragon fainted, imageClickDragon stops receiving clicks, so neither
                // dragon handler can be triggered again through it.
                imageClickDragon.raycastTarget = false;
            }
            ).SetAutoKill(false).Pause();
        }
        if (animing)
        {

            UIRoot.Instance.m_LoadingBG.raycastTarget = true;
            m_WindowGame.m_PointerTrans.DOPause();
            this.mainSeq.AppendCallback(() =>
            {
                tweener.Play();
            });
        }
        else
        {
            this.mainSeq.Kill();
            tweener.Play();
        }
    }
    /// <summary>
    /// Same two-stage dragon sequence as clickDargon1, thrown with image_FlyStone2. Its knockdown
    /// also plays effect_masterSuccess in the final step.
    /// </summary>
    public void clickDargon2()
    {
        Sequence tweener = null;
        if (stoneCount == 0)
        {
            tweener = DOTween.Sequence().AppendCallback(() => {
                image_FlyStone2.transform.DOMove(hitDragonPointOne.position, 0.3f);


            }).AppendInterval(0.3f).AppendCallback(
            () =>
            {
                SoundManager.Instance.PlayEffect(SoundName.effect_catch, 1.0f);
                image_FlyStone2.SetActive(false);
                image_DragonNormal.SetActive(false);
                image_DragonGripStone.SetActive(true);
                this.stoneCount++;
            }
            ).SetAutoKill(false).Pause();
        }
        else if (stoneCount == 1)
        {
            tweener = DOTween.Sequence().AppendCallback(() => {
                image_FlyStone2.transform.DOMove(hitDragonPointTwo.position, 0.3f);


            }).AppendInterval(0.3f).AppendCallback(() => {
                SoundManager.Instance.PlayEffect(SoundName.effect_hit, 1.0f);
                SoundManager.Instance.PlayEffect(SoundName.effect_ao, 1.0f);
                image_FlyStone2.SetActive(false);
                image_DragonGripStone.SetActive(false);
                image_DragonFallDown.SetActive(true);

            }).AppendInterval(1.0f).AppendCallback(
            () =>
            {
                image_DragonFallDown.SetActive(false);
                go_Tra_MasterNormalAndAwkward.SetActive(false);
                image_DragonFaint.SetActive(true);
                go_Tra_MasterNormalAndAwkward.GetComponent<SwitchSprit>().Stop();
                go_Tra_MasterStand.GetComponent<SwitchSprit>().switchSprit();
                imageClickDragon.raycastTarget = false;
                SoundManager.Instance.PlayEffect(SoundName.effect_masterSuccess, 1.0f);
            }
            ).SetAutoKill(false).Pause();
        }
        if (animing)
        {

            UIRoot.Instance.m_LoadingBG.raycastTarget = true;
            m_WindowGame.m_PointerTrans.DOPause();
            this.mainSeq.AppendCallback(() =>
            {
                tweener.Play();
            });
        }
        else
        {
            this.mainSeq.Kill();
            tweener.Play();
        }
    }
    /// <summary>
    /// Losing branch in which the master dies. It calls Failed and GetAchieve(2) at once, then
    /// plays the angry, falling and soul animations in turn.
    /// </summary>
    public void masterGo()
    {
        Sequence tweener = DOTween.Sequence().AppendCallback(() => {/* Kill Master */
            Failed(0, 0, 6.0f, null);
            GetAchieve(2);
            go_Tra_MasterNormalAndAwkward.GetComponent<SwitchSprit>().isDisappear = false;
            go_Tra_MasterNormalAndAwkward.GetComponent<SwitchSprit>().Stop();
            go_Tra_MasterAngry.GetComponent<ChangeTra>().ChangeTraMethod();
            go_Tra_MasterAngry.GetComponent<SwitchSprit>().switchSprit();
            SoundManager.Instance.PlayEffect(SoundName.effect_masterHe, 1.0f);

        }).AppendInterval(go_Tra_MasterAngry.GetComponent<SwitchSprit>().swicthTime).AppendCallback(
            () => {
                go_Tra_MasterFallDown.GetComponent<SwitchSprit>().switchSprit();
            }).AppendInterval(go_Tra_MasterFallDown.GetComponent<SwitchSprit>().swicthTime / 2.0f).AppendCallback(
            () => {
                SoundManager.Instance.PlayEffect(SoundName.effect_fall, 1.0f);
                go_Tra_MasterFallDown.GetComponent<ChangeTra>().ChangeTraMethod();
            }).AppendInterval(1.0f).AppendCallback(() => {

                SoundManager.Instance.PlayEffect(SoundName.effect_crush, 1.0f);
                go_Tra_MasterSoul.GetComponent<SwitchSprit>().switchSprit();
                SoundManager.Instance.PlayEffect(SoundName.effect_dead, 1.0f);
                go_Tra_MasterSoul.transform.DOLocalMoveY(800.0f, 4.0f).SetEase(Ease.Linear);
                go_Tra_MasterSoul.transform.DOLocalMoveX(10000.0f, 10.0f).SetEase(Ease.InQuart);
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
    /// Winning branch from the fainted dragon. It calls Success and GetAchieve(0) at once and plays
    /// the cloud master hitting the dragon. After the hit animation's swicthTime, the dragon is
    /// shown as a horse beside the standing master. After 1.5 s more, both are hidden and the
    /// master rides off.
    /// </summary>
    public void clickDragonFaint()
    {

        Sequence tweener = DOTween.Sequence().AppendCallback(() => {/* success */
            Success(1, 1, 6.0f, null);
            GetAchieve(0);
            go_Tra_CloundMasterHitHorse.GetComponent<SwitchSprit>().switchSprit();
            SoundManager.Instance.PlayEffect(SoundName.effect_fight, 1.0f);
            // The standing master is hidden while the hit animation plays and shown again in the
            // next step, next to image_DragonBeHorse.
            go_Tra_MasterStand.SetActive(false);
        }).AppendInterval(go_Tra_CloundMasterHitHorse.GetComponent<SwitchSprit>().swicthTime).AppendCallback(() => {
            // StopEffect is called right before effect_masterHe is played.
            SoundManager.Instance.StopEffect();
            SoundManager.Instance.PlayEffect(SoundName.effect_masterHe, 1.0f);
            image_DragonBeHorse.SetActive(true);
            go_Tra_MasterStand.SetActive(true);
        }).AppendInterval(1.5f).AppendCallback(() => {
            image_DragonBeHorse.SetActive(false);
            go_Tra_MasterStand.SetActive(false);
            go_Tra_MasterRideDragon.GetComponent<SwitchSprit>().switchSprit();
            go_Tra_MasterRideDragon.GetComponent<ChangeTra>().ChangeTraMethod();
            SoundManager.Instance.PlayEffect(SoundName.effect_horseWalk, 1.0f);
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
}
