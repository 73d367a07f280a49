// Stand-in for Unity Ads (UnityEngine.Advertisements): no ad is ever loaded; a shown ad finishes on the next frame.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        // Only tests set it, to have an ad ready.
        public static bool TestReady;
        public static void Initialize(string gameId) { }
        public static bool IsReady(string placementId) => TestReady;
        public static void Show(string placementId, ShowOptions showOptions)
        {
            new GameObject("[Ad]") { hideFlags = HideFlags.HideAndDontSave }.AddComponent<AdShow>().m_Options = showOptions;
        }
    }

    class AdShow : MonoBehaviour
    {
        internal ShowOptions m_Options;
        void Update()
        {
            Destroy(gameObject);
            m_Options.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}
