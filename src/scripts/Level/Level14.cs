/*
 * Plays the scripted reactions of a UI level. Each public method is a click or pickup handler that
 * builds a paused DOTween Sequence of timed callbacks, which are not auto-killed. The callbacks
 * show, hide, move, shake and sprite-swap scene objects, play sounds and call Failed, Success and
 * GetAchieve. Every handler that builds a sequence ends with the same dispatch: when animing is
 * set, it appends its start to the end of mainSeq; otherwise it kills mainSeq, if any, and plays
 * at once. Handlers pass state through fields: clickRedBoy3 sets isWeaponLotus, which
 * ClickSeatRedBoy1 reads to choose success or failure, and several handlers enable raycasts that
 * make the next image clickable. The bag items L14Weapon and L14Lotus merge into L14LotusAndWeapon
 * through getWeapon or getLotus.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class Level14 : LevelBase
{
    //当前关卡的动效Sequence
    Sequence mainSeq;
    //动效播放过程中自动解锁
    private bool animing = false;

    /// <summary>
    /// Cached Window_Bag, refreshed by clickRedBoy4, getWeapon, getLotus and ClickSeatRedBoy2;
    /// ClickSeatRedBoy1 uses whatever one of those stored last without fetching it again.
    /// </summary>
    private Window_Bag windowBag = null;

    
    public GameObject image_BambooMidLeft;
    public GameObject image_BambooMidRight;
    public GameObject go_Tra_RedBoyStand;
    /// <summary>
    /// Its raycastTarget is switched on by clickBamboo one second after the bamboo changes, so it
    /// only takes clicks from then on.
    /// </summary>
    public Image image_GetBand;
    public GameObject image_FlyBand;
    /// <summary>
    /// World-space target for image_FlyBand in clickRedBoy1; DOMove moves to its position, not its
    /// local position.
    /// </summary>
    public RectTransform bandHitPoint;
    public RectTransform image_RedBoy;
    public GameObject image_FireTop;
    public GameObject go_Tra_MasterSoul;
    public GameObject go_Tra_HorseSoul;
    public GameObject go_Tra_WukongSoul;
    public GameObject go_Tra_PigSoul;
    public GameObject go_Tra_ShaSoul;
    public GameObject image_PigBind;
    public GameObject image_FlyWeapon;
    public RectTransform weaponHitPoint;
    /// <summary>
    /// Starts false and is set true only at the end of clickRedBoy3's sequence; ClickSeatRedBoy1
    /// picks its success branch from it.
    /// </summary>
    private bool isWeaponLotus;

    public GameObject image_SetLotus;
    public GameObject image_Thron;
    public GameObject image_RedBoySeatHappy;
    public GameObject image_RedBoySeatFear;
    public GameObject image_RedBoySeatFire;
    public GameObject image_RedBoySubdue;
    public GameObject image_FireBottom;
    /// <summary>
    /// Raycasts are enabled at the end of clickRedBoy3 and clickRedBoy4, making the seated boy
    /// clickable only after a lotus has been placed.
    /// </summary>
    public Image imageClickSeatRedBoy;
    public RectTransform banDFly2Point;
    /// <summary>
    /// Position passed to GetItem when the combined item is created in getWeapon or getLotus.
    /// </summary>
    public RectTransform mixPoint;
    public GameObject image_FlyLotus;
    public RectTransform flyLotusPoint;
    /// <summary>
    /// Swaps both bamboo halves, then after a 1 s interval makes image_GetBand clickable; the
    /// interval is inside the sequence, so the delay counts from when the sequence actually starts.
    /// </summary>
    public void clickBamboo()
	{
		//创建动画脚本
		Sequence tweener = DOTween.Sequence().AppendCallback(() =>
		{
			image_BambooMidLeft.GetComponent<ChangeTra>().ChangeTraMethod();
            image_BambooMidRight.GetComponent<ChangeTra>().ChangeTraMethod();
        }).AppendInterval(1f).AppendCallback(() =>
        {
            image_GetBand.raycastTarget = true;
        }).SetAutoKill(false).Pause();

		//如果播放动效时点击。需要立即完成当前动效，播放下一个动效
		if (animing)
		{
			//立刻停止当前动效
			//先停止上一个动效的解锁操作
			UIRoot.Instance.m_LoadingBG.raycastTarget = true;
			// Before queueing, the loading background is made to block raycasts and the pointer's
			// tweens are paused, so nothing else is clicked while the new sequence waits behind
			// mainSeq.
			m_WindowGame.m_PointerTrans.DOPause();
			//延迟的运行这个动效，让当前动效被打断
			mainSeq.AppendCallback(() =>
			{
				// AppendCallback adds to the end of mainSeq, so this sequence starts only after
				// everything already queued in mainSeq has played.
				tweener.Play();
			});
		}
		else
		{
			//当前没有动效，直接运行
			mainSeq?.Kill();
			// Reached when animing is false; any stored mainSeq was killed just before, and a null
			// one is skipped by the ?. operator.
			tweener.Play();
		}

	}

    /// <summary>
    /// Failure path: the band flies onto the boy, he changes sprite and shakes while fire appears,
    /// then the master and horse souls rise and drift away. With swicthTime 1, for example, the
    /// sprite switches at 0.5 s, the fire at 1.0 s and the souls at 2.0 s.
    /// </summary>
    public void clickRedBoy1()
    {
        //创建动画脚本
        Sequence tweener = DOTween.Sequence().AppendCallback(() =>
        {
            //时间
            Failed(false, 0, 4f);
            //成就部分
            GetAchieve(1);

            image_RedBoy.GetComponent<ChangeTra>().ChangeTraMethod();
            // DOMove runs on its own, outside the sequence, so the following 0.5 s interval starts
            // the next step before this 0.7 s flight has finished.
            image_FlyBand.transform.DOMove(bandHitPoint.position, 0.7f);
        }).AppendInterval(0.5f).AppendCallback(() =>
        {
            go_Tra_RedBoyStand.GetComponent<SwitchSprit>().switchSprit();
            SoundManager.Instance.PlayEffect(SoundName.effect_stingout);
        }).AppendInterval(go_Tra_RedBoyStand.GetComponent<SwitchSprit>().swicthTime / 2).AppendCallback(() =>
        {
            go_Tra_RedBoyStand.transform.DOShakePosition(5f, new Vector3(3f, 3f, 3f));

            image_FireTop.GetComponent<ChangeTra>().ChangeTraMethod();
        }).AppendInterval(go_Tra_RedBoyStand.GetComponent<SwitchSprit>().swicthTime).AppendCallback(() =>
        {
            SoundManager.Instance.PlayEffect(SoundName.effect_dead);
            go_Tra_MasterSoul.GetComponent<SwitchSprit>().switchSprit();
            // Y rises 800 local units linearly over 4 s while X moves to 10000 over 10 s with
            // InElastic easing, whose motion grows toward the end, so the soul floats up first and
            // then leaves sideways.
            go_Tra_MasterSoul.transform.DOLocalMoveY(800f, 4f).SetEase(Ease.Linear);
            go_Tra_MasterSoul.transform.DOLocalMoveX(10000f, 10f).SetEase(Ease.InElastic);

            // Same rise and drift as the master soul, started in the same callback so both move
            // together.
            go_Tra_HorseSoul.GetComponent<SwitchSprit>().switchSprit();
            go_Tra_HorseSoul.transform.DOLocalMoveY(800f, 4f).SetEase(Ease.Linear);
            go_Tra_HorseSoul.transform.DOLocalMoveX(10000f, 10f).SetEase(Ease.InElastic);
        }).SetAutoKill(false).Pause();

        //如果播放动效时点击。需要立即完成当前动效，播放下一个动效
        if (animing)
        {
            //立刻停止当前动效
            //先停止上一个动效的解锁操作
            UIRoot.Instance.m_LoadingBG.raycastTarget = true;
            m_WindowGame.m_PointerTrans.DOPause();
            //延迟的运行这个动效，让当前动效被打断
            mainSeq.AppendCallback(() =>
            {
                tweener.Play();
            });
        }
        else
        {
            //当前没有动效，直接运行
            mainSeq?.Kill();
            tweener.Play();
        }
    }
    
    /// <summary>
    /// Failure path: the standing boy hops left, the weapon flies into him at 0.5 s, and at 1.0 s
    /// the pig bind sprite switches and the three remaining souls leave the same way as in
    /// clickRedBoy1.
    /// </summary>
    public void clickRedBoy2()
    {
        //创建动画脚本
        Sequence tweener = DOTween.Sequence().AppendCallback(() =>
        {
            //时间
            Failed(false, 0, 3f);
            //成就部分
            GetAchieve(2);

            go_Tra_RedBoyStand.transform.DOLocalMoveX(-100, 0.5f).SetEase(Ease.Linear);
            // Two Yoyo loops of 0.25 s go up to 250 and back, 0.5 s in total, matching the 0.5 s X
            // move so the hop lands as the slide ends.
            go_Tra_RedBoyStand.transform.DOLocalMoveY(250, 0.25f).SetLoops(2, LoopType.Yoyo).SetEase(Ease.OutSine);


        }).AppendInterval(0.5f).AppendCallback(() =>
        {
            // Its 0.5 s flight matches the next interval, so the hit callback at 1.0 s runs as the
            // weapon arrives.
            image_FlyWeapon.transform.DOMove(weaponHitPoint.position, 0.5f).SetEase(Ease.Linear);
        }).AppendInterval(0.5f).AppendCallback(() =>
        {
            SoundManager.Instance.PlayEffect(SoundName.effect_hitBody);
            image_FlyWeapon.SetActive(false);

            image_PigBind.GetComponent<SwitchSprit>().switchSprit();
            SoundManager.Instance.PlayEffect(SoundName.effect_dead);

            go_Tra_WukongSoul.GetComponent<SwitchSprit>().switchSprit();
            go_Tra_WukongSoul.transform.DOLocalMoveY(800f, 4f).SetEase(Ease.Linear);
            go_Tra_WukongSoul.transform.DOLocalMoveX(10000f, 10f).SetEase(Ease.InElastic);

            go_Tra_PigSoul.GetComponent<SwitchSprit>().switchSprit();
            go_Tra_PigSoul.transform.DOLocalMoveY(800f, 4f).SetEase(Ease.Linear);
            go_Tra_PigSoul.transform.DOLocalMoveX(10000f, 10f).SetEase(Ease.InElastic);

            go_Tra_ShaSoul.GetComponent<SwitchSprit>().switchSprit();
            go_Tra_ShaSoul.transform.DOLocalMoveY(800f, 4f).SetEase(Ease.Linear);
            go_Tra_ShaSoul.transform.DOLocalMoveX(10000f, 10f).SetEase(Ease.InElastic);
        }).SetAutoKill(false).Pause();

        //如果播放动效时点击。需要立即完成当前动效，播放下一个动效
        if (animing)
        {
            //立刻停止当前动效
            //先停止上一个动效的解锁操作
            UIRoot.Instance.m_LoadingBG.raycastTarget = true;
            m_WindowGame.m_PointerTrans.DOPause();
            //延迟的运行这个动效，让当前动效被打断
            mainSeq.AppendCallback(() =>
            {
                tweener.Play();
            });
        }
        else
        {
            //当前没有动效，直接运行
            mainSeq?.Kill();
            tweener.Play();
        }
    }
    /// <summary>
    /// Places the lotus first. At 0 s the lotus flies, at 0.3 s it is set on the seat, and at 0.8 s
    /// the boy sits happily. At 1.2 s the thorn sound plays. At 1.3 s the thorns appear, he turns
    /// fearful, isWeaponLotus is set and the seated boy becomes clickable.
    /// </summary>
    public void clickRedBoy3()
    {
        //创建动画脚本
        Sequence tweener = DOTween.Sequence().AppendCallback(() =>
        {
            image_FlyLotus.transform.DOMove(flyLotusPoint.transform.position, 0.3f);
        }).AppendInterval(0.3f).AppendCallback(() =>
        {
            image_FlyLotus.SetActive(false);
            image_SetLotus.SetActive(true);
        }).AppendInterval(0.5f).AppendCallback(() =>
        {
            go_Tra_RedBoyStand.SetActive(false);
            image_RedBoySeatHappy.SetActive(true);

        }).AppendInterval(0.4f).AppendCallback(() =>
        {
            SoundManager.Instance.PlayEffect(SoundName.effect_thornHit, 2f);
        }).AppendInterval(0.1f).AppendCallback(() =>
        {
            image_Thron.SetActive(true);
            image_RedBoySeatHappy.SetActive(false);
            image_RedBoySeatFear.SetActive(true);
            // This flag is what sends a later ClickSeatRedBoy1 down its success branch.
            isWeaponLotus = true;
            imageClickSeatRedBoy.raycastTarget = true;
        }).SetAutoKill(false).Pause();

        //如果播放动效时点击。需要立即完成当前动效，播放下一个动效
        if (animing)
        {
            //立刻停止当前动效
            //先停止上一个动效的解锁操作
            UIRoot.Instance.m_LoadingBG.raycastTarget = true;
            m_WindowGame.m_PointerTrans.DOPause();
            //延迟的运行这个动效，让当前动效被打断
            mainSeq.AppendCallback(() =>
            {
                tweener.Play();
            });
        }
        else
        {
            //当前没有动效，直接运行
            mainSeq?.Kill();
            tweener.Play();
        }
    }
    /// <summary>
    /// Lotus placed from the bag: the same first 0.8 s as clickRedBoy3 but without thorns, so the
    /// boy stays happy and isWeaponLotus is left unchanged.
    /// </summary>
    public void clickRedBoy4()
    {
        // Fetched before the sequence is built, so the deferred callback and later handlers find
        // windowBag set.
        windowBag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        //创建动画脚本
        Sequence tweener = DOTween.Sequence().AppendCallback(() =>
        {
            // The lotus leaves the bag at the moment its flight starts.
            windowBag.DeleteItem("L14Lotus");
            image_FlyLotus.transform.DOMove(flyLotusPoint.transform.position, 0.3f);
        }).AppendInterval(0.3f).AppendCallback(() =>
        {
            image_FlyLotus.SetActive(false);
            image_SetLotus.SetActive(true);
        }).AppendInterval(0.5f).AppendCallback(() =>
        {
            go_Tra_RedBoyStand.SetActive(false);
            image_RedBoySeatHappy.SetActive(true);
            imageClickSeatRedBoy.raycastTarget = true;
        }).SetAutoKill(false).Pause();

        //如果播放动效时点击。需要立即完成当前动效，播放下一个动效
        if (animing)
        {
            //立刻停止当前动效
            //先停止上一个动效的解锁操作
            UIRoot.Instance.m_LoadingBG.raycastTarget = true;
            m_WindowGame.m_PointerTrans.DOPause();
            //延迟的运行这个动效，让当前动效被打断
            mainSeq.AppendCallback(() =>
            {
                tweener.Play();
            });
        }
        else
        {
            //当前没有动效，直接运行
            mainSeq?.Kill();
            tweener.Play();
        }
    }
    /// <summary>
    /// Same failure as clickRedBoy1 without the band flight or the first 0.5 s wait: the sprite
    /// switches at 0, the fire and sting sound come at swicthTime/2, and the souls leave at 1.5 ×
    /// swicthTime.
    /// </summary>
    public void clickRedBoy5()
    {
        //创建动画脚本
        Sequence tweener = DOTween.Sequence().AppendCallback(() =>
        {
            //时间
			Failed(false, 0, 4f);
			//成就部分
			GetAchieve(1);

            go_Tra_RedBoyStand.GetComponent<SwitchSprit>().switchSprit();
        }).AppendInterval(go_Tra_RedBoyStand.GetComponent<SwitchSprit>().swicthTime / 2).AppendCallback(() =>
        {
            go_Tra_RedBoyStand.transform.DOShakePosition(5f, new Vector3(3f, 3f, 3f));

            image_FireTop.GetComponent<ChangeTra>().ChangeTraMethod();
            SoundManager.Instance.PlayEffect(SoundName.effect_stingout);
        }).AppendInterval(go_Tra_RedBoyStand.GetComponent<SwitchSprit>().swicthTime).AppendCallback(() =>
        {
            SoundManager.Instance.PlayEffect(SoundName.effect_dead);

            go_Tra_MasterSoul.GetComponent<SwitchSprit>().switchSprit();
            go_Tra_MasterSoul.transform.DOLocalMoveY(800f, 4f).SetEase(Ease.Linear);
            go_Tra_MasterSoul.transform.DOLocalMoveX(10000f, 10f).SetEase(Ease.InElastic);

            go_Tra_HorseSoul.GetComponent<SwitchSprit>().switchSprit();
            go_Tra_HorseSoul.transform.DOLocalMoveY(800f, 4f).SetEase(Ease.Linear);
            go_Tra_HorseSoul.transform.DOLocalMoveX(10000f, 10f).SetEase(Ease.InElastic);
        }).SetAutoKill(false).Pause();

        //如果播放动效时点击。需要立即完成当前动效，播放下一个动效
        if (animing)
        {
            //立刻停止当前动效
            //先停止上一个动效的解锁操作
            UIRoot.Instance.m_LoadingBG.raycastTarget = true;
            m_WindowGame.m_PointerTrans.DOPause();
            //延迟的运行这个动效，让当前动效被打断
            mainSeq.AppendCallback(() =>
            {
                tweener.Play();
            });
        }
        else
        {
            //当前没有动效，直接运行
            mainSeq?.Kill();
            tweener.Play();
        }
    }

    /// <summary>
    /// Merges the weapon with the lotus only when L14Lotus is already in the bag; otherwise nothing
    /// is built or played. After 1 s both parts are deleted and L14LotusAndWeapon is added at
    /// mixPoint.
    /// </summary>
    public void getWeapon()
    {
        windowBag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        if (windowBag.HasItem("L14Lotus"))
        {
            Sequence tweener = DOTween.Sequence().AppendInterval(1f).AppendCallback(() =>
            {
                // The deletes come first, so both parts are gone before the combined item is
                // added.
                windowBag.DeleteItem("L14Weapon");
                windowBag.DeleteItem("L14Lotus");
                windowBag.GetItem("L14LotusAndWeapon", true, mixPoint.position);
            }).SetAutoKill(false).Pause();
            if (animing)
            {
                //立刻停止当前动效
                //先停止上一个动效的解锁操作
                UIRoot.Instance.m_LoadingBG.raycastTarget = true;
                m_WindowGame.m_PointerTrans.DOPause();
                //延迟的运行这个动效，让当前动效被打断
                mainSeq.AppendCallback(() =>
                {
                    tweener.Play();
                });
            }
            else
            {
                //当前没有动效，直接运行
                mainSeq?.Kill();
                tweener.Play();
            }

        }
    }
    /// <summary>
    /// Mirror of getWeapon for the lotus pickup: it needs L14Weapon already held and waits 0.5 s
    /// instead of 1 s.
    /// </summary>
    public void getLotus()
    {
        windowBag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        if (windowBag.HasItem("L14Weapon"))
        {
            Sequence tweener = DOTween.Sequence().AppendInterval(0.5f).AppendCallback(() =>
            {
                windowBag.DeleteItem("L14Weapon");
                windowBag.DeleteItem("L14Lotus");
                windowBag.GetItem("L14LotusAndWeapon", true, mixPoint.position);
            }).SetAutoKill(false).Pause();

            if (animing)
            {
                //立刻停止当前动效
                //先停止上一个动效的解锁操作
                UIRoot.Instance.m_LoadingBG.raycastTarget = true;
                m_WindowGame.m_PointerTrans.DOPause();
                //延迟的运行这个动效，让当前动效被打断
                mainSeq.AppendCallback(() =>
                {
                    tweener.Play();
                });
            }
            else
            {
                //当前没有动效，直接运行
                mainSeq?.Kill();
                tweener.Play();
            }
        }
    }
    /// <summary>
    /// On success, when isWeaponLotus is true, the band flies to banDFly2Point, L14Band leaves the
    /// bag and the boy is shown subdued after 0.5 s. Otherwise it plays the fire failure, and the
    /// master and horse souls leave at 1.5 s.
    /// </summary>
    public void ClickSeatRedBoy1()
    {
        // Declared outside the branches so the shared dispatch below plays whichever sequence was
        // built.
        Sequence tweener = null;
        if (isWeaponLotus)
            tweener = DOTween.Sequence().AppendCallback(() =>
            {
                Success(true, 1, 2f);
                GetAchieve(0);
                image_FlyBand.transform.DOMove(banDFly2Point.position, 0.5f);
                // windowBag is not fetched in this method; it holds the value stored by whichever
                // earlier handler last fetched it.
                windowBag.DeleteItem("L14Band");
            }).AppendInterval(0.5f).AppendCallback(() =>
            {
                //结束音效
                SoundManager.Instance.PlayEffect(SoundName.effect_cry2);
                image_FlyBand.SetActive(false);

                image_RedBoySeatFear.SetActive(false);
                image_RedBoySubdue.SetActive(true);
            }).SetAutoKill(false).Pause();
        else
            tweener = DOTween.Sequence().AppendCallback(() =>
            {
                Failed(false, 0, 3f);
                GetAchieve(1);
                //变三昧真火，晃一下
                SoundManager.Instance.PlayEffect(SoundName.effect_stingout);
            }).AppendInterval(0.5f).AppendCallback(() =>
            {
                // Both seated sprites are hidden so the fire sprite replaces whichever of them was
                // showing.
                image_RedBoySeatHappy.SetActive(false);

                image_RedBoySeatFear.SetActive(false);
                image_RedBoySeatFire.SetActive(true);
                image_RedBoySeatFire.transform.DOShakePosition(4f, new Vector3(3f, 3f, 3f));
                // Scales the bottom fire to (1,1,1) over 0.5 s from its current scale while it
                // shakes for 4 s.
                image_FireBottom.transform.DOScale(new Vector3(1, 1, 1), 0.5f);
                image_FireBottom.transform.DOShakePosition(4f, new Vector3(3f, 3f, 3f));
            }).AppendInterval(1f).AppendCallback(() =>
            {
                SoundManager.Instance.PlayEffect(SoundName.effect_dead);

                go_Tra_MasterSoul.GetComponent<SwitchSprit>().switchSprit();
                go_Tra_MasterSoul.transform.DOLocalMoveY(800f, 4f).SetEase(Ease.Linear);
                go_Tra_MasterSoul.transform.DOLocalMoveX(10000f, 10f).SetEase(Ease.InElastic);

                go_Tra_HorseSoul.GetComponent<SwitchSprit>().switchSprit();
                go_Tra_HorseSoul.transform.DOLocalMoveY(800f, 4f).SetEase(Ease.Linear);
                go_Tra_HorseSoul.transform.DOLocalMoveX(10000f, 10f).SetEase(Ease.InElastic);
            }).SetAutoKill(false).Pause();


        //如果播放动效时点击。需要立即完成当前动效，播放下一个动效
        if (animing)
        {
            //立刻停止当前动效
            //先停止上一个动效的解锁操作
            UIRoot.Instance.m_LoadingBG.raycastTarget = true;
            m_WindowGame.m_PointerTrans.DOPause();
            //延迟的运行这个动效，让当前动效被打断
            mainSeq.AppendCallback(() =>
            {
                tweener.Play();
            });
        }
        else
        {
            //当前没有动效，直接运行
            mainSeq?.Kill();
            tweener.Play();
        }
    }

    /// <summary>
    /// Always the fire failure, identical to the else branch of ClickSeatRedBoy1, whatever
    /// isWeaponLotus holds.
    /// </summary>
    public void ClickSeatRedBoy2()
    {
        windowBag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        Sequence tweener = DOTween.Sequence().AppendCallback(() =>
        {
            Failed(false, 0, 3f);
            GetAchieve(1);
            //变三昧真火，晃一下
            SoundManager.Instance.PlayEffect(SoundName.effect_stingout);
        }).AppendInterval(0.5f).AppendCallback(() =>
        {
            image_RedBoySeatHappy.SetActive(false);

            image_RedBoySeatFear.SetActive(false);
            image_RedBoySeatFire.SetActive(true);
            image_RedBoySeatFire.transform.DOShakePosition(4f, new Vector3(3f, 3f, 3f));
            image_FireBottom.transform.DOScale(new Vector3(1, 1, 1), 0.5f);
            image_FireBottom.transform.DOShakePosition(4f, new Vector3(3f, 3f, 3f));
        }).AppendInterval(1f).AppendCallback(() =>
        {
            SoundManager.Instance.PlayEffect(SoundName.effect_dead);

            go_Tra_MasterSoul.GetComponent<SwitchSprit>().switchSprit();
            go_Tra_MasterSoul.transform.DOLocalMoveY(800f, 4f).SetEase(Ease.Linear);
            go_Tra_MasterSoul.transform.DOLocalMoveX(10000f, 10f).SetEase(Ease.InElastic);

            go_Tra_HorseSoul.GetComponent<SwitchSprit>().switchSprit();
            go_Tra_HorseSoul.transform.DOLocalMoveY(800f, 4f).SetEase(Ease.Linear);
            go_Tra_HorseSoul.transform.DOLocalMoveX(10000f, 10f).SetEase(Ease.InElastic);
        }).SetAutoKill(false).Pause();

        //如果播放动效时点击。需要立即完成当前动效，播放下一个动效
        if (animing)
        {
            //立刻停止当前动效
            //先停止上一个动效的解锁操作
            UIRoot.Instance.m_LoadingBG.raycastTarget = true;
            m_WindowGame.m_PointerTrans.DOPause();
            //延迟的运行这个动效，让当前动效被打断
            mainSeq.AppendCallback(() =>
            {
                tweener.Play();
            });
        }
        else
        {
            //当前没有动效，直接运行
            mainSeq?.Kill();
            // Same dispatch as the other handlers: with animing false, the sequence starts
            // immediately after any stored mainSeq is killed.
            tweener.Play();
        }
    }

    
}
