/*
 * Runs a Unity level as a set of click handlers, each of which builds a paused DOTween Sequence of
 * timed callbacks and then either plays it at once or queues it behind mainSeq. clickIceSurface1
 * opens the ice cave and sets isHasCave. The other ice handlers check that flag, so the order of
 * clicks decides which handler runs. The success branch (clickIceSurface2) and the two failure
 * branches (clickIceSurface3 and clickIceSurface4) each drive basket, fish, tortoise or soul
 * animations. Awake converts the waypoint transforms into local-position lists for the basket and
 * fish path tweens.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class Level17 : LevelBase {
    /// <summary>
    /// Shared tween that every handler either kills or extends. While animing is true, a new
    /// handler's sequence is appended to the end of mainSeq instead of cutting it off.
    /// </summary>
    DG.Tweening.Sequence mainSeq;
    /// <summary>
    /// Picks the branch at the end of each handler: queue behind mainSeq when true, kill mainSeq
    /// and play right away when false.
    /// </summary>
    bool animing = false;
	Window_Bag windowBag;
	#region 交互对象
	public GameObject m_BedGo;
	public GameObject m_BadBasket;
	public GameObject m_GoodBasket;
	public GameObject image_IceSurface;
	public GameObject wukongStandMask;
	public GameObject image_WukongStand;
	public GameObject image_Spray;
	public GameObject go_Tra_WukongSoul;
	public GameObject image_IceCave;
	
	public GameObject image_TortoiseInLake;
	public GameObject image_FlyRake;
	public GameObject image_FlyBadBasket;
	public GameObject image_BambooMidRight;
	public GameObject image_BambooMidLeft;
	public GameObject image_BadBasketInLake;
	public GameObject image_Fish;
	public GameObject image_BasketSmall;
	
	/// <summary>
	/// Snapshot of the waypoint local positions taken in Awake. Moving the marker transforms later
	/// does not change the basket path.
	/// </summary>
	List<Vector3> basketWayPointV3;
	public RectTransform[] basketWayPointTra;
	/// <summary>
	/// Set only when the rake reaches the ice in clickIceSurface1. clickIceSurface2 and
	/// clickIceSurface3 need it to be true, and clickIceSurface4 needs it to be false.
	/// </summary>
	bool isHasCave = false;
	/// <summary>
	/// Kept as a field so that later callbacks of the same sequence can pause and resume the
	/// bad-basket path while it is running.
	/// </summary>
	Tweener badBasketTweener;
	List<Vector3> fishWayPointV3;
	public RectTransform[] fishWayPointTra;
	public RectTransform setFishPoint;

	public GameObject image_FishMask;
	public GameObject go_Adapt_Wukong;
	public GameObject go_Tra_TornadoHasWukong;
	public GameObject go_Tra_Tornado;
	public RectTransform image_NormalGod;
	public GameObject image_FlyRattan;
	public GameObject image_SuccessGod;
	public Image image_GetRattan;
	public GameObject image_FlyGoodBasket;
	public GameObject image_GoodBasketInLake;
	public GameObject image_TortoiseGo;

	public GameObject image_SuccessAllGo;

	public GameObject[] AllStand;
	#endregion
	/// <summary>
	/// Copies localPosition rather than world position because the paths are played with
	/// DOLocalPath. The copy happens once, before any handler can use the lists.
	/// </summary>
	void Awake() {

		basketWayPointV3 = new List<Vector3>();
		foreach (RectTransform tra in basketWayPointTra) {
			basketWayPointV3.Add(tra.localPosition);
		}
		fishWayPointV3 = new List<Vector3>();
		foreach (RectTransform tra in fishWayPointTra) {
			fishWayPointV3.Add(tra.localPosition);
		}
	}
	#region 点击冰面

	public void clickIceSurface1() {
		// Every AppendInterval that takes a DOTweenAnimation's duration reads that value while the
		// sequence is being built, not when the step runs. SetAutoKill(false).Pause() keeps the
		// sequence alive and idle until one of the branches below plays it.
		Sequence tweener = DOTween.Sequence()
		.AppendCallback(() => {
			isHasCave = true;
			image_FlyRake.transform.DOMove(image_IceCave.transform.position, 0.3f);
		}).AppendInterval(0.3f)
		.AppendCallback(() => {
			SoundManager.Instance.PlayEffect(SoundName.effect_iceBroken);
			image_FlyRake.SetActive(false);
			image_IceCave.GetComponent<DOTweenAnimation>().DOPlay();
		}).AppendInterval(image_IceCave.GetComponent<DOTweenAnimation>().duration)
		.AppendCallback(() => {
			image_TortoiseInLake.GetComponent<DOTweenAnimation>().DOPlay();
		}).AppendInterval(image_TortoiseInLake.GetComponent<DOTweenAnimation>().duration)
		.AppendCallback(() => {
			// The rattan image takes raycasts only after the tortoise animation has finished.
			image_GetRattan.raycastTarget = true;

		}).SetAutoKill(false).Pause();

		if (animing) {
			// Turns on the loading background as a raycast target and pauses the pointer tween so
			// that the queued sequence can start only after mainSeq reaches its end.
			UIRoot.Instance.m_LoadingBG.raycastTarget = true;
			m_WindowGame.m_PointerTrans.DOPause();
			mainSeq.AppendCallback(() => { tweener.Play(); });
		} else {
			// Kill(false) stops mainSeq without jumping it to its end state, so none of its
			// remaining callbacks fire.
			mainSeq.Kill(false);
			tweener.Play();
		}
	}
	public void clickIceSurface2() {

		windowBag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
		Sequence tweener = null;
		// With no cave yet, the click does nothing. The early return comes before any sequence is
		// built.
		if (!isHasCave) {////如果还没有洞，就点击冰面中央，不触发
			return;
		}
		tweener = DOTween.Sequence()
		.AppendCallback(() => {
			Success(1, 1, 11f, null);
			GetAchieve(0);
			image_FlyGoodBasket.transform.DOMove(image_IceCave.transform.position, 0.3f);
		}).AppendInterval(0.3f)
		.AppendCallback(() => {
			image_FlyGoodBasket.SetActive(false);
			// The 5-second path matches the AppendInterval(5) that follows, so the ice closes only
			// after the basket has arrived.
			image_GoodBasketInLake.transform.DOLocalPath(basketWayPointV3.ToArray(), 5f, PathType.CatmullRom).SetEase(Ease.Linear);

			m_BedGo.SetActive(true);
			m_BadBasket.SetActive(false);
			m_GoodBasket.SetActive(true);
		}).AppendInterval(5)
		.AppendCallback(() => {
			image_IceSurface.GetComponent<DOTweenAnimation>().DOPlay();
			image_IceCave.GetComponent<DOTweenAnimation>().DOPlayBackwards();

		}).AppendInterval(image_IceSurface.GetComponent<DOTweenAnimation>().duration)
		.AppendCallback(() => {
			SoundManager.Instance.PlayEffect(SoundName.effect_outWater);
			image_TortoiseGo.GetComponent<DOTweenAnimation>().DOPlay();
		}).AppendInterval(image_TortoiseGo.GetComponent<DOTweenAnimation>().duration)
		.AppendCallback(() => {
			image_SuccessAllGo.SetActive(true);
			foreach (var item in AllStand) {
				item.SetActive(false);
			}
		}).AppendInterval(0.2f)
		.AppendCallback(() => {
			// Last step, 0.2 seconds after the success image appears and the stand objects are
			// hidden. It slides the tortoise linearly to local (-165, 57) over 3 seconds.
			image_TortoiseGo.transform.DOLocalMove(new Vector3(-165, 57, 0), 3f).SetEase(Ease.Linear);

		}).SetAutoKill(false).Pause();
		if (animing) {
			UIRoot.Instance.m_LoadingBG.raycastTarget = true;
			m_WindowGame.m_PointerTrans.DOPause();
			mainSeq.AppendCallback(() => { tweener.Play(); });
		} else {
			mainSeq.Kill(false);
			tweener.Play();
		}
	}
	public void clickIceSurface3() {

		windowBag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
		Sequence tweener = null;
		if (!isHasCave) {
			return;
		}
		tweener = DOTween.Sequence()
		.AppendCallback(() => {
			Failed(0, 0, 12f, null);
			GetAchieve(1);
			image_FlyBadBasket.transform.DOMove(image_IceCave.transform.position, 0.3f);
			image_TortoiseInLake.GetComponent<DOTweenAnimation>().DOPlayBackwards();//乌龟钻出来

		}).AppendInterval(0.3f)
		.AppendCallback(() => {
			image_FlyBadBasket.SetActive(false);
			// The path lasts 6 seconds, but the next step pauses it 4 seconds in.
			// SetAutoKill(false) keeps the tween reusable so that the later Play can resume it.
			badBasketTweener = image_BadBasketInLake.transform.DOLocalPath(basketWayPointV3.ToArray(), 6f, PathType.CatmullRom).SetEase(Ease.Linear).SetAutoKill(false);

			m_BedGo.SetActive(true);
		}).AppendInterval(4f)
		.AppendCallback(() => {
			// worldPositionStays is false, so the mask keeps its local values and lands relative
			// to setFishPoint.
			image_FishMask.transform.SetParent(setFishPoint, false);
			// The basket holds still while the fish path starts with OutCubic easing, which covers
			// most of its distance early. Play resumes the basket 0.05 seconds later for its last
			// 2 seconds.
			badBasketTweener.Pause();
			image_Fish.transform.DOLocalPath(fishWayPointV3.ToArray(), 4f, PathType.CatmullRom).SetEase(Ease.OutCubic);

		}).AppendInterval(0.05f).AppendCallback(() => {//鱼已经过来咬住wukong了
			badBasketTweener.Play();
		}).AppendInterval(3f)
		.AppendCallback(() => {
			go_Tra_Tornado.GetComponent<SwitchSprit>().switchSprit();
			go_Tra_Tornado.GetComponent<DOTweenAnimation>().DOPlay();
			SoundManager.Instance.PlayEffect(SoundName.effect_wind2);
		}).AppendInterval(go_Tra_Tornado.GetComponent<DOTweenAnimation>().duration)
		.AppendCallback(() => {
			SoundManager.Instance.PlayEffect(SoundName.effect_masterAwkward);
			go_Adapt_Wukong.SetActive(false);
			go_Tra_TornadoHasWukong.GetComponent<SwitchSprit>().switchSprit();
			go_Tra_TornadoHasWukong.GetComponent<DOTweenAnimation>().DOPlay();
		}).SetAutoKill(false).Pause();

		if (animing) {
			UIRoot.Instance.m_LoadingBG.raycastTarget = true;
			m_WindowGame.m_PointerTrans.DOPause();
			mainSeq.AppendCallback(() => { tweener.Play(); });
		} else {
			mainSeq.Kill(false);
			tweener.Play();
		}
	}
	public void clickIceSurface4() {

		windowBag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
		Sequence tweener = null;
		// This branch runs only before the cave exists, so it cannot follow clickIceSurface1.
		if (isHasCave) {//如果点击之前已经有洞了
			return;
		}
		tweener = DOTween.Sequence()
		.AppendCallback(() => {
			Failed(0, 0, 5f, null);
			GetAchieve(2);
			wukongStandMask.GetComponent<DOTweenAnimation>().DOPlay();
			// The wobble starts at -5 degrees and yoyos to +5 for 5 loops of 0.3 seconds, which
			// takes 1.5 seconds. An odd loop count ends at +5, so the next step resets the
			// rotation to 0.
			wukongStandMask.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, -5));
			wukongStandMask.transform.DOLocalRotate(new Vector3(0, 0, 5), 0.3f).SetLoops(5, LoopType.Yoyo);

		}).AppendInterval(wukongStandMask.GetComponent<DOTweenAnimation>().duration + 0.1f)
		.AppendCallback(() => {
			wukongStandMask.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
			image_IceCave.GetComponent<DOTweenAnimation>().DOPlay();
			image_TortoiseInLake.GetComponent<DOTweenAnimation>().DOPlayBackwards();//乌龟钻出来

		}).AppendInterval(image_IceSurface.GetComponent<DOTweenAnimation>().duration)
		.AppendCallback(() => {
			image_WukongStand.GetComponent<DOTweenAnimation>().DOPlay();
			SoundManager.Instance.PlayEffect(SoundName.effect_fallInWater);
			image_Spray.GetComponent<DOTweenAnimation>().DOPlay();
		}).AppendInterval(image_Spray.GetComponent<DOTweenAnimation>().duration)
		.AppendCallback(() => {
			SoundManager.Instance.PlayEffect(SoundName.effect_dead);
			SoundManager.Instance.PlayEffect(SoundName.effect_masterAwkward);
			go_Tra_WukongSoul.GetComponent<SwitchSprit>().switchSprit();
			// Two separate tweens move the soul on each axis: Y to 2400 over 8 seconds linearly,
			// and X to 2000 over 5 seconds with InElastic easing.
			go_Tra_WukongSoul.transform.DOLocalMoveY(2400, 8).SetEase(Ease.Linear);
			go_Tra_WukongSoul.transform.DOLocalMoveX(2000, 5).SetEase(Ease.InElastic);

		}).SetAutoKill(false).Pause();
		if (animing) {
			UIRoot.Instance.m_LoadingBG.raycastTarget = true;
			m_WindowGame.m_PointerTrans.DOPause();
			mainSeq.AppendCallback(() => { tweener.Play(); });
		} else {
			mainSeq.Kill(false);
			tweener.Play();
		}
	}
	#endregion

	/// <summary>
	/// Plays both halves of the middle bamboo together, with no sequence and no check of animing or
	/// mainSeq.
	/// </summary>
	public void clickBambooMid() {
		image_BambooMidRight.GetComponent<DOTweenAnimation>().DOPlay();
		image_BambooMidLeft.GetComponent<DOTweenAnimation>().DOPlay();
	}

	//点击普通神仙1,拿到差的篮子
	public void clickNormalGod1() {
		windowBag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
		Sequence tweener = DOTween.Sequence()
		.AppendCallback(() => {
			// The item comes from Vector3.zero, unlike the good basket, which starts at the god's
			// position.
			windowBag.GetItem("L17BadBasket", true, Vector3.zero);
			image_BasketSmall.SetActive(false);
		}).SetAutoKill(false).Pause();

		if (animing) {
			UIRoot.Instance.m_LoadingBG.raycastTarget = true;
			m_WindowGame.m_PointerTrans.DOPause();
			mainSeq.AppendCallback(() => { tweener.Play(); });
		} else {
			mainSeq.Kill(false);
			tweener.Play();
		}
	}
	public void clickNormalGod2() {
		windowBag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
		Sequence tweener = DOTween.Sequence()
		.AppendCallback(() => {
			// The rattan flies to the god's world position in 0.3 seconds. The following
			// 0.3-second interval makes the hand-over wait for it to arrive.
			image_FlyRattan.transform.DOMove(image_NormalGod.position, 0.3f);
		}).AppendInterval(0.3f)
		.AppendCallback(() => {
			image_FlyRattan.SetActive(false);
			windowBag.GetItem("L17GoodBasket", true, image_NormalGod.position);
			image_NormalGod.gameObject.SetActive(false);
			image_SuccessGod.SetActive(true);
			image_BasketSmall.SetActive(false);
		}).SetAutoKill(false).Pause();
		if (animing) {
			UIRoot.Instance.m_LoadingBG.raycastTarget = true;
			m_WindowGame.m_PointerTrans.DOPause();
			mainSeq.AppendCallback(() => { tweener.Play(); });
		} else {
			mainSeq.Kill(false);
			tweener.Play();
		}
	}
	/// <summary>
	/// Plays the tortoise animation backwards directly, outside the sequence system.
	/// </summary>
	public void getRattan() {
		image_TortoiseInLake.GetComponent<DOTweenAnimation>().DOPlayBackwards();
	}




}
