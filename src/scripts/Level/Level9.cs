/*
 * Plays the scripted outcomes of one level. Each public method builds a paused, non-auto-killed
 * DOTween Sequence of callbacks and waits that drives sounds, SwitchFade fades, ChangeTra moves
 * and SwitchSprit cycles on the scene objects. If animing is true, input is blocked, the pointer's
 * tweens are paused, and the new sequence is queued to play when mainSeq ends. Otherwise mainSeq
 * is killed and the new sequence plays at once. The tree branch ends by enabling raycasts on
 * image_ClickSkySuccess, and clickSkySuccess ends by enabling them on image_ClickSkyFailed.
 * Results are reported through Failed, Success and GetAchieve.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class Level9 : LevelBase {

    private Sequence mainSeq;
    private bool animing = false;
    public GameObject image_NormalTree;
    public GameObject image_TreeShadow;
    public GameObject image_MonsterGirl;
    public GameObject image_MonsterGrandma;
    /// <summary>
    /// HP indicators: index 0 is faded when the girl dies, 1 for the grandma and 2 for the grandpa.
    /// </summary>
    public GameObject[] go_Tra_Hp;
    public RectTransform go_Tra_DieClound;
    public GameObject image_DieClound;

    public RectTransform go_Tra_MasterInScene;
    public RectTransform go_Tra_WukongInScene;
    public RectTransform go_Tra_PigInScene;
    public RectTransform go_Tra_ShaInScene;

    public RectTransform go_Adapt_Sky;
    public GameObject go_Adapt_AllBlack;
    public GameObject image_BindAll;
    public GameObject image_MonsterGrandpa;
    /// <summary>
    /// Two sky clouds, moved by clickSkySuccess and by setChicken, which first overrides their
    /// moveX.
    /// </summary>
    public GameObject[] go_Tra_CloundInSky;
    public Image image_ClickSkyFailed;
    public Image image_ClickSkySuccess;
    public GameObject image_Bush;
    public GameObject image_ChickenCry;

    public GameObject image_FlyGrilFood;
    public GameObject flyGrilFoodPoint;
    public Image image_Sunshine1;
    public Image image_Sunshine2;
    public Image image_Sunshine3;
    public Image image_Sunshine4;

     private Window_Bag windowBag;

    //做法1树死的单击
    public void setFoodForMaster()
    {
        // A failure with achievement 1. First the go_Adapt_AllBlack overlay fades to its
        // configured endVal. Then, 2 seconds later, the four characters are swapped for
        // image_BindAll and the overlay fades back.
        Sequence tweener = DOTween.Sequence().AppendCallback(() =>
        {
            Failed(0, 0, 5f);
            GetAchieve(1);
           /* 0、直接背景渐变为全黑
           2、场景全部变为尴尬*/
            go_Adapt_AllBlack.GetComponent<SwitchFade>().DoFadeMethod();
        }).AppendInterval(2f)
        .AppendCallback(() =>
        {
            SoundManager.Instance.PlayEffect(SoundName.effect_masterAwkward, 1f);
            go_Tra_MasterInScene.gameObject.SetActive(false);
            go_Tra_ShaInScene.gameObject.SetActive(false);
            go_Tra_WukongInScene.gameObject.SetActive(false);
            go_Tra_PigInScene.gameObject.SetActive(false);
            image_BindAll.SetActive(true);
            // Overwriting endVal makes this second call fade back to 0. The value stays 0 for any
            // later DoFadeMethod on this overlay.
            go_Adapt_AllBlack.GetComponent<SwitchFade>().endVal = 0;
            go_Adapt_AllBlack.GetComponent<SwitchFade>().DoFadeMethod();
        }).SetAutoKill(false).Pause();
        // While animing, mainSeq is left to finish: the loading background catches raycasts, and
        // playback is appended as mainSeq's last callback. Otherwise mainSeq is killed so its
        // remaining steps cannot overlap this sequence.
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

    //做法2的树单击
    public void setFoodForTree()
    {
        // Timeline: the food flies for 0.3s and the tree is struck. The girl dies 3s later, the
        // grandma fades 1.5s after that, and the sky click is enabled 3s later, 7.8 seconds in
        // all.
        Sequence tweener = DOTween.Sequence().AppendCallback(() =>
        {
            image_FlyGrilFood.transform.DOMove(flyGrilFoodPoint.transform.position, 0.3f);
        }).AppendInterval(0.3f).AppendCallback(() =>
        {
            image_FlyGrilFood.SetActive(false);

            image_Sunshine3.DOFade(0.5f, 3f);

            /*
             1、击打树音效
             2、飞虫树渐变为树桩阴影
             3、变为四人尴尬*/
            SoundManager.Instance.PlayEffect(SoundName.effect_crush, 1f);
            // Both tree images fade with their own SwitchFade settings, turning the tree into its
            // stump shadow.
            image_NormalTree.GetComponent<SwitchFade>().DoFadeMethod();
            image_TreeShadow.GetComponent<SwitchFade>().DoFadeMethod();
            Four2NormalAndAwkward();
        }).AppendInterval(3f).AppendCallback(() => {
            //妖魔女渐变为阴影
            //妖魔女HP渐变为死亡
            //云出来
            image_MonsterGirl.GetComponent<SwitchFade>().endVal = 0;
            // endVal was just forced to 0, so the girl fades out whatever value the inspector
            // held.
            image_MonsterGirl.GetComponent<SwitchFade>().DoFadeMethod();
            image_MonsterGirl.transform.DOShakePosition(3f, new Vector3(3f, 3f, 3f));
            SoundManager.Instance.PlayEffect(SoundName.effect_dead, 1f);
            image_DieClound.GetComponent<SwitchFade>().DoFadeMethod();
            go_Tra_DieClound.GetComponent<ChangeTra>().ChangeTraMethod();
            go_Tra_Hp[0].GetComponent<SwitchFade>().DoFadeMethod();
            go_Adapt_Sky.GetComponent<ChangeTra>().ChangeTraMethod();

            // All four sunshine images fade out over 3s, including image_Sunshine3, which the step
            // before had started raising to 0.5.
            image_Sunshine1.DOFade(0, 3f);
            image_Sunshine2.DOFade(0, 3f);
            image_Sunshine3.DOFade(0, 3f);
            image_Sunshine4.DOFade(0, 3f);

        }).AppendInterval(1.5f)
        .AppendCallback(() =>
        {
            image_MonsterGrandma.GetComponent<SwitchFade>().DoFadeMethod();
        }).AppendInterval(3)
        .AppendCallback(() =>
        {
            image_ClickSkySuccess.raycastTarget = true;
        }).SetAutoKill(false).Pause();

        // The start rule is the same as in setFoodForMaster.
        if (animing)
        {
            UIRoot.Instance.m_LoadingBG.raycastTarget = true;
            m_WindowGame.m_PointerTrans.DOPause();
            mainSeq.AppendCallback(() => {
                tweener.Play();
            });
        }
        else
        {
            mainSeq.Kill();
            tweener.Play();
        }

    }

    //做法2的天空成功
    public void clickSkySuccess()
    {
        // Timeline: the sky spins and lights up. At 0.75s the grandma dies, at 1.5s the clouds
        // move, and at 3s the sky turns again while the grandpa fades and the bush moves. At 4.5s
        // image_ClickSkyFailed starts taking raycasts.
        Sequence tweener = DOTween.Sequence().AppendCallback(() =>
        {
            // rotateZ and rotateTime are written before ChangeTraMethod and stay on the component,
            // so the later sky turn reuses rotateTime 1.5.
            go_Adapt_Sky.GetComponent<ChangeTra>().rotateZ = 360f;
            go_Adapt_Sky.GetComponent<ChangeTra>().rotateTime = 1.5f;
            go_Adapt_Sky.GetComponent<ChangeTra>().ChangeTraMethod();
            image_Sunshine1.DOFade(0.5f, 1.5f);
            image_Sunshine2.DOFade(0.5f, 1.5f);
            image_Sunshine3.DOFade(0.5f, 1.5f);
            image_Sunshine4.DOFade(0.5f, 1.5f);
        }).AppendInterval(0.75f)
        .AppendCallback(() =>
        {
            image_MonsterGrandma.GetComponent<SwitchFade>().endVal = 0;
            image_MonsterGrandma.GetComponent<SwitchFade>().DoFadeMethod();
            image_MonsterGrandma.transform.DOShakePosition(3f, new Vector3(3f, 3f, 3f));

            Four2NormalAndAwkward();

            SoundManager.Instance.PlayEffect(SoundName.effect_dead, 1f);
            // An earlier branch may already have faded the die cloud. Its alpha is therefore set
            // back to 1 at once, and its position to (0, -520), before it animates again.
            image_DieClound.GetComponent<Image>().DOFade(1, 0f);
            image_DieClound.GetComponent<SwitchFade>().DoFadeMethod();
            go_Tra_DieClound.transform.localPosition = new Vector3(0f, -520f, 0f);
            go_Tra_DieClound.GetComponent<ChangeTra>().ChangeTraMethod();
            go_Tra_Hp[1].GetComponent<SwitchFade>().DoFadeMethod();
        }).AppendInterval(0.75f)
        .AppendCallback(() => {
            go_Tra_CloundInSky[0].GetComponent<ChangeTra>().ChangeTraMethod();
            go_Tra_CloundInSky[1].GetComponent<ChangeTra>().ChangeTraMethod();
        }).AppendInterval(1.5f)
        .AppendCallback(() =>
        {
            // Only rotateZ changes for the second turn.
            go_Adapt_Sky.GetComponent<ChangeTra>().rotateZ = 180f;
            go_Adapt_Sky.GetComponent<ChangeTra>().ChangeTraMethod();
            image_Sunshine1.DOFade(0, 1.5f);
            image_Sunshine2.DOFade(0, 1.5f);
            image_Sunshine3.DOFade(0, 1.5f);
            image_Sunshine4.DOFade(0, 1.5f);
            image_MonsterGrandpa.GetComponent<SwitchFade>().DoFadeMethod();
            image_Bush.GetComponent<ChangeTra>().ChangeTraMethod();

        }).AppendInterval(1.5f)
        .AppendCallback(() =>
         {
             // image_ClickSkyFailed is only enabled after the whole sequence, so it cannot be
             // clicked mid-animation.
             image_ClickSkyFailed.raycastTarget = true;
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

    //做法2的天空失败
    public void clickSkyFailed()
    {
        // The same two-step failure as setFoodForMaster, but it reports achievement 2.
        Sequence tweener = DOTween.Sequence().AppendCallback(() =>
        {
            Failed(0, 0, 5f);
            GetAchieve(2);
            /* 0、直接背景渐变为全黑
            2、场景全部变为尴尬*/
            go_Adapt_AllBlack.GetComponent<SwitchFade>().DoFadeMethod();

        }).AppendInterval(2f).AppendCallback(() =>
        {
            SoundManager.Instance.PlayEffect(SoundName.effect_masterAwkward, 1f);
            go_Tra_MasterInScene.gameObject.SetActive(false);
            go_Tra_ShaInScene.gameObject.SetActive(false);
            go_Tra_WukongInScene.gameObject.SetActive(false);
            go_Tra_PigInScene.gameObject.SetActive(false);
            image_BindAll.SetActive(true);
            go_Adapt_AllBlack.GetComponent<SwitchFade>().endVal = 0;
            go_Adapt_AllBlack.GetComponent<SwitchFade>().DoFadeMethod();
        }).SetAutoKill(false).Pause();
        // The start rule is the same as in setFoodForMaster.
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

    //做法三（公鸡的胜利）
    public void setChicken()
    {
        // The success path, with achievement 0. The chicken cries, the clouds get new moveX
        // targets and move, the sky spins and the light rises. After 2.5s the grandpa dies and HP
        // indicator 2 fades.
        Sequence tweener = DOTween.Sequence().AppendCallback(() =>
        {
            Success(1, 1, 7f);
            GetAchieve(0);
            /* 公鸡大叫，云动，天空转动
             */
            image_ChickenCry.GetComponent<ChangeTra>().ChangeTraMethod();
            SoundManager.Instance.PlayEffect(SoundName.effect_chickenShout, true);
            // The cloud targets are written before ChangeTraMethod, so these values replace the
            // ones clickSkySuccess used.
            go_Tra_CloundInSky[0].GetComponent<ChangeTra>().moveX = -651;
            go_Tra_CloundInSky[1].GetComponent<ChangeTra>().moveX = 644;
            go_Tra_CloundInSky[0].GetComponent<ChangeTra>().ChangeTraMethod();
            go_Tra_CloundInSky[1].GetComponent<ChangeTra>().ChangeTraMethod();
            go_Adapt_Sky.GetComponent<ChangeTra>().rotateZ = 360f;
            go_Adapt_Sky.GetComponent<ChangeTra>().ChangeTraMethod();
            image_Sunshine1.DOFade(0.5f, 1.5f);
            image_Sunshine2.DOFade(0.5f, 1.5f);
            image_Sunshine3.DOFade(0.5f, 1.5f);
            image_Sunshine4.DOFade(0.5f, 1.5f);
        }).AppendInterval(2.5f).AppendCallback(() =>
        {
            SoundManager.Instance.PlayEffect(SoundName.effect_masterSuccess, 1f);
            image_MonsterGrandpa.GetComponent<SwitchFade>().endVal = 0;
            image_MonsterGrandpa.GetComponent<SwitchFade>().DoFadeMethod();
            image_MonsterGrandpa.transform.DOShakePosition(3f, new Vector3(3f, 3f, 3f));
            /*音效*/
            SoundManager.Instance.PlayEffect(SoundName.effect_dead, 1f);
            // The die cloud is reset, as in clickSkySuccess, before it is reused.
            image_DieClound.GetComponent<Image>().DOFade(1, 0f);
            image_DieClound.GetComponent<SwitchFade>().DoFadeMethod();
            go_Tra_DieClound.transform.localPosition = new Vector3(0f, -520f, 0f);
            go_Tra_DieClound.GetComponent<ChangeTra>().ChangeTraMethod();
            go_Tra_Hp[2].GetComponent<SwitchFade>().DoFadeMethod();
        }).SetAutoKill(false).Pause();
        // The start rule is the same as in setFoodForMaster.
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
    /// Starts the looping SwitchSprit on all four characters, and each one stops itself after its
    /// own repeatCount passes.
    /// </summary>
    private void Four2NormalAndAwkward()
    {
        go_Tra_MasterInScene.GetComponent<SwitchSprit>().switchSprit();
        go_Tra_PigInScene.GetComponent<SwitchSprit>().switchSprit();
        go_Tra_WukongInScene.GetComponent<SwitchSprit>().switchSprit();
        go_Tra_ShaInScene.GetComponent<SwitchSprit>().switchSprit();
    }
}
