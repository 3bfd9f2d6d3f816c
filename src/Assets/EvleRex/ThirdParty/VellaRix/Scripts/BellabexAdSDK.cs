/*
 * Forwards SDK setup, privacy and consent flags, extra targeting parameters, network queries and
 * logging to the static Java class of an Android ad plugin through Unity's JNI bridge. All static
 * methods share one AndroidJavaClass handle, created lazily on first use. Initialize and the two
 * log methods check the platform first. Off Android, logs go to the Unity console, and Initialize
 * returns without ever invoking its callback. Initialize passes the callback inside an
 * ISDKInitCallback proxy so the Java side can report the result asynchronously.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace AD.VellaRix
{
    public class BellabexAdSDK
    {
        /// <summary>
        /// Shared by every static method here. It stays null until GetAdClass first runs, then
        /// holds the same handle for the life of the domain.
        /// </summary>
        private static AndroidJavaClass _adClass;

        /// <summary>
        /// 初始化SDK
        /// </summary>
        /// <param name="host">API域名地址</param>
        /// <param name="token">信任ID</param>
        /// <param name="sid">系统ID</param>
        /// <param name="appId">应用内ID</param>
        /// <param name="callback"></param>
        public static void Initialize(string host, string token, string sid, string appId, Action<bool, string> callback)
        {
            // Off Android the callback is never invoked, so a caller waiting on it gets no result.
            // LogD falls back to Debug.Log here.
            if (Application.platform != RuntimePlatform.Android)
            {
                LogD("SDK only works on Android platform");
                return;
            }

            try
            {
                // Java calls the proxy's initResult, which forwards success and message to this
                // delegate.
                var callbackProxy = new ISDKInitCallback
                {
                    onInitResult = callback
                };
                GetAdClass().CallStatic("init", host, token, sid, appId, callbackProxy);
            }
            catch (Exception e)
            {
                // A JNI failure, such as the plugin class being absent, is logged and swallowed.
                // The callback is not invoked on this path either.
                LogE("Initialize failed: " + e.Message);
            }
        }

        /// <summary>
        /// 设置Debug模式
        /// </summary>
        /// <param name="enable"></param>
        public static void SetDebug(bool enable)
        {
            GetAdClass().CallStatic("setDebug", enable);
        }

        /// <summary>
        /// 是否启用GDPR监管
        /// true = 启用，false = 禁用
        /// </summary>
        /// <param name="consent"></param>
        public static void SetGDPRConsent(bool consent)
        {
            GetAdClass().CallStatic("setSubjectToGDPR", consent);
        }

        /// <summary>
        /// 设置是否同意显示个性化广告
        /// "1"->consent1.100->consent100
        /// </summary>
        /// <param name="consent"></param>
        public static void SetUserConsent(string consent)
        {
            GetAdClass().CallStatic("setUserConsent", consent);
        }

        /// <summary>
        /// 美国隐私协议标准 用于标示是否加入CCPA
        /// 设置是否向我们的合作伙伴提供有关特定US state privacy laws的信息
        /// 参考来源：https://github.com/InteractiveAdvertisingBureau/USPrivacy/blob/master/CCPA/US%20Privacy%20String.md
        /// </summary>
        /// <param name="privacy"></param>
        public static void SetUSPrivacy(string privacy)
        {
            GetAdClass().CallStatic("subjectToUSPrivacy", privacy);
        }

        /// <summary>
        /// 自定义参数 用于个性化广告的定匹配，仅供媒体对接使用
        /// </summary>
        /// <param name="parameters">参数键值对</param>
        public static void SetExtraParameters(Dictionary<string, object> parameters)
        {
            // The using block releases the local HashMap reference once the Java side has been
            // handed it. An empty dictionary sends an empty map; a null one throws at the foreach.
            using (AndroidJavaObject jParams = new AndroidJavaObject("java.util.HashMap"))
            {
                foreach (var kvp in parameters)
                {
                    // HashMap.put returns the previous value for the key as an Object, hence the
                    // generic call. That return is discarded, and a later duplicate key simply
                    // overwrites.
                    jParams.Call<AndroidJavaObject>("put", kvp.Key, kvp.Value);
                }

                GetAdClass().CallStatic("setExtraParameters", jParams);
            }
        }

        /// <summary>
        /// 获取当前接入的广告网络名称
        /// </summary>
        /// <returns></returns>
        public static string GetNetworkName()
        {
            // The Java method name uses the spelling getNetWorkName and must match it exactly for
            // JNI lookup.
            return GetAdClass().CallStatic<string>("getNetWorkName");
        }

        /// <summary>
        /// 获取当前接入的广告网络版本
        /// </summary>
        /// <returns></returns>
        public static string GetNetworkVersion()
        {
            return GetAdClass().CallStatic<string>("getNetWorkVersion");
        }

        /// <summary>
        /// Log 日志输出
        /// </summary>
        /// <param name="msg"></param>
        public static void LogD(string msg)
        {
            if (Application.platform != RuntimePlatform.Android)
            {
                Debug.Log(msg);
                return;
            }

            // On Android, logging is routed through the plugin so it appears with the SDK's own
            // log output.
            GetAdClass().CallStatic("LogD", msg);
        }

        public static void LogE(string msg)
        {
            if (Application.platform != RuntimePlatform.Android)
            {
                Debug.LogError(msg);
                return;
            }

            GetAdClass().CallStatic("LogE", msg);
        }

        private static AndroidJavaClass GetAdClass()
        {
            // Lazy creation means no JNI class lookup happens until the first SDK call.
            if (_adClass == null)
            {
                _adClass = new AndroidJavaClass("com.rixengine.unity_plugin.RiEngineAd");
            }

            return _adClass;
        }
    }
}
