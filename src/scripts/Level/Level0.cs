/*
 * Scripts three outcomes of a level as DOTween sequences of timed callbacks that swap sprites,
 * play sounds, move images and call the base-class Failed, Success and GetAchieve. Each public
 * handler builds its sequence paused with auto-kill off. If animing is set, it blocks input,
 * pauses tweens on the game window pointer and appends a callback to mainSeq, so the outcome
 * starts only after mainSeq's queued steps. Otherwise mainSeq is killed and the outcome starts at
 * once.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Advertisements;

public class Level0 : LevelBase
{
    /// <summary>
    /// Shared by all three handlers: either extended with a callback that starts the outcome, or
    /// killed so the outcome can start right away.
    /// </summary>
    private Sequence mainSeq;

    /// <summary>
    /// Only read here; it chooses between queueing the outcome behind mainSeq and interrupting
    /// mainSeq.
    /// </summary>
    private bool animing = false;

    public RectTransform go_Tra_MasterGoAway;

    public GameObject image_WukongCatchMaster;

    public RectTransform go_Tra_MasterHitWukong;

    public RectTransform go_Tra_FightClound;

    public GameObject image_masterHitWukongOver;

    public GameObject image_masterHitWukongSoul;

    public RectTransform go_Tra_MasterSaveWukong;

    public RectTransform go_Tra_SavePole;

    public RectTransform go_Tra_Talisman;

    public RectTransform go_Adapt_SuccessImage;

    public GameObject image_WukongPraise;

    public RectTransform go_Tra_MountainLeft;

    public RectTransform go_Tra_MountainRight;

    public Image image_MountainLeft;

    public Image image_MountainRight;

    public GameObject image_SuccessImage1;

    public void clickShortCut()
    {
        // Both callbacks run at the start of playback because no interval separates them.
        Sequence tweener = DOTween.Sequence()
            .AppendCallback(() =>
            {
                Failed(0, 0, 3f);
                SoundManager.Instance.PlayEffect(SoundName.effect_horseWalk, 2f);
                SoundManager.Instance.PlayEffect(SoundName.effect_angry, 2f);
            })
            .AppendCallback(() =>
            {

                go_Tra_MasterGoAway.GetComponent<SwitchSprit>().switchSprit();
                // Starts whatever move, rotate or scale the ChangeTra on that object is configured
                // for.
                go_Tra_MasterGoAway.GetComponent<ChangeTra>().ChangeTraMethod();
                GetAchieve(2);
            })
            .SetAutoKill(false).Pause();

        if (animing == true)
        {
            // Setting raycastTarget on the loading background blocks clicks while the outcome
            // waits behind mainSeq.
            UIRoot.Instance.m_LoadingBG.raycastTarget = true;
            DOTween.Pause(m_WindowGame.m_PointerTrans);
            mainSeq.AppendCallback(() =>
            {
                tweener.Play();
            });
        }
        else
        {
            // Kill(false) stops mainSeq where it is without jumping it to its end state.
            mainSeq.Kill(false);
            tweener.Play();
        }
    }

    /// <summary>
    /// Timeline after Play: Failed at 0s, sprite swap and looping fight sound at 0.8s, cloud swap
    /// at 1.6s, loop stopped at 3.6s, soul shown and launched at 3.9s.
    /// </summary>
    public void clickWukongNoraml()
    {
        Sequence tweener = DOTween.Sequence()
         .AppendCallback(() =>
         {
             Failed(0, 0, 5.3f);
         })
         .AppendInterval(0.8f)
         .AppendCallback(() =>
         {
             image_WukongCatchMaster.SetActive(false);
             go_Tra_MasterHitWukong.GetComponent<SwitchSprit>().switchSprit();
             // The true argument starts a looping effect, which is why StopEffectLoop is called
             // two seconds later.
             SoundManager.Instance.PlayEffect(SoundName.effect_fight, true);
         })
         .AppendInterval(0.8f)
         .AppendCallback(() =>
         {
             go_Tra_FightClound.GetComponent<SwitchSprit>().switchSprit();
         })
         .AppendInterval(2f)
         .AppendCallback(() =>
         {
             SoundManager.Instance.StopEffectLoop();
             image_masterHitWukongOver.SetActive(true);
         })
         .AppendInterval(0.3f)
         .AppendCallback(() =>
         {
             SoundManager.Instance.PlayEffect(SoundName.effect_dead, 1f);
             image_masterHitWukongSoul.SetActive(true);
             // Two independent tweens on separate axes: Y rises over 4 seconds while X eases out
             // over 10, giving a drifting path.
             image_masterHitWukongSoul.transform.DOLocalMoveY(800f, 4f).SetEase(Ease.Linear);
             image_masterHitWukongSoul.transform.DOLocalMoveX(10000f, 10f).SetEase(Ease.InElastic);
             GetAchieve(1);
         })
         .SetAutoKill(false).Pause();

        if (animing == true)
        {
            UIRoot.Instance.m_LoadingBG.raycastTarget = true;
            DOTween.Pause(m_WindowGame.m_PointerTrans);
            mainSeq.AppendCallback(() =>
            {
                tweener.Play();
            });
        }
        else
        {
            mainSeq.Kill(false);
            tweener.Play();
        }
    }

    /// <summary>
    /// Timeline after Play: Success at 0s, pole sprite added at 0.4s, talisman falls at 2.0s,
    /// mountains turn and fade from 2.5s, final image and achievement at 5.0s.
    /// </summary>
    public void GetTalisman()
    {
        Sequence tweener = DOTween.Sequence()
            .AppendCallback(() =>
            {
                Success(1, 1, 9f);
                go_Tra_MasterSaveWukong.GetComponent<SwitchSprit>().switchSprit();
            }).AppendInterval(0.4f)
            .AppendCallback(() =>
            {
                go_Tra_SavePole.GetComponent<SwitchSprit>().addSprit();
            }).AppendInterval(1.6f)
            .AppendCallback(() =>
            {
                go_Tra_SavePole.GetComponent<SwitchSprit>().allFalse();
                go_Tra_Talisman.DOLocalMoveX(-500f, 2f).SetEase(Ease.Linear);
                go_Tra_Talisman.DOLocalMoveY(-120f, 4f).SetEase(Ease.OutCubic);

                image_WukongPraise.SetActive(false);
                image_SuccessImage1.SetActive(true);
            }).AppendInterval(0.5f)
            .AppendCallback(() =>
            {
                // The two mountains rotate in opposite directions over the same 2.5 seconds that
                // their images fade, matching the following 2.5-second interval.
                go_Tra_MountainLeft.DOLocalRotate(new Vector3(0, 0, 15f), 2.5f, RotateMode.Fast).SetEase(Ease.Linear);
                go_Tra_MountainRight.DOLocalRotate(new Vector3(0, 0, -25f), 2.5f, RotateMode.Fast).SetEase(Ease.Linear);
                SoundManager.Instance.PlayEffect(SoundName.effect_mountainRotate, 3f);
                image_MountainLeft.DOFade(0, 2.5f);
                image_MountainRight.DOFade(0, 2.5f);
            }).AppendInterval(2.5f)
            .AppendCallback(() =>
            {
                SoundManager.Instance.PlayEffect(SoundName.effect_horseWalk, 1f);
                image_SuccessImage1.SetActive(false);
                go_Adapt_SuccessImage.GetComponent<SwitchSprit>().switchSprit();
                GetAchieve(0);
            })
            .SetAutoKill(false).Pause();

        if (animing == true)
        {
            UIRoot.Instance.m_LoadingBG.raycastTarget = true;
            DOTween.Pause(m_WindowGame.m_PointerTrans);
            mainSeq.AppendCallback(() =>
            {
                tweener.Play();
            });
        }
        else
        {
            mainSeq.Kill(false);
            tweener.Play();
        }
    }
}
