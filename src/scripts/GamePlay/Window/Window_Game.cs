/*
 * Runs the main game screen: a menu that browses levels by index, and a host that loads the chosen
 * level prefab, shows popups over it and displays that level's achievement badges. Init builds
 * paused DOTween animations once so they can be replayed. OnOpen and BackMain replay the menu
 * intro, and Btn_Start rewinds it before calling OpenLevel. The browsed index m_LevelIndex is
 * compared with the saved progress m_LevelNowMax and the cap m_LevelMax to pick the label, the
 * arrows and what Start does. Popups are loaded from asset bundles on first use, cached by name,
 * and all destroyed when the current level closes.
 */
using System.Collections.Generic;
using Coffee.UIExtensions;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Window_Game : WindowBase
{
    public Image m_PopCloseTrigger;
    public Image[] m_Achievements;
    public Image[] m_NextPrevs;
    public Text m_LevelNameText;
    public RectTransform[] m_GameRoots;
    public RectTransform m_UITopTrans;
    public RectTransform m_UIDownTrans;
    public RectTransform m_NameTrans;
    public RectTransform m_PointerTrans;
    public GameObject m_MainBG;
    public GameObject[] m_AndroidHideGos;
    public RectTransform m_GuidTrans;
    /// <summary>
    /// Popup instances keyed by prefab name; entries stay until ClearPop destroys them.
    /// </summary>
    Dictionary<string, PopBase> m_PopDic = new Dictionary<string, PopBase>();
    /// <summary>
    /// Names of popups opened and not yet closed, most recent last, which is the one Btn_ClosePop
    /// closes.
    /// </summary>
    List<string> m_OpenedPop = new List<string>();
    UIShiny[] m_AchievementShiny;
    Sequence[] m_AchievementTweeners;
    Sequence m_OpenTweener;
    Tweener m_TopTweener;
    public LevelBase m_LevelNow { get; private set; }
    public int m_LevelIndex { get; private set; }
    /// <summary>
    /// Highest level index; any index above it shows the finish text and makes Btn_Start open the
    /// more-games link.
    /// </summary>
    internal int m_LevelMax = 30;
    /// <summary>
    /// Saved progress, re-read from save data in OnOpen, BackMain and OpenLevel so it picks up
    /// levels completed since.
    /// </summary>
    int m_LevelNowMax;
    public override void Init()
    {
        base.Init();
        // Both entries follow the same flag, so the array needs at least two elements.
        m_AndroidHideGos[0].SetActive(!AppConst.HideMoreGame);
        m_AndroidHideGos[1].SetActive(!AppConst.HideMoreGame);
        // The offset is applied before the tween is built, so From() animates from y 1000 back to
        // this adjusted position.
        m_UITopTrans.anchoredPosition = new Vector2(m_UITopTrans.anchoredPosition.x, m_UITopTrans.anchoredPosition.y - UIRoot.Instance.m_UpPos);
        // SetAutoKill(false) plus Pause keeps the tween alive for the repeated Restart calls from
        // the intro sequence and OpenLevel.
        m_TopTweener = m_UITopTrans.DOAnchorPosY(1000, 0.5f)
            .From().SetEase(Ease.OutBack).SetAutoKill(false).Pause();
        // Layout is forced now so each bottom child holds its final position when its tween
        // captures it; the layout group is then disabled so it cannot override the animated
        // positions.
        LayoutRebuilder.ForceRebuildLayoutImmediate(m_UIDownTrans);
        m_OpenTweener = DOTween.Sequence().SetAutoKill(false).Pause();
        m_OpenTweener.AppendCallback(() =>
        {
            m_TopTweener.Restart();
        });
        // Child i starts at i*0.15 s, e.g. three children start at 0, 0.15 and 0.3 s, each rising
        // from local y -1500 to its laid-out spot.
        for (int i = m_UIDownTrans.childCount - 1; i >= 0; i--)
        {
            m_OpenTweener.Insert(i * 0.15f, m_UIDownTrans.GetChild(i).DOLocalMoveY(-1500, 0.5f).From().SetEase(Ease.OutBack));
        }
        m_OpenTweener.Insert(0.35f, m_NameTrans.DOScale(Vector3.zero, 0.5f).From().SetEase(Ease.OutBack));
        // The first arrow slides in from +1500 and the second from -1500, matching RefreshLevel's
        // use of index 0 as next and index 1 as previous.
        m_OpenTweener.Insert(0.15f, m_NextPrevs[0].rectTransform.DOAnchorPosX(1500, 0.5f).From().SetEase(Ease.OutBack));
        m_OpenTweener.Insert(0.15f, m_NextPrevs[1].rectTransform.DOAnchorPosX(-1500, 0.5f).From().SetEase(Ease.OutBack));
        m_UIDownTrans.GetComponent<HorizontalLayoutGroup>().enabled = false;
        m_AchievementShiny = new UIShiny[m_Achievements.Length];
        m_AchievementTweeners = new Sequence[m_Achievements.Length];
        // Each badge's unlock sequence flickers its width three times (0.3 s), grows to 1.5,
        // shakes on z, settles back to 1, then starts the shine: about 0.6 s in all.
        for (int i = 0; i < m_Achievements.Length; i++)
        {
            m_AchievementShiny[i] = m_Achievements[i].GetComponent<UIShiny>();
            // A copy is needed because a for-loop variable is shared across iterations, so the
            // callback would otherwise see its final value.
            int index = i;
            m_AchievementTweeners[i] = DOTween.Sequence().Append(
                m_Achievements[index].rectTransform.DOScale(new Vector2(0, 1), 0.1f).From().SetLoops(3, LoopType.Yoyo))
                .Append(m_Achievements[index].rectTransform.DOScale(new Vector2(1.5f, 1.5f), 0.15f))
                .Append(m_Achievements[index].rectTransform.DOShakeRotation(0.1f, new Vector3(0, 0, 60), 1, 90, true))
                .Append(m_Achievements[index].rectTransform.DOScale(Vector2.one, 0.05f))
                .AppendCallback(() =>
                {
                    m_AchievementShiny[index].Play();
                }).SetAutoKill(false).Pause();
            // Scale is reset after building, since the From() step can apply its (0, 1) start
            // value as it is set up.
            m_Achievements[index].rectTransform.localScale = Vector3.one;
        }
        // Clamped to 0..m_LevelMax, e.g. a saved 42 opens the menu at 30.
        m_LevelIndex = Mathf.Clamp(GameDataManager.GetSerializeData(AppConst.GameGlobalFile, AppConst.KeyLevelNow).ToInt(), 0, m_LevelMax);
        SoundManager.Instance.PlayBGM(SoundName.bgm_main);
    }
    public override void OnOpen()
    {
        base.OnOpen();
        m_OpenTweener.Restart();
        m_LevelNowMax = GameDataManager.GetSerializeData(AppConst.GameGlobalFile, AppConst.KeyLevelNow).ToInt();
        RefreshLevel();
        // A true guide flag skips the guide; otherwise the panel scales in on unscaled time, so it
        // animates even when Time.timeScale is zero.
        if (GameDataManager.GetSerializeData(AppConst.GameGlobalFile, AppConst.KeyGuide).ToBool())
            return;
        m_GuidTrans.DOScale(Vector2.one, 0.25f)
            .SetEase(Ease.OutBack).SetUpdate(true);
    }
    public void BackMain()
    {
        // Progress is re-read before RefreshLevel so a level just completed unlocks the next
        // arrow.
        m_LevelNowMax = GameDataManager.GetSerializeData(AppConst.GameGlobalFile, AppConst.KeyLevelNow).ToInt();
        CloseLevelNow();
        RefreshLevel();
        m_MainBG.SetActive(true);
        m_PointerTrans.rotation = Quaternion.identity;
        WindowManager.Instance.CloseWindow(WindowName.Window_Bag);
        m_OpenTweener.Restart();
    }
    public LevelBase OpenLevel(int levelIndex)
    {
        // Only one level exists at a time; closing the previous one also destroys its popups.
        CloseLevelNow();
        // Prefabs are named "L" plus the index, e.g. index 4 loads "L4".
        var levelPrefab = AssetBundleManager.Instance.LoadAsset<GameObject>(AssetBundleNames.prefabs, "L" + levelIndex);
        m_LevelNow = Instantiate(levelPrefab).GetComponent<LevelBase>();
        m_LevelNow.transform.SetParent(m_GameRoots[0], false);
        m_LevelNow.Init();
        m_LevelNow.OnOpen();
        m_LevelIndex = levelIndex;
        // Finishes any tweens the level started on its transform in Init or OnOpen, so it appears
        // in its final state.
        m_LevelNow.m_Trans.DOComplete();
        RefreshAchievement();
        // Restart followed by Complete snaps the top bar to its resting place without animating.
        m_TopTweener.Restart();
        m_TopTweener.Complete();
        m_LevelNowMax = GameDataManager.GetSerializeData(AppConst.GameGlobalFile, AppConst.KeyLevelNow).ToInt();
        return m_LevelNow;
    }
    public void CloseLevelNow()
    {
        if (m_LevelNow == null)
            return;
        // Popups are cleared before the level's own OnClose runs.
        ClearPop();
        m_LevelNow.OnClose();
        Destroy(m_LevelNow.gameObject);
        m_LevelNow = null;
    }
    public T OpenPop<T>(string popName) where T : PopBase
    {
        // First request instantiates and initialises the popup once; later requests reuse the
        // cached instance.
        if (!m_PopDic.TryGetValue(popName, out var pop))
        {
            var popPrefab = AssetBundleManager.Instance.LoadAsset<GameObject>(AssetBundleNames.prefabs, popName);
            pop = Instantiate(popPrefab).GetComponent<PopBase>();
            pop.transform.SetParent(m_GameRoots[1], false);
            m_PopDic.Add(popName, pop);
            pop.Init();
        }
        for (int i = 0; i < m_OpenedPop.Count; i++)
        {
            ClosePop(m_OpenedPop[i]);
        }
        pop.OnOpen();
        // Remove then Add moves the name to the end without duplicating it.
        m_OpenedPop.Remove(popName);
        m_OpenedPop.Add(popName);
        m_PopCloseTrigger.enabled = true;
        return pop as T;
    }
    public T GetPop<T>(string popName) where T : PopBase
    {
        // Never instantiates; gives null for unknown names or when the popup is not a T.
        if (!m_PopDic.TryGetValue(popName, out var pop))
        {
            return default;
        }
        return pop as T;
    }
    public void ClosePop(string popName)
    {
        if (!m_PopDic.TryGetValue(popName, out var pop))
        {
            return;
        }
        // An inactive popup counts as already closed, leaving the list unchanged.
        if (!pop.gameObject.activeInHierarchy)
            return;
        pop.OnClose();
        m_OpenedPop.Remove(popName);
        // The close trigger stays enabled while any popup is still listed.
        if (m_OpenedPop.Count > 0)
            return;
        m_PopCloseTrigger.enabled = false;
    }
    public void ClearPop()
    {
        // Every cached popup is destroyed, open or not; OnClose runs only for visible ones.
        foreach (var item in m_PopDic)
        {
            if (item.Value.gameObject.activeInHierarchy)
            {
                item.Value.OnClose();
            }
            Destroy(item.Value.gameObject);
        }
        m_PopDic.Clear();
        m_OpenedPop.Clear();
        m_PopCloseTrigger.enabled = false;
    }
    public void Btn_ClosePop()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_uiclick);
        ClosePop(m_OpenedPop[m_OpenedPop.Count - 1]);
    }
    public void RefreshLevel()
    {
        RefreshAchievement();
        // Previous is hidden at index 0; next is hidden past the cap or past progress. With
        // progress 5, index 5 still offers next, index 6 does not and shows the more-games text.
        // The level label shows index + 1, so index 0 reads 1.
        if (m_LevelIndex <= 0)
            m_NextPrevs[1].enabled = false;
        else
            m_NextPrevs[1].enabled = true;
        if (m_LevelIndex > m_LevelMax || m_LevelIndex > m_LevelNowMax)
            m_NextPrevs[0].enabled = false;
        else
            m_NextPrevs[0].enabled = true;
        if (m_LevelIndex > m_LevelMax)
            m_LevelNameText.text = LanguageManager.Instance.GetLanguage(LanguageID.GameFinish);
        else if (m_LevelIndex > m_LevelNowMax)
            m_LevelNameText.text = LanguageManager.Instance.GetLanguage(LanguageID.GameMoreGame);
        else
            m_LevelNameText.text = LanguageManager.Instance.GetLanguage(LanguageID.GameLevelName).Replace("[num]", (m_LevelIndex + 1).ToString());
    }
    public void RefreshAchievement()
    {
        var levelName = string.Empty;
        // The prefab's m_LevelName plus "A" and the badge index forms both the save key and the
        // sprite name, e.g. "ForestA0".
        var levelPrefab = AssetBundleManager.Instance.LoadAsset<GameObject>(AssetBundleNames.prefabs, "L" + m_LevelIndex);
        if (levelPrefab != null)
            levelName = levelPrefab.GetComponent<LevelBase>().m_LevelName;
        for (int i = 0; i < m_Achievements.Length; i++)
        {
            var achName = $"{levelName}A{i}";
            var data = GameDataManager.GetSerializeData(AppConst.GameGlobalFile, achName);
            if (data.ToBool())
            {
                m_Achievements[i].sprite = AssetBundleManager.Instance.LoadAsset<Sprite>(AssetBundleNames.textures, achName);
                m_Achievements[i].enabled = true;
                // Already unlocked badges appear at once with their shine, without the unlock
                // sequence GetAchievement plays.
                m_AchievementShiny[i].Play();
            }
            else
            {
                m_Achievements[i].enabled = false;
            }
        }
    }
    public void GetAchievement(int index, string keyName)
    {
        // keyName serves as the sprite name, and the full unlock animation is replayed.
        m_Achievements[index].sprite = AssetBundleManager.Instance.LoadAsset<Sprite>(AssetBundleNames.textures, keyName);
        m_Achievements[index].enabled = true;
        m_AchievementTweeners[index].Restart();
    }
    public void Btn_Start()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_uiclick);
        // Past progress or the cap, Start opens the more-games link instead of a level.
        if (m_LevelIndex > m_LevelNowMax || m_LevelIndex > m_LevelMax)
        {
            Application.OpenURL(AppConst.MoreGameUrl);
            return;
        }
        // Rewinding returns the intro tweens to their off-screen start values while the level is
        // shown.
        m_OpenTweener.Rewind();
        OpenLevel(m_LevelIndex);
        m_MainBG.SetActive(false);
    }
    public void Btn_NextPrev(int value)
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_uiclick);
        // The value is added as given, e.g. -1 for previous; RefreshLevel then updates the label
        // and arrows for the new index.
        m_LevelIndex += value;
        RefreshLevel();
    }
    public void Btn_Achievement(int index)
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_uiclick);
        // The badge image's enabled state doubles as its unlocked flag, set by RefreshAchievement
        // and GetAchievement.
        if (m_Achievements[index].enabled)
        {
            WindowManager.Instance.OpenWindow<Window_Achievement>(WindowName.Window_Achievement)
                .ShowAchievement(m_Achievements[index].sprite);
        }
        else
        {
            UIRoot.Instance.ShowFloat(LanguageID.GameLackAchieve);
        }
    }
    public void Btn_Help()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_uiclick);
        // No hint is offered for indices beyond saved progress.
        if (m_LevelIndex > m_LevelNowMax)
            return;
        WindowManager.Instance.OpenWindow<Window_Hint>(WindowName.Window_Hint);
    }
    public void Btn_Setting()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_uiclick);
        WindowManager.Instance.OpenWindow<Window_Setting>(WindowName.Window_Setting);
    }
    public void Btn_Like()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_uiclick);
        Application.OpenURL(AppConst.LikeUrl);
    }
    public void Btn_Share()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_uiclick);
        UIRoot.Instance.CaptureShare(() =>
        {
            MyUtility.Share();
        });
    }
    public void Btn_MoreGame()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_uiclick);
        Application.OpenURL(AppConst.MoreGameUrl);
    }
    public void Btn_Store()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_uiclick);
    }
    public void Btn_HideGuide()
    {
        // Goes through Btn_Help, so the same progress check decides whether the hint opens.
        Btn_Help();
        m_GuidTrans.DOScale(Vector2.zero, 0.25f)
            .SetUpdate(true);
    }
}
