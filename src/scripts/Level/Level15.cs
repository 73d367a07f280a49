/*
 * Drives one puzzle scene: each public handler builds its own paused DOTween Sequence of timed
 * callbacks that move, fade, swap and shake scene objects and play sounds. Every handler ends in
 * the same branch on animing. When it is set, the handler blocks input, pauses the pointer tween
 * and queues its sequence to play after mainSeq's current steps. Otherwise it kills mainSeq
 * without completing it and plays at once. The sequences share only mainSeq, animing and the scene
 * objects they move, so their visual results depend on which handlers ran before.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Level15 : LevelBase
{
    /// <summary>
    /// Sequence that handlers either queue behind or kill before playing their own.
    /// </summary>
    Sequence mainSeq;

    /// <summary>
    /// Chooses between queueing behind mainSeq (true) and cutting it off (false).
    /// </summary>
    bool animing = false;

    Window_Bag windowBag;

    public GameObject go_Tra_Crocodile;
    public GameObject image_RiseWater;
    public GameObject go_Tra_PigSoul;
    public GameObject go_Tra_MasterSoul;
    public GameObject go_Tra_ShaSoul;
    public GameObject go_Tra_WukongSoul;
    public GameObject go_Tra_LandMount;
    public GameObject image_FlyApple;
    public RectTransform appleFlyPoint;
    public GameObject image_LandMan;
    public Image imageGetLandMan;
    public GameObject image_FlyLandMan;
    public RectTransform landManPoint2;
    public GameObject image_LackWater2;
    public GameObject go_Tra_DragonBath;
    public GameObject image_DragonFly;
    public GameObject go_Tra_FightClound;
    public GameObject image_DragonFight;
    public GameObject image_CrocodileNormal;
    public GameObject image_MountainLeft;
    public RectTransform mountainLeft;

    // Use this for initialization
    void Start()
    {
    }

    /// <summary>
    /// 点击第一个鳄鱼  是坏结局
    /// </summary>
    public void clickCrocodile1()
    {
        // windowBag is assigned here and in clickCrocodile2.
        windowBag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        // The failure and achievement calls sit in the first callback, so they run when the
        // sequence starts rather than when the handler is called.
        Sequence tweener = DOTween.Sequence()
            .AppendCallback(() =>
            {
                Failed(0, 0, 5);
                GetAchieve(1);

                go_Tra_Crocodile.GetComponent<SwitchSprit>().switchSprit();
                // SetLoops(-1, Yoyo) repeats the shake with no end, so the crocodile keeps shaking
                // until something else kills this tween.
                go_Tra_Crocodile.transform.DOShakePosition(1, new Vector3(2, 2, 2), 10, 90, false, true).SetLoops(-1, LoopType.Yoyo);
                SoundManager.Instance.PlayEffect(SoundName.effect_outWater, true);
            })
            .AppendInterval(go_Tra_Crocodile.GetComponent<SwitchSprit>().swicthTime)
            .AppendCallback(() =>
            {
                go_Tra_Crocodile.GetComponent<SwitchSprit>().swicthGos[1].transform.DOShakePosition(5, new Vector3(3, 3, 3), 10, 90, false, true);
                image_RiseWater.GetComponent<ChangeTra>().ChangeTraMethod();
            })
            .SetAutoKill(false)
            .Pause();
        if (animing)
        {
            // Enabling the loading background as a raycast target keeps further clicks from
            // reaching the scene while the queued sequence waits.
            UIRoot.Instance.m_LoadingBG.raycastTarget = true;
            m_WindowGame.m_PointerTrans.DOPause();
            mainSeq.AppendCallback(() =>
            {
                tweener.Play();
            });             
        }
        else
        {
            // Kill(false) stops mainSeq where it stands without jumping it to its end, so this
            // sequence starts from the current scene state.
            mainSeq.Kill(false);
            tweener.Play();
        }
    }

    public void setLandMan2()
    {
    }
    /// <summary>
    /// 猪和陆地 召唤出人
    /// </summary>
    public void setLandMan()
    {
        // Unlike the other handlers, the achievement is recorded when the handler is called, even
        // if the sequence is queued behind mainSeq.
        GetAchieve(0);
        Sequence tweener = DOTween.Sequence()
            .AppendCallback(() =>
            {
                Success(1, 1, 8);
                image_FlyLandMan.transform.DOMove(mountainLeft.position, 0.5f);
            })
            .AppendInterval(0.3f)
            .AppendCallback(() =>
            {
                // This runs at 0.3 s, before the 0.5 s move ends, so the flying figure is hidden
                // mid-flight.
                image_FlyLandMan.SetActive(false);
                // Jumps the mountain to (784, 133) with a jump height of 400, one jump, over 1 s;
                // the 1 s interval after it waits for the landing.
                mountainLeft.DOJumpAnchorPos(new Vector2(784, 133), 400, 1, 1);
            })
             .AppendInterval(1)
            .AppendCallback(() => {
                SoundManager.Instance.PlayEffect(SoundName.effect_hit);
            })
              .AppendInterval(0.5f)
            .AppendCallback(() => {
                image_LackWater2.GetComponent<Image>().DOFade(0,1.5f);
                    go_Tra_DragonBath.GetComponent<SwitchSprit>().swicthGos[0].SetActive(false);
                go_Tra_DragonBath.GetComponent<SwitchSprit>().swicthGos[1].SetActive(true);
            })
              .AppendInterval(0.7f)
            .AppendCallback(() =>
            {
                // Two 0.2 s local moves send the dragon up in two steps; the second is followed by
                // 0.45 s, leaving 0.25 s before it is hidden.
                go_Tra_DragonBath.GetComponent<SwitchSprit>().swicthGos[1].transform.DOLocalMove(new Vector3(53,490,0),0.2f);
            })
            .AppendInterval(0.2f)
            .AppendCallback(() =>
            {
                go_Tra_DragonBath.GetComponent<SwitchSprit>().swicthGos[1].transform.DOLocalMove(new Vector3(-20,800,0), 0.2f);
            })
            .AppendInterval(0.45f)
             .AppendCallback(() =>
            {
                go_Tra_DragonBath.GetComponent<SwitchSprit>().swicthGos[1].SetActive(false);
                image_DragonFly.SetActive(true);
            })
             .AppendInterval(0.7f)
            .AppendCallback(() =>
            {
                image_DragonFly.transform.DOLocalMove(new Vector3(28,313,0),0.3f);
            })
            .AppendInterval(0.3f)
             .AppendCallback(() =>
            {
               
                image_DragonFly.transform.DOLocalMove(new Vector3(-153,-153,0), 1);
            })
             .AppendInterval(1)
             .AppendCallback(() =>
            {
                go_Tra_FightClound.GetComponent<SwitchSprit>().switchSprit();
                SoundManager.Instance.PlayEffect(SoundName.effect_fight, true);
                image_DragonFly.SetActive(false);
               
            })
            .AppendInterval(go_Tra_FightClound.GetComponent<SwitchSprit>().swicthTime)
            .AppendCallback(() =>
            {
                // Stops the looping fight sound started at the cloud switch before the fight image
                // appears.
                SoundManager.Instance.StopEffectLoop();
                image_DragonFight.SetActive(true);
                image_CrocodileNormal.SetActive(false);
            })

            .SetAutoKill(false)
            .Pause();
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
            mainSeq.Kill(false);
            tweener.Play();
        }
    }
    /// <summary>
    /// 苹果树 召唤出人
    /// </summary>
    public void setApple()
    {
        Sequence tweener = DOTween.Sequence()
            .AppendCallback(() =>
            {
                image_FlyApple.transform.DOMove(appleFlyPoint.position, 0.5f);
            })
            .AppendInterval(0.5f)
            .AppendCallback(() =>
            {
                // The fade takes 2 s from 0.5 s, ending at 2.5 s, while the click target is
                // enabled at 0.5 + 1.5 = 2.0 s, so the figure can be clicked before it is fully
                // visible.
                image_LandMan.GetComponent<Image>().DOFade(1, 2);
                image_LandMan.GetComponent<ChangeTra>().ChangeTraMethod();
                SoundManager.Instance.PlayEffect(SoundName.effect_lightLoop);

            })
            .AppendInterval(1.5f)
            .AppendCallback(() =>
            {
                // Makes the appeared figure clickable only once the sequence reaches this step.
                imageGetLandMan.raycastTarget = true;


            })

            .SetAutoKill(false)
            .Pause();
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
            mainSeq.Kill(false);
            tweener.Play();
        }
    }
    /// <summary>
    /// 点击第二个鳄鱼  是坏结局
    /// </summary>
    public void clickCrocodile2()
    {
        windowBag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        Sequence tweener = DOTween.Sequence()
           .AppendCallback(() =>
           {
               Failed(0, 0, 6);
               GetAchieve(2);

               // Steps are timed as 0.3 s hide, 0.6 s ChangeTra, 2.6 s drop, 2.9 s hit, 3.1 s
               // souls.
               image_FlyLandMan.transform.DOMove(landManPoint2.position, 0.3f);
           })
            .AppendInterval(0.3f)
           .AppendCallback(() =>
           {
               image_FlyLandMan.SetActive(false);
           })
             .AppendInterval(0.3f)
         .AppendCallback(() =>
         {
             go_Tra_LandMount.GetComponent<ChangeTra>().ChangeTraMethod();

         })
            .AppendInterval(2)
          .AppendCallback(() =>
          {
              // Ease.InCubic accelerates the 0.3 s drop, and the 0.3 s interval after it makes the
              // hit sound land as the move ends.
              go_Tra_LandMount.transform.DOLocalMoveY(-80, 0.3f).SetEase(Ease.InCubic);
          })
           .AppendInterval(0.3f)
       .AppendCallback(() =>
       {
           SoundManager.Instance.PlayEffect(SoundName.effect_hit);
           go_Tra_Crocodile.SetActive(false);
       })
          .AppendInterval(0.2f)
           .AppendCallback(() =>
           {
               go_Tra_WukongSoul.GetComponent<SwitchSprit>().switchSprit();
               // The Y and X moves are separate tweens on different axes, so they run together: Y
               // rises linearly over 8 s while X runs 10 s with InElastic easing.
               go_Tra_WukongSoul.transform.DOLocalMoveY(1600, 8).SetEase(Ease.Linear);
               go_Tra_WukongSoul.transform.DOLocalMoveX(10000, 10).SetEase(Ease.InElastic);
               go_Tra_PigSoul.GetComponent<SwitchSprit>().switchSprit();
               go_Tra_PigSoul.transform.DOLocalMoveY(1600, 8).SetEase(Ease.Linear);
               go_Tra_PigSoul.transform.DOLocalMoveX(10000, 10).SetEase(Ease.InElastic);
               SoundManager.Instance.PlayEffect(SoundName.effect_dead);
           })
            .SetAutoKill(false)
            .Pause();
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
            mainSeq.Kill(false);
            tweener.Play();
        }

    }
}
