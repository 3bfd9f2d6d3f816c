/*
 * Implements the Java IInterAdListener interface so the plugin can call into C#. Each callback
 * logs its name through BellabexAdSDK.LogD and raises the matching C# event, skipping events with
 * no subscribers. AndroidJavaProxy dispatches by method name, so these lower-case names must match
 * the Java interface exactly. Handlers run on whatever thread the Java side calls from.
 */
using System;
using UnityEngine;

namespace AD.VellaRix
{
    public class BellabexInterAdListenerProxy : AndroidJavaProxy
    {
        public event Action OnLoaded;
        public event Action OnLoadFailed;
        public event Action OnClicked;
        public event Action OnShow;
        public event Action OnClose;
        public event Action OnVideoStart;
        public event Action OnVideoEnd;
        public event Action OnVideoError;

        /// <summary>
        /// The interface name must match the plugin's Java interface, or the listener cannot be
        /// registered.
        /// </summary>
        public BellabexInterAdListenerProxy() : base("com.rixengine.unity_plugin.IInterAdListener") { }

        public void onLoaded()
        {
            BellabexAdSDK.LogD("UNITY INTER Call : onLoaded");
            OnLoaded?.Invoke();
        }

        /// <summary>
        /// No error detail is passed, so subscribers learn only that the load failed.
        /// </summary>
        public void onLoadFailed()
        {
            BellabexAdSDK.LogD("UNITY INTER Call : onLoadFailed");
            OnLoadFailed?.Invoke();
        }

        public void onClicked()
        {
            BellabexAdSDK.LogD("UNITY INTER Call : onClicked");
            OnClicked?.Invoke();
        }

        public void onShow()
        {
            BellabexAdSDK.LogD("UNITY INTER Call : onShow");
            OnShow?.Invoke();
        }

        public void onClose()
        {
            BellabexAdSDK.LogD("UNITY INTER Call : onClose");
            OnClose?.Invoke();
        }

        public void onVideoStart()
        {
            BellabexAdSDK.LogD("UNITY INTER Call : onVideoStart");
            OnVideoStart?.Invoke();
        }

        public void onVideoEnd()
        {
            BellabexAdSDK.LogD("UNITY INTER Call : onVideoEnd");
            OnVideoEnd?.Invoke();
        }

        public void onVideoError()
        {
            BellabexAdSDK.LogD("UNITY INTER Call : onVideoError");
            OnVideoError?.Invoke();
        }
    }
}
