/*
 * Plays a scripted cutscene level as a chain of DOTween sequences. Awake shakes the camera and
 * then calls InitGame, which stages the opening scene and unlocks input. The click handlers
 * clickWutian1, clickWutian2 and setGodList each build a paused sequence and either queue it
 * behind mainSeq when animing is set, or kill mainSeq and play it at once. The loading
 * background's raycastTarget works as a shared input lock: set true while a sequence runs, false
 * when it ends. setGodList ends with typed captions, a switch to the CG scene, and the unlock that
 * lets Btn_Finish be clicked.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Level30 : LevelBase {

	/// <summary>
	/// Sequence that a new animation waits behind while animing is true; otherwise it is killed
	/// before the new one plays.
	/// </summary>
	Sequence mainSeq;
	bool animing;
	Window_Bag windowBag;
	public GameObject go_Tra_Clound;
	public GameObject image_WuTianInit;
	public GameObject image_WuTianCatch;
	public GameObject image_WuTianFaint;
	public GameObject image_MasterStand;
	public GameObject image_MasterFear;
	public GameObject image_AllClick;
	public GameObject go_Tra_BubbleBook;
	public GameObject image_AllBlack;
	public GameObject go_Tra_AllBind;
	public GameObject go_Tra_BindPeople;
	public GameObject go_Tra_CloundFight;
	public GameObject image_CloundBecome;
	public GameObject image_FlyGodList;
	public GameObject image_WukongStand;
	public GameObject image_WukongBecome;
	public GameObject image_WukongSave;
	public GameObject image_FlyBook;
	public GameObject go_Tra_Clound1;
	public GameObject go_Tra_Clound2;
	public GameObject go_Adapt_Scene;
	public GameObject go_Tra_CloundForWukong;
	public GameObject[] image_Clound;
	/// <summary>
	/// Starting local position of each cloud, stored in Awake so CloundFly can snap a cloud back
	/// after its flight.
	/// </summary>
	Vector3[] image_CloundRec;
	/// <summary>
	/// Round-robin cursor into image_Clound; CloundFly advances it by one per call and wraps it to
	/// 0.
	/// </summary>
	int indexClound=0;

	/// <summary>
	/// Endless bobbing tween started in InitGame; clickWutian2 kills it before throwing the book.
	/// </summary>
	Tweener tweenerFlot;

	public GameObject image_PurpleLight;

	public GameObject go_Tra_AllScene;
	public GameObject image_CG;
	public GameObject image_AllBlack2;
	public Text[] text1;

	public GameObject go_Tra_WukongFight2;
	public GameObject image_MasterBubble;
	public GameObject go_Tra_HorseBubble;
	public GameObject image_ShaBubble;
	public GameObject go_Tra_PigBubble;

	void Awake() {
		// 首场引导背景图加载完成之前 禁止点击
		UIRoot.Instance.m_LoadingBG.raycastTarget = true;

		tweenerFlot = null;
		go_Tra_Clound2.GetComponent<SwitchSprit> ().switchSprit();
		go_Tra_Clound1.GetComponent<SwitchSprit> ().switchSprit();
		SoundManager.Instance.PlayEffect(SoundName.effect_houseCollapse);
		// The shake lasts 1 second and loops 5 times, so InitGame runs once, about 5 seconds after
		// Awake.
		Camera.main.DOShakePosition (1, new Vector3 (5, 5, 0), 10, 90, true)
			.SetLoops (5, LoopType.Incremental).onComplete = InitGame;

		// Positions are read here, before any cloud tween moves them.
		image_CloundRec = new Vector3[image_Clound.Length];
		for (int i = 0; i < image_Clound.Length; i++) {
			image_CloundRec [i] = image_Clound [i].transform.localPosition;
		}
	}

	public void InitGame(){

		SoundManager.Instance.StopEffect ();

		// Timeline: the figure is caught at 0.5 s, the master switches to the fear pose at 2.0 s,
		// and clicks are allowed again at 2.9 s.
		var tweener = DOTween.Sequence ().AppendInterval (0.5f).AppendCallback(() => {
			image_WuTianInit.SetActive(false);
			image_WuTianCatch.SetActive(true);
			// Moves to Y 265 over 1 second, then restarts from the original Y forever.
			tweenerFlot = image_WuTianCatch.transform.DOLocalMoveY(265, 1).SetLoops(-1, LoopType.Restart).SetEase(Ease.Linear);
			image_MasterStand.transform.DOMove(image_MasterFear.transform.position ,1.5f);
			image_MasterStand.transform.DOScale(new Vector3(0.2f, 0.2f, 0.2f) ,1.5f);
		}).AppendInterval (1.5f).AppendCallback (() => {
			image_MasterStand.SetActive (false);
			image_MasterFear.SetActive (true);
			image_MasterFear.transform.DOShakePosition (1, new Vector3 (5, 2, 0), 10, 90, false, true)
				.SetLoops (-1, LoopType.Restart);
			go_Tra_BubbleBook.SetActive (true);
		}).AppendInterval (0.9f).AppendCallback (() => {
			image_AllClick.SetActive (false);
			UIRoot.Instance.m_LoadingBG.raycastTarget = false;
		}).SetAutoKill (false).Pause ();
		if (animing) {
			UIRoot.Instance.m_LoadingBG.raycastTarget = true;
			m_WindowGame.m_PointerTrans.DOPause ();
			mainSeq.AppendCallback (() => {
				tweener.Play ();
			});
		} else {
			// Kill(false) stops mainSeq without completing it, so none of its remaining callbacks
			// fire.
			if (mainSeq != null)
				mainSeq.Kill (false);
			tweener.Play ();
		}
	}

	public void clickWutian1(){

		windowBag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);

		// Timeline: failure report, achievement 1 and the purple light at 0 s; black screen at 2
		// s; bound scene at 2.5 s.
		var tweener = DOTween.Sequence ().AppendCallback (() => {
			Failed(0,0,4);
			GetAchieve(1);
			image_PurpleLight.SetActive(true);
			SoundManager.Instance.PlayEffect(SoundName.effect_jiguang2);
			SoundManager.Instance.PlayEffectDelay(SoundName.effect_jiguang1, 0.5f);
		}).AppendInterval (2).AppendCallback (() => {
			image_PurpleLight.SetActive(false);
			image_AllBlack.SetActive (true);
			SoundManager.Instance.PlayEffect(SoundName.effect_masterAwkward);
		}).AppendInterval (0.5f).AppendCallback (() => {
			go_Tra_AllBind.SetActive(true);
			go_Tra_BindPeople.SetActive(false);
			image_AllBlack.SetActive (false);
		}).SetAutoKill (false).Pause ();
		if (animing) {
			UIRoot.Instance.m_LoadingBG.raycastTarget = true;
			m_WindowGame.m_PointerTrans.DOPause ();
			mainSeq.AppendCallback (() => {
				tweener.Play ();
			});
		} else {
			if (mainSeq != null)
				mainSeq.Kill (false);
			tweener.Play ();
		}
	}
	public void clickWutian2(){
		
		windowBag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
		var tweener = DOTween.Sequence ().AppendCallback(() => {
			// Stops the bobbing so the figure stays still while the book flies to its position.
			tweenerFlot.Kill (false);
			Failed(0,0,2);
			GetAchieve(2);
			image_FlyBook.transform.DOMove (image_WuTianCatch.transform.position, 0.3f);
		}).AppendInterval(0.3f).AppendCallback(() => {
			image_FlyBook.SetActive(false);
			go_Tra_BubbleBook.SetActive(false);
			image_WuTianCatch.GetComponent<DOTweenAnimation>().DOPlay();
			SoundManager.Instance.PlayEffect(SoundName.effect_flyGoAway);
		}).SetAutoKill (false).Pause ();
		if (animing) {
			UIRoot.Instance.m_LoadingBG.raycastTarget = true;
			m_WindowGame.m_PointerTrans.DOPause ();
			mainSeq.AppendCallback (() => {
				tweener.Play ();
			});
		} else {
			if (mainSeq != null)
				mainSeq.Kill (false);
			tweener.Play ();
		}
	}

	public void setGodList(){
		var tweener = DOTween.Sequence ().AppendCallback(() => {
			// Input stays locked from here until the sequence's last callback, which comes after
			// all the captions.
			UIRoot.Instance.m_LoadingBG.raycastTarget = true;
			m_WindowGame.m_PointerTrans.DOKill(false);
			GetAchieve(0);
			image_FlyGodList.transform.DOMove(image_WukongStand.transform.position, 0.3f);
		}).AppendInterval(0.3f).AppendCallback(() => {
			image_FlyGodList.SetActive(false);
			image_FlyBook.SetActive(false);
			image_CloundBecome.SetActive(true);
			SoundManager.Instance.PlayEffect(SoundName.effect_smokeexplosion);

			// Sets the bag panel's Y to -2000 and the top bar's Y to 2000 so both leave the screen
			// during the cutscene.
			m_WindowBag.m_FullScreenSizeTrans[0].anchoredPosition = new Vector2(m_WindowBag.m_FullScreenSizeTrans[0].anchoredPosition.x, -2000);
			m_WindowGame.m_UITopTrans.anchoredPosition = new Vector2(m_WindowGame.m_UITopTrans.anchoredPosition.x, 2000);
		}).AppendInterval(1).AppendCallback(() => {
			image_WukongStand.SetActive(false);
			image_WukongBecome.SetActive(true);
		}).AppendInterval(image_WukongBecome.GetComponent<DOTweenAnimation>().duration).AppendCallback(() => {
			go_Tra_CloundFight.GetComponent<SwitchSprit>().switchSprit();
			SoundManager.Instance.PlayEffect(SoundName.effect_fight, true);
			go_Tra_BubbleBook.SetActive(false);
		}).AppendInterval(go_Tra_CloundFight.GetComponent<SwitchSprit>().swicthTime).AppendCallback(() => {
			SoundManager.Instance.StopEffectLoop();
			SoundManager.Instance.PlayEffect(SoundName.effect_dead);
			image_WukongBecome.SetActive(false);
			image_MasterFear.SetActive(false);
			image_WuTianCatch.SetActive(false);
			image_WuTianFaint.SetActive(true);
			image_WukongSave.SetActive(true);
			go_Tra_CloundForWukong.GetComponent<SwitchSprit>().switchSprit();
			go_Adapt_Scene.GetComponent<DOTweenAnimation>().DOPlay();
			// Launches one cloud at once and one more every second; CancelInvoke 5 seconds later
			// stops the launches.
			InvokeRepeating("CloundFly", 0, 1);
		}).AppendInterval(5).AppendCallback(() => {
			CancelInvoke();
			image_AllBlack2.SetActive(true);
		});

		// Each line of text 313 is typed into the text1 entry with the same index, and unused
		// entries are hidden. This needs no more lines than text1 has entries.
		string[] strAry = LanguageManager.Instance.GetLanguage("313").Split('\n');
		for (int i = strAry.Length; i < text1.Length; i++) {
			text1[i].gameObject.SetActive(false);
		}
		for (int i = 0; i < strAry.Length; i++) {
			// Typing takes 0.15 s per character, so a 20-character line takes 3 s, followed by a 1
			// s pause.
			tweener.Append(text1[i].DOText(strAry[i],strAry[i].Length*0.15f).SetEase(Ease.Linear));
			tweener.AppendInterval (1);
		}
		tweener.AppendInterval (2);
		tweener.AppendCallback (() => {
			image_AllBlack2.SetActive (false);
			image_CG.SetActive (true);
			go_Adapt_Scene.SetActive(false);
			go_Tra_AllScene.GetComponent<DOTweenAnimation> ().DOPlay();
			go_Tra_WukongFight2.GetComponent<DOTweenAnimation> ().DOPlay();
		}).AppendInterval (go_Tra_WukongFight2.GetComponent<DOTweenAnimation>().duration).AppendCallback (() => {
			image_MasterBubble.SetActive(true);
			image_ShaBubble.SetActive(true);
			go_Tra_HorseBubble.GetComponent<SwitchSprit>().addSprit();
			go_Tra_PigBubble.GetComponent<SwitchSprit>().addSprit();
		}).AppendInterval (3).AppendCallback (() => {
			// Final unlock, reached only after every caption and the bubbles have shown.
			UIRoot.Instance.m_LoadingBG.raycastTarget = false;
		}).SetAutoKill (false).Pause ();
		if (animing) {
			UIRoot.Instance.m_LoadingBG.raycastTarget = true;
			m_WindowGame.m_PointerTrans.DOPause ();
			mainSeq.AppendCallback (() => {
				tweener.Play ();
			});
		} else {
			if (mainSeq != null)
				mainSeq.Kill (false);
			tweener.Play ();
		}
	}

	public void CloundFly(){
		if (indexClound >= image_Clound.Length) {
			indexClound = 0;
		}
		// Uses the integer overload, so x1 is a whole number from -1400 to -1001.
		float x1 = UnityEngine.Random.Range(-1400, -1000);
		// The drop in Y is (130 - x1) * 0.577; for x1 = -1200 that is 1330 * 0.577, about 767.4.
		float y1 = image_Clound [indexClound].transform.localPosition.y - (130 - x1 ) * 0.577f;
		// Path length divided by 266 gives the time. For a cloud at x = 130 and x1 = -1200: dx =
		// 1330 and dy ≈ 767.4, so the length is about 1535.5 and the time about 5.77 s. The tween
		// then runs for 80% of that, about 4.62 s.
		float time = Mathf.Sqrt(Mathf.Pow(x1-image_Clound[indexClound].transform.localPosition.x, 2) + Mathf.Pow((130-x1) * 0.577f, 2)) / 266f;
		float delayTime = UnityEngine.Random.Range (0.2f, 1f);
		// Copies the cursor so OnComplete resets this cloud even after indexClound has moved on.
		int index = indexClound;
		image_Clound [indexClound].transform.DOLocalMove (new Vector3 (x1, y1, 0), time * 0.8f)
			.SetDelay (delayTime).SetEase(Ease.Linear).OnComplete (() => {
				image_Clound [index].transform.localPosition = image_CloundRec [index];
			});
		indexClound++;
	}

	public void Btn_Finish()
	{
		SoundManager.Instance.PlayEffect(SoundName.effect_gameclick);
		// Reports success, then shows the special result screen from the completion callback.
		Success (1, 1, 0, () => {
			WindowManager.Instance.GetWindow<Window_Result>(WindowName.Window_Result).ShowSpecial(1);
		});
	}
}
