/*
 * Implements the Java IRewardListener interface and relays each callback to a C# event after
 * logging it through BellabexAdSDK.LogD. The Java method names differ from the event names: play
 * start, end and failure map to OnVideoStart, OnVideoEnd and OnVideoError. Closed and clicked map
 * to OnClose and OnClicked. Method names must match the Java interface exactly because
 * AndroidJavaProxy dispatches by name.
 */
using System;
using UnityEngine;

namespace AD.VellaRix
{
    public class BellabexRewardAdListenerProxy : AndroidJavaProxy
    {
        public event Action OnLoaded;
        public event Action OnLoadFailed;
        public event Action OnClicked;
        public event Action OnReward;
        public event Action OnClose;
        public event Action OnVideoStart;
        public event Action OnVideoEnd;
        public event Action OnVideoError;

        /// <summary>
        /// The interface name must match the plugin's Java listener interface for SetListener to
        /// accept this proxy.
        /// </summary>
        public BellabexRewardAdListenerProxy() : base("com.rixengine.unity_plugin.IRewardListener") { }

        public void onLoaded()
        {
            BellabexAdSDK.LogD("UNITY Reward Call : onLoaded");
            OnLoaded?.Invoke();
        }

        public void onLoadFailed()
        {
            BellabexAdSDK.LogD("UNITY Reward Call : onLoadFailed");
            OnLoadFailed?.Invoke();
        }

        public void onRewardPlayStart()
        {
            BellabexAdSDK.LogD("UNITY Reward Call : onRewardPlayStart");
            OnVideoStart?.Invoke();
        }

        public void onRewardPlayEnd()
        {
            BellabexAdSDK.LogD("UNITY Reward Call : onRewardPlayEnd");
            OnVideoEnd?.Invoke();
        }

        /// <summary>
        /// Playback failure is reported as OnVideoError, with no detail passed through.
        /// </summary>
        public void onRewardPlayFailed()
        {
            BellabexAdSDK.LogD("UNITY Reward Call : onRewardPlayFailed");
            OnVideoError?.Invoke();
        }

        public void onRewardClosed()
        {
            BellabexAdSDK.LogD("UNITY Reward Call : onRewardClosed");
            OnClose?.Invoke();
        }

        public void onRewardClicked()
        {
            BellabexAdSDK.LogD("UNITY Reward Call : onRewardClicked");
            OnClicked?.Invoke();
        }

        /// <summary>
        /// The only path that raises OnReward.
        /// </summary>
        public void onReward()
        {
            BellabexAdSDK.LogD("UNITY Reward Call : onReward");
            OnReward?.Invoke();
        }
    }
}
