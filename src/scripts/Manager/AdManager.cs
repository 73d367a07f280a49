/*
 * Shows interstitial, rewarded and banner ads and pauses the game while an ad plays.
 * ByteDanceManager is tried first and Unity Ads is the fallback. Ad-network events arrive through
 * the public On... methods, which only enqueue a ByteDanceInfo value. Update drains that queue
 * each frame: it retries failed loads with a growing real-time delay, opens the game window after
 * the splash, pauses or resumes, and pays out rewards. m_ShowPause gates pausing; ShowInter and
 * ShowRewardAd set it, and DelayPause clears it for a while. Update also raises the no-network
 * window once the stored level is 2 or more.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;

public class AdManager : MonoBehaviour
{
    private static AdManager m_Instance;
    /// <summary>
    /// Created on first access as a component on GameManager's object, so GameManager.Instance must
    /// already exist.
    /// </summary>
    public static AdManager Instance
    {
        get
        {
            if(m_Instance==null)
            {
                m_Instance = GameManager.Instance.gameObject.AddComponent<AdManager>();
            }
            return m_Instance;
        }
    }

    /// <summary>
    /// Set by ShowRewardAd and run once a reward is confirmed. The queued Reward path clears it
    /// after one call.
    /// </summary>
    private System.Action m_RewardVideoFinish;

    /// <summary>
    /// Banner width and height in pixels. They are computed once in Init and reused for every
    /// banner reload.
    /// </summary>
    private Vector2 m_ByteDanceBannerSize;

    private enum ByteDanceInfo
    {
        BannerLoadFailed,
        InterLoadFailed,
        RewrdLoadFailed,
        VideoStart,
        VideoClose,
        Reward,
        SplashClose,
    }
    /// <summary>
    /// Filled by the On... callbacks and emptied by Update, so each event's effect runs in the
    /// frame loop instead of inside the callback.
    /// </summary>
    private Queue<ByteDanceInfo> m_ByteDanceInfo = new Queue<ByteDanceInfo>();

    /// <summary>
    /// Retry delays in seconds for failed loads. Each failure doubles the delay up to 60, and the
    /// no-network window's action resets all three to 3.
    /// </summary>
    private int m_ByteDanceBannerDelayTime = 3;
    private int m_ByteDanceRewardDelayTime = 3;
    private int m_ByteDanceVideoDelayTime = 3;

    /// <summary>
    /// While false, PauseGame(true) does nothing.
    /// </summary>
    internal bool m_ShowPause;

    /// <summary>
    /// Uses real time, so the wait still ends while Time.timeScale is 0.
    /// </summary>
    private IEnumerator DelayPauseCoroutine(float time)
    {
        yield return new WaitForSecondsRealtime(time);
        m_ShowPause = true;
    }

    /// <summary>
    /// Blocks pausing at once and re-enables it after time seconds. Stopping by name first means a
    /// newer call replaces an older pending one.
    /// </summary>
    public void DelayPause(int time)
    {
        StopCoroutine("DelayPauseCoroutine");
        StartCoroutine("DelayPauseCoroutine", time);
        m_ShowPause = false;
    }

    /// <summary>
    /// Unity calls this when the app goes to or returns from the background, so leaving the app
    /// pauses the game under the same rules as an ad.
    /// </summary>
    private void OnApplicationPause(bool pauseStatus)
    {
        PauseGame(pauseStatus);
    }

    private void PauseGame(bool value)
    {
        if (value)
        {
            // There is no pause while the loading background still catches raycasts or while
            // pausing is blocked. Resuming has no such check, so it always unmutes and sets
            // timeScale back to 1.
            if (UIRoot.Instance.m_LoadingBG.raycastTarget == true || !m_ShowPause)
                return;

            SoundManager.Instance.Mute(true);
            Time.timeScale = 0;
        }
        else
        {
            SoundManager.Instance.Mute(false);
            Time.timeScale = 1;
        }
    }

    private void Update()
    {
        // The lock is held for the whole drain, so events are handled in queue order.
        lock (m_ByteDanceInfo)
        {
            while (m_ByteDanceInfo.Count>0)
            {
                switch (m_ByteDanceInfo.Dequeue())
                {
                    case ByteDanceInfo.SplashClose:
                        {
                            WindowManager.Instance.OpenWindow<Window_Game>(WindowName.Window_Game);
                            break;
                        }
                    case ByteDanceInfo.BannerLoadFailed:
                        {
                            // The retry uses the current delay and then doubles it. Failures wait
                            // 3, 6, 12, 24 and 48 seconds, then 60 every time after, since 96
                            // clamps to 60.
                            CoroutineManager.Instance.DelayRealTime(m_ByteDanceBannerDelayTime, () => ByteDanceManager.LoadBanner(AppConst.ByteDanceBannerID, (int)m_ByteDanceBannerSize.x, (int)m_ByteDanceBannerSize.y, 0, 0));
                            m_ByteDanceBannerDelayTime = Mathf.Clamp(m_ByteDanceBannerDelayTime * 2, m_ByteDanceBannerDelayTime, 60);
                            break;
                        }
                    case ByteDanceInfo.InterLoadFailed:
                        {
                            CoroutineManager.Instance.DelayRealTime(m_ByteDanceVideoDelayTime, () => ByteDanceManager.LoadInterVideo(AppConst.ByteDanceInterID, 1));
                            m_ByteDanceVideoDelayTime = Mathf.Clamp(m_ByteDanceVideoDelayTime * 2, m_ByteDanceVideoDelayTime, 60);
                            break;
                        }
                    case ByteDanceInfo.RewrdLoadFailed:
                        {
                            CoroutineManager.Instance.DelayRealTime(m_ByteDanceRewardDelayTime, () => ByteDanceManager.LoadRewardVideo(AppConst.ByteDanceRewardVideoID, 1));
                            m_ByteDanceRewardDelayTime = Mathf.Clamp(m_ByteDanceRewardDelayTime * 2, m_ByteDanceRewardDelayTime, 60);
                            break;
                        }
                    case ByteDanceInfo.VideoStart:
                        {
                            PauseGame(true);
                            break;
                        }
                    case ByteDanceInfo.VideoClose:
                        {
                            PauseGame(false);
                            break;
                        }
                    case ByteDanceInfo.Reward:
                        {
                            // Clearing after the call makes the reward pay once, even when both
                            // OnByteDanceReward and a reward-video close enqueue Reward.
                            if (m_RewardVideoFinish != null)
                            {
                                m_RewardVideoFinish();
                                m_RewardVideoFinish = null;
                            }
                            break;
                        }
                }
            }
        }

        // Checked every frame. While offline with a stored level of at least 2, the window is
        // either brought to the front or opened again.
        if(Application.internetReachability == NetworkReachability.NotReachable && GameDataManager.GetSerializeData(AppConst.GameGlobalFile, AppConst.KeyLevelNow).ToInt() >= 2)
        {
            Window_CW lackNetWindow = WindowManager.Instance.GetWindow<Window_CW>(WindowName.Window_CW);
            if (lackNetWindow != null)
            {
                if (lackNetWindow.gameObject.activeInHierarchy)
                {
                    lackNetWindow.transform.SetAsLastSibling();
                    return;
                }
            }
            WindowManager.Instance.OpenWindow<Window_CW>(WindowName.Window_CW).ShowLackNet(() =>
            {
                // The retry delays are only reset when the window's action runs with the network
                // back.
                if (Application.internetReachability == NetworkReachability.NotReachable)
                    return;
                m_ByteDanceBannerDelayTime = m_ByteDanceRewardDelayTime = m_ByteDanceVideoDelayTime = 3;
            });
        }

    }

    public void Init()
    {
        ByteDanceManager.Init(AppConst.ByteDanceAppID);
        
        // Sizes the banner from the short screen side in inches. For 1080 by 1920 pixels at 440
        // dpi the short side is about 2.45 inches, giving 720/2.45 = 293 by 600/2.45 = 244 pixels,
        // so physically smaller screens get larger pixel sizes.
        float shortSideInches = Mathf.Min(Screen.width/Screen.dpi, Screen.height / Screen.dpi);
        int width = (int)(720 / shortSideInches);
        int height = (int)(600 / shortSideInches);
        m_ByteDanceBannerSize = new Vector2(width, height);

        // LoadByteDanceAD reads m_ByteDanceBannerSize, so the size must be set first.
        LoadByteDanceAD();
        Advertisement.Initialize(AppConst.UnityAdId);
    }

    private void LoadByteDanceAD()
    {
        ByteDanceManager.LoadSplash(AppConst.ByteDanceSplashID);



        ByteDanceManager.LoadRewardVideo(AppConst.ByteDanceRewardVideoID,1);

        ByteDanceManager.LoadInterVideo(AppConst.ByteDanceInterID, 1);

        ByteDanceManager.LoadBanner(AppConst.ByteDanceBannerID, (int)m_ByteDanceBannerSize.x,(int)m_ByteDanceBannerSize.y, 0, 0);
    }

    public void ShowBanner()
    {
        ByteDanceManager.ShowBanner(AppConst.ByteDanceBannerID);
    }

    public void HideBanner()
    {
        ByteDanceManager.HideBanner(AppConst.ByteDanceBannerID);
    }

    public bool ShowInter()
    {
        // No interstitial is shown until the stored result count reaches 3. A shown ad clears that
        // counter below.
        if(GameDataManager.GetSerializeData(AppConst.GameGlobalFile, AppConst.KeyResultCount).ToInt()<3)
        {
            return false;
        }

        // Unity Ads is used only when ByteDanceManager declines, and the method returns false when
        // neither can show.
        if(!ByteDanceManager.ShowInter(AppConst.ByteDanceInterID))
        {
            if (Advertisement.IsReady(AppConst.UnityInterPlaceId))
            {
                ShowOptions options = new ShowOptions();
                options.resultCallback = HandleInterResult;
                Advertisement.Show(AppConst.UnityInterPlaceId, options);
            }
            else
            {
                return false;
            }
                
        }
        // Pausing is allowed again, so the ad's start or the app losing focus can pause the game.
        m_ShowPause = true;
        GameDataManager.SetSerializeData(AppConst.GameGlobalFile, AppConst.KeyResultCount, string.Empty);
        return true;
    }

    public void ShowRewardAd(System.Action FinishCallBack = null)
    {
        // When neither network has an ad, the missing-ad window opens and FinishCallBack is
        // dropped.
        if (!ByteDanceManager.ShowReward(AppConst.ByteDanceRewardVideoID))
        {
            if (Advertisement.IsReady(AppConst.UnityRewardPlaceId))
            {
                ShowOptions options = new ShowOptions();
                options.resultCallback = HandleRewardResult;
                Advertisement.Show(AppConst.UnityRewardPlaceId, options);
            }
            else
            {
                WindowManager.Instance.OpenWindow<Window_CW>(WindowName.Window_CW).ShowLackAD();
                return;
            }
        }
        m_ShowPause = true;
        // Stored only after an ad was started, so a later reward from either network runs this
        // callback.
        m_RewardVideoFinish = FinishCallBack;
    }


    /// <summary>
    /// Every result resumes the game, and the interstitial grants nothing.
    /// </summary>
    public void HandleInterResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Failed:
                PauseGame(false);
                break;
            case ShowResult.Skipped:
                PauseGame(false);
                break;
            case ShowResult.Finished:
                PauseGame(false);
                break;
        }
    }


    /// <summary>
    /// Every result resumes the game. Only Finished runs the stored reward callback, and this path
    /// does not clear it.
    /// </summary>
    public void HandleRewardResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Failed:
                PauseGame(false);
                break;
            case ShowResult.Skipped:
                PauseGame(false);
                break;
            case ShowResult.Finished:
                PauseGame(false);
                if (m_RewardVideoFinish!=null)
                {
                    m_RewardVideoFinish();
                }
                break;
        }
    }


    /// <summary>
    /// The On... handlers only enqueue. codeId is read only in OnByteDanceVideoClose.
    /// </summary>
    public void OnByteDanceBannerLoadFailed(string codeId)
    {
        m_ByteDanceInfo.Enqueue(ByteDanceInfo.BannerLoadFailed);
    }

    public void OnByteDanceInterVideoLoadFailed(string codeId)
    {
        m_ByteDanceInfo.Enqueue(ByteDanceInfo.InterLoadFailed);
    }

    public void OnByteDanceRewardVideoLoadFailed(string codeId)
    {
        m_ByteDanceInfo.Enqueue(ByteDanceInfo.RewrdLoadFailed);
    }

    public void OnByteDanceVideoStart(string codeId)
    {
        m_ByteDanceInfo.Enqueue(ByteDanceInfo.VideoStart);
    }

    public void OnByteDanceVideoClose(string codeId)
    {
        // Closing the reward video enqueues Reward before VideoClose, so Update pays the reward
        // before resuming.
        if(codeId.Equals(AppConst.ByteDanceRewardVideoID))
        {
            m_ByteDanceInfo.Enqueue(ByteDanceInfo.Reward);
        }
        m_ByteDanceInfo.Enqueue(ByteDanceInfo.VideoClose);
    }

    public void OnByteDanceReward(string codeId)
    {
        m_ByteDanceInfo.Enqueue(ByteDanceInfo.Reward);
    }

    public void OnByteDanceSplashClose(string codeId)
    {
        m_ByteDanceInfo.Enqueue(ByteDanceInfo.SplashClose);
    }
}
