/*
 * Plays this level's scripted scenes as DOTween sequences that switch scene objects on and off,
 * play sounds, and report success, failure or achievements through the base class. Each public
 * handler builds a paused sequence that is not auto-killed, then dispatches it the same way. If
 * animing is set, the handler raises the loading blocker, pauses the pointer tween and queues the
 * sequence at the end of mainSeq. Otherwise it kills mainSeq and plays the sequence at once. The
 * pickup handlers and setLoop set isLoopOnHead, and clickRobber2 reads it to choose between the
 * winning and the failing ending.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
public class Level1 : LevelBase {
	/// <summary>
	/// Set by setLoop and by a pickup that completes the Wukong and loop pair; clickRobber2
	/// branches on it.
	/// </summary>
	private bool isLoopOnHead;
	/// <summary>
	/// Carries getLoop's bag check from its first callback to its second, 0.6 s later.
	/// </summary>
	private bool isLoop;
	/// <summary>
	/// Carries getWukong's bag check across the same 0.6 s gap.
	/// </summary>
	private bool isWukong;
	private Sequence mainSeq;
	private bool animing;
	private Window_Bag windowBag;
	public GameObject image_MasterBlackLine;
	public GameObject image_WukongStand;
	public GameObject go_Tra_RobberNormal;
	public RectTransform go_Tra_FightClound;
	public GameObject image_RobberWin;
	public GameObject image_MasterRide;
	public GameObject image_MasterWin;
	public GameObject go_Tra_MasterWin;
	public GameObject image_WukongEscapeNoLoop;
	public GameObject image_MasterAwkward;
	public GameObject image_WukongMark;
	public RectTransform go_Tra_WukongEscapeNoLoop;
	public RectTransform go_Tra_WukongEscapeHasLoop;
	public GameObject image_WukongLoop;
	public GameObject image_WukongEscapeHasLoop1;
	public GameObject image_WukongEscapeComeBack;
	public RectTransform go_Tra_MasterCurse;
	public RectTransform go_Adapt_SuccessGo;
	public RectTransform[] image_Rune;
	public GameObject go_Tra_MasterAndWukong;
	public GameObject image_FlyLoop;
	public GameObject image_FlyWukong;
	/// <summary>
	/// Uses the windowBag cached by getWukong or getLoop, so one of them must have run first.
	/// </summary>
	public void setLoop () {
		Sequence tweener = DOTween.Sequence ().AppendCallback (() => {
			isLoopOnHead = true;
			windowBag.DeleteItem ("L1Loop");
			// The move takes 0.3 s, matching the interval that follows, so the flying image is
			// hidden just as it arrives.
			image_FlyLoop.transform.DOMove (image_WukongLoop.transform.position, 0.3f);
		}).AppendInterval (0.3f).AppendCallback (() => {
			image_FlyLoop.SetActive (false);
			image_WukongLoop.SetActive (true);
		}).SetAutoKill (false).Pause ();
		// Kill(false) stops mainSeq without jumping to its end, so its remaining callbacks never
		// fire.
		if (animing) {
			UIRoot.Instance.m_LoadingBG.raycastTarget = true;
			m_WindowGame.m_PointerTrans.DOPause ();
			mainSeq.AppendCallback (() => {
				tweener.Play ();
			});
		} else {
			mainSeq.Kill (false);
			tweener.Play ();
		}
	}
	/// <summary>
	/// Picking up Wukong only matters if the loop is already in the bag; getLoop checks the
	/// reverse, so the pair is joined in either order.
	/// </summary>
	public void getWukong () {
		windowBag = WindowManager.Instance.GetWindow<Window_Bag> (WindowName.Window_Bag);
		Sequence tweener = DOTween.Sequence ().AppendInterval (0.5f).AppendCallback (() => {
			if (windowBag.HasItem ("L1Loop")) {
				isLoopOnHead = true;
				isWukong = true;
			}
		}).AppendInterval (0.6f).AppendCallback (() => {
			if (isWukong) {
				windowBag.DeleteItem ("L1Loop");
				windowBag.DeleteItem ("L1Wukong");
				image_WukongStand.SetActive (true);
				image_WukongLoop.SetActive (true);
			}
		}).SetAutoKill (false).Pause ();
		if (animing) {
			UIRoot.Instance.m_LoadingBG.raycastTarget = true;
			m_WindowGame.m_PointerTrans.DOPause ();
			mainSeq.AppendCallback (() => {
				tweener.Play ();
			});
		} else {
			mainSeq.Kill (false);
			tweener.Play ();
		}
	}
	public void getLoop () {
		windowBag = WindowManager.Instance.GetWindow<Window_Bag> (WindowName.Window_Bag);
		Sequence tweener = DOTween.Sequence ().AppendInterval (0.5f).AppendCallback (() => {
			if (windowBag.HasItem ("L1Wukong")) {
				isLoopOnHead = true;
				isLoop = true;
			}
		}).AppendInterval (0.6f).AppendCallback (() => {
			// isLoopOnHead is set a second time here although the first callback already set it
			// whenever isLoop became true.
			if (isLoop) {
				isLoopOnHead = true;
				windowBag.DeleteItem ("L1Loop");
				windowBag.DeleteItem ("L1Wukong");
				image_WukongStand.SetActive (true);
				image_WukongLoop.SetActive (true);
			}
		}).SetAutoKill (false).Pause ();
		if (animing) {
			UIRoot.Instance.m_LoadingBG.raycastTarget = true;
			m_WindowGame.m_PointerTrans.DOPause ();
			mainSeq.AppendCallback (() => {
				tweener.Play ();
			});
		} else {
			mainSeq.Kill (false);
			tweener.Play ();
		}
	}
	public void clickRobber () {
		Sequence tweener = DOTween.Sequence ().AppendCallback (() => {
			// The failure report is made at the start of the sequence, while the rest of the scene
			// plays out over 0.3 + 1.2 + 0.5 = 2.0 s.
			Failed (0, 0, 3.5f);
			GetAchieve (1);
			image_FlyWukong.transform.DOMove (go_Tra_RobberNormal.transform.position, 0.3f);
		}).AppendInterval (0.3f).AppendCallback (() => {
			image_FlyWukong.SetActive (false);
			go_Tra_RobberNormal.SetActive (false);
			go_Tra_FightClound.GetComponent<SwitchSprit> ().switchSprit ();
			SoundManager.Instance.PlayEffect (SoundName.effect_fight);
		}).AppendInterval (1.2f).AppendCallback (() => {
			SoundManager.Instance.StopEffect ();
			image_RobberWin.SetActive (true);
		}).AppendInterval (0.5f).AppendCallback (() => {
			image_MasterBlackLine.SetActive (true);
			SoundManager.Instance.PlayEffect (SoundName.effect_masterAwkward);
		}).SetAutoKill (false).Pause ();
		if (animing) {
			UIRoot.Instance.m_LoadingBG.raycastTarget = true;
			m_WindowGame.m_PointerTrans.DOPause ();
			mainSeq.AppendCallback (() => {
				tweener.Play ();
			});
		} else {
			mainSeq.Kill (false);
			tweener.Play ();
		}
	}
	public void clickRobber2 () {
		// Assigned in both branches below before the shared dispatch, which captures it in the
		// queued callback.
		Sequence tweener = null;
		if (isLoopOnHead) {
			tweener = DOTween.Sequence ().AppendCallback (() => {
				// Winning ending, reached only when the loop is on Wukong's head.
				Success (1, 1, 9);
				GetAchieve (0);
				image_MasterRide.SetActive (false);
				go_Tra_RobberNormal.SetActive (false);
				go_Tra_FightClound.GetComponent<SwitchSprit> ().switchSprit ();
				SoundManager.Instance.PlayEffect (SoundName.effect_fight);
			}).AppendInterval (1.2f).AppendCallback (() => {
				SoundManager.Instance.PlayEffect (SoundName.effect_masterHe);
				go_Tra_MasterWin.SetActive (true);
				image_WukongMark.SetActive (true);
			}).AppendInterval (0.8f).AppendCallback (() => {
				SoundManager.Instance.PlayEffect (SoundName.effect_masterAwkward);
				image_WukongStand.SetActive (false);
				image_WukongMark.SetActive (false);
				image_MasterWin.SetActive (false);
				image_MasterAwkward.SetActive (true);
				image_WukongEscapeHasLoop1.SetActive (true);
			}).AppendInterval (0.7f).AppendCallback (() => {
				SoundManager.Instance.PlayEffect (SoundName.effect_runAway);
				// Moves to local (-20, -200) over 0.1 s; the next 0.1 s interval lets it arrive
				// before ChangeTraMethod runs.
				go_Tra_WukongEscapeHasLoop.DOLocalMoveX (-20, 0.1f);
				go_Tra_WukongEscapeHasLoop.DOLocalMoveY (-200, 0.1f);
			}).AppendInterval (0.1f).AppendCallback (() => {
				go_Tra_WukongEscapeHasLoop.GetComponent<ChangeTra> ().ChangeTraMethod ();

			}).AppendInterval (0.8f).AppendCallback (() => {
				image_WukongEscapeHasLoop1.SetActive (false);
				image_WukongEscapeComeBack.SetActive (true);
				image_MasterAwkward.SetActive (false);
				go_Tra_MasterCurse.GetComponent<SwitchSprit> ().switchSprit ();
				SoundManager.Instance.PlayEffect (SoundName.effect_adml);
				// The runes are shown and hidden through the parent of image_Rune[0], and indices
				// 0 to 4 are used, so the array needs at least five entries.
				image_Rune [0].transform.parent.gameObject.SetActive (true);
				// The 25 s drifts run longer than the scene; the parent is hidden when the curse
				// ends, which cuts them off on screen.
				image_Rune [0].transform.DOLocalMoveY (400, 25f);
				image_Rune [1].transform.DOLocalMoveX (200, 25f);
				image_Rune [1].transform.DOLocalMoveY (400, 25f);
				image_Rune [2].transform.DOLocalMoveX (200, 25f);
				image_Rune [3].transform.DOLocalMoveX (-400, 25f);
				image_Rune [3].transform.DOLocalMoveY (400, 25f);
				image_Rune [4].transform.DOLocalMoveX (-400, 25f);
			}).AppendInterval (2).AppendCallback (() => {
				SoundManager.Instance.PlayEffect (SoundName.effect_runAway);
			}).AppendInterval (go_Tra_MasterCurse.GetComponent<SwitchSprit> ().swicthTime - 2).AppendCallback (() => {
				image_WukongEscapeComeBack.SetActive (false);
				image_Rune [0].transform.parent.gameObject.SetActive (false);
				go_Tra_MasterWin.SetActive (false);
				image_MasterRide.SetActive (true);
				image_WukongStand.SetActive (true);
				image_WukongLoop.SetActive (true);
			}).AppendInterval (0.5f).AppendCallback (() => {
				// Restores the riding pose and then runs the final transform change half a second
				// later.
				go_Tra_MasterAndWukong.GetComponent<ChangeTra> ().ChangeTraMethod ();
			}).SetAutoKill (false).Pause ();
		} else {
			// Failing ending, without the loop.
			tweener = DOTween.Sequence ().AppendCallback (() => {
				Failed (0, 0, 4.5f);
				GetAchieve (2);
				image_MasterRide.SetActive (false);
				go_Tra_RobberNormal.SetActive (false);
				go_Tra_FightClound.GetComponent<SwitchSprit> ().switchSprit ();
				SoundManager.Instance.PlayEffect (SoundName.effect_fight);
			}).AppendInterval (1.2f).AppendCallback (() => {
				// The fight sound is stopped before the master's voice in this branch only.
				SoundManager.Instance.StopEffect ();
				SoundManager.Instance.PlayEffect (SoundName.effect_masterHe);
				go_Tra_MasterWin.SetActive (true);
				image_WukongMark.SetActive (true);
			}).AppendInterval (0.8f).AppendCallback (() => {
				SoundManager.Instance.PlayEffect (SoundName.effect_masterAwkward);
				image_WukongStand.SetActive (false);
				image_WukongMark.SetActive (false);
				image_MasterWin.SetActive (false);
				image_MasterAwkward.SetActive (true);
				image_WukongEscapeNoLoop.SetActive (true);
			}).AppendInterval (0.7f).AppendCallback (() => {
				SoundManager.Instance.PlayEffect (SoundName.effect_runAway);
				go_Tra_WukongEscapeNoLoop.DOLocalMoveX (-20, 0.1f);
				go_Tra_WukongEscapeNoLoop.DOLocalMoveY (-200, 0.1f);
			}).AppendInterval (0.1f).AppendCallback (() => {
				go_Tra_WukongEscapeNoLoop.GetComponent<ChangeTra> ().ChangeTraMethod ();
			}).SetAutoKill (false).Pause ();
		}
		// Same dispatch as the other handlers.
		if (animing) {
			UIRoot.Instance.m_LoadingBG.raycastTarget = true;
			m_WindowGame.m_PointerTrans.DOPause ();
			mainSeq.AppendCallback (() => {
				tweener.Play ();
			});
		} else {
			mainSeq.Kill (false);
			tweener.Play ();
		}
	}
}
