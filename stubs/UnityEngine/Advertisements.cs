// Stand-in for the Unity Ads service, written from the game's calls so that its scripts run without
// Unity: no ad is fetched; a loaded unit is shown by printing a line.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
    public interface IUnityAdsLoadListener
    {
        void OnUnityAdsAdLoaded(string placementId);
        void OnUnityAdsFailedToLoad(string placementId, UnityAdsLoadError error, string message);
    }

    public interface IUnityAdsShowListener
    {
        void OnUnityAdsShowFailure(string placementId, UnityAdsShowError error, string message);
        void OnUnityAdsShowStart(string placementId);
        void OnUnityAdsShowClick(string placementId);
        void OnUnityAdsShowComplete(string placementId, UnityAdsShowCompletionState showCompletionState);
    }

    public enum UnityAdsLoadError { }
    public enum UnityAdsShowError { NOT_READY }
    public enum UnityAdsShowCompletionState { COMPLETED }

    public static class Advertisement
    {
        internal static readonly HashSet<string> loaded = new HashSet<string>();

        public static void Load(string placementId, IUnityAdsLoadListener listener)
        {
            loaded.Add(placementId);
            listener.OnUnityAdsAdLoaded(placementId);
        }

        /// <summary>A unit is shown once per load.</summary>
        public static void Show(string placementId, IUnityAdsShowListener listener)
        {
            if (!loaded.Remove(placementId))
            {
                listener.OnUnityAdsShowFailure(placementId, UnityAdsShowError.NOT_READY, "the ad unit is not loaded");
                return;
            }
            Console.WriteLine("ad " + placementId + " shown");
            listener.OnUnityAdsShowStart(placementId);
            listener.OnUnityAdsShowComplete(placementId, UnityAdsShowCompletionState.COMPLETED);
        }
    }
}
