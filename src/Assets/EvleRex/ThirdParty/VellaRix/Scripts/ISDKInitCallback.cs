/*
 * Proxies the Java ISDKInit interface: when the plugin calls initResult, any stored delegate
 * receives the success flag and message.
 */
using System;
using UnityEngine;

namespace AD.VellaRix
{
    public class ISDKInitCallback : AndroidJavaProxy
    {
        public Action<bool, string> onInitResult;

        public ISDKInitCallback()
            : base("com.rixengine.unity_plugin.ISDKInit") { }

        public void initResult(bool success, string message)
        {
            onInitResult?.Invoke(success, message);
        }
    }
}
