/*
 * Wraps one Java interstitial ad object for a given unit id. Load, show, readiness, price and
 * destroy calls pass through IsValid and a try/catch. Failures are logged and become a no-op,
 * false or 0. The constructor creates the Java object and registers a BellabexInterAdListenerProxy
 * as its listener. The Add*Listener methods subscribe C# callbacks to that proxy's events, and
 * handlers only see events raised after they are added. After Destroy the Java handle is null, so
 * every later call returns early with an error log.
 */
using System;
using UnityEngine;

namespace AD.VellaRix
{
    public class BellabexInterAd
    {
        /// <summary>
        /// Null off Android, when construction threw before assignment, and after Destroy. IsValid
        /// tests exactly this.
        /// </summary>
        private AndroidJavaObject _interAd;
        /// <summary>
        /// Kept after Destroy, so subscribed handlers remain attached. It is null only if
        /// construction never reached its creation.
        /// </summary>
        private BellabexInterAdListenerProxy _listenerProxy;

        public BellabexInterAd(string unitId)
        {
            // Both fields stay null here. Every method then returns its default, and Add*Listener
            // calls are silently ignored.
            if (Application.platform != RuntimePlatform.Android)
                return;

            try
            {
                // If this constructor throws, _listenerProxy is never set, so later listener
                // registrations do nothing.
                _interAd = new AndroidJavaObject("com.rixengine.unity_plugin.InterAd", unitId);
                _listenerProxy = new BellabexInterAdListenerProxy();
                _interAd.Call("SetListener", _listenerProxy);
            }
            catch (Exception e)
            {
                BellabexAdSDK.LogE("InterAd creation failed: " + e.Message);
            }
        }

        /// <summary>
        /// 预加载
        /// </summary>
        public void LoadAd()
        {
            if (!IsValid())
                return;

            try
            {
                _interAd.Call("Load");
            }
            catch (Exception e)
            {
                BellabexAdSDK.LogE("LoadAd failed: " + e.Message);
            }
        }

        /// <summary>
        /// 展示广告
        /// </summary>
        public void ShowAd()
        {
            if (!IsValid())
                return;

            try
            {
                _interAd.Call("Show");
            }
            catch (Exception e)
            {
                BellabexAdSDK.LogE("ShowAd failed: " + e.Message);
            }
        }

        public bool IsAdReady()
        {
            if (!IsValid())
                return false;

            try
            {
                // Returns false both when the ad is not valid and when the JNI call throws, so
                // false does not distinguish "not loaded" from an error.
                return _interAd.Call<bool>("IsReady");
            }
            catch (Exception e)
            {
                BellabexAdSDK.LogE("IsAdReady error :" + e.Message);
            }

            return false;
        }

        /// <summary>
        /// 获取广告的预估收益
        /// </summary>
        /// <returns></returns>
        public double GetAdPrice()
        {
            if (!IsValid())
                return 0;

            try
            {
                // Failure and invalid state both yield 0, which a caller cannot tell apart from a
                // genuine zero estimate.
                return _interAd.Call<double>("GetPrice");
            }
            catch (Exception e)
            {
                BellabexAdSDK.LogE("GetAdPrice error :" + e.Message);
            }

            return 0;
        }

        /// <summary>
        /// 销毁广告
        /// </summary>
        public void Destroy()
        {
            if (!IsValid())
                return;

            try
            {
                // Java-side Destroy runs before Dispose frees the JNI reference. Nulling the field
                // then makes IsValid reject later calls. If Destroy throws, the handle is kept and
                // not disposed.
                _interAd.Call("Destroy");
                _interAd?.Dispose();
                _interAd = null;
            }
            catch (Exception e)
            {
                BellabexAdSDK.LogE("Destroy error :" + e.Message);
            }
        }

        /// <summary>
        /// Subscriptions accumulate with +=, so adding the same delegate twice makes it fire twice
        /// per event.
        /// </summary>
        public void AddLoadedListener(Action callback) { if (_listenerProxy != null) _listenerProxy.OnLoaded += callback; }
        public void AddLoadFailedListener(Action callback) { if (_listenerProxy != null) _listenerProxy.OnLoadFailed += callback; }
        public void AddClickedListener(Action callback) { if (_listenerProxy != null) _listenerProxy.OnClicked += callback; }
        public void AddShowListener(Action callback) { if (_listenerProxy != null) _listenerProxy.OnShow += callback; }
        public void AddCloseListener(Action callback) { if (_listenerProxy != null) _listenerProxy.OnClose += callback; }
        public void AddVideoStartListener(Action callback) { if (_listenerProxy != null) _listenerProxy.OnVideoStart += callback; }
        public void AddVideoEndListener(Action callback) { if (_listenerProxy != null) _listenerProxy.OnVideoEnd += callback; }
        public void AddVideoErrorListener(Action callback) { if (_listenerProxy != null) _listenerProxy.OnVideoError += callback; }

        /// <summary>
        /// Platform mismatch is logged as debug, while a missing Java object is logged as an error.
        /// </summary>
        private bool IsValid()
        {
            if (Application.platform != RuntimePlatform.Android)
            {
                BellabexAdSDK.LogD("Interstitial ads only supported on Android");
                return false;
            }

            if (_interAd == null)
            {
                BellabexAdSDK.LogE("Interstitial ad not initialized");
                return false;
            }

            return true;
        }
    }
}
