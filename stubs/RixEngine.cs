// Stand-in for the RixEngine ad SDK's Android plugin (com.rixengine.unity_plugin): no ad network and no
// network calls. It keeps the settings it is given, and plays ads of a fixed price through the listener proxies.
// Not used in a Unity game, where the SDK's own plugin is on the Java side.
using System;
using System.Linq;
using java.util;
using UnityEngine;

namespace com.rixengine.unity_plugin
{
    public static class RiEngineAd
    {
        public static bool Initialized { get; private set; }
        public static bool Debug { get; private set; }
        public static bool SubjectToGDPR { get; private set; }
        public static string UserConsent { get; private set; }
        public static string USPrivacy { get; private set; }
        public static HashMap ExtraParameters { get; private set; }

        public static void init(string host, string token, string sid, string appId, AndroidJavaProxy callback)
        {
            var missing = new (string name, string value)[] { ("host", host), ("token", token), ("sid", sid), ("appId", appId) }
                .Where(field => string.IsNullOrEmpty(field.value)).Select(field => field.name).ToList();
            Initialized = missing.Count == 0;
            var message = Initialized ? "init success" : "init failed, empty: " + string.Join(", ", missing);
            callback.Invoke("initResult", new object[] { Initialized, message });
        }

        public static void setDebug(bool enable) => Debug = enable;
        public static void setSubjectToGDPR(bool subject) => SubjectToGDPR = subject;
        public static void setUserConsent(string consent) => UserConsent = consent;
        public static void subjectToUSPrivacy(string privacy) => USPrivacy = privacy;
        public static void setExtraParameters(HashMap parameters) => ExtraParameters = parameters;
        public static string getNetWorkName() => "RixEngine stand-in";
        public static string getNetWorkVersion() => "1.0.0";

        public static void LogD(string msg)
        {
            if (Debug)
                Console.WriteLine("RixEngine D: " + msg);
        }

        public static void LogE(string msg)
        {
            Console.WriteLine("RixEngine E: " + msg);
        }
    }

    /// <summary>
    /// What InterAd and RewardAd share: a unit whose loaded ad has a price until it is shown.
    /// </summary>
    public abstract class Ad
    {
        public const double Price = 1.5;

        private readonly string _unitId;
        private readonly string _showFailedEvent;
        private readonly string[] _showEvents;
        private AndroidJavaProxy _listener;
        private double _price;

        protected Ad(string unitId, string showFailedEvent, params string[] showEvents)
        {
            _unitId = unitId;
            _showFailedEvent = showFailedEvent;
            _showEvents = showEvents;
        }

        public void SetListener(AndroidJavaProxy listener) => _listener = listener;
        public bool IsReady() => _price > 0;
        public double GetPrice() => _price;

        public void Load()
        {
            var loaded = RiEngineAd.Initialized && !string.IsNullOrEmpty(_unitId);
            _price = loaded ? Price : 0;
            Notify(loaded ? "onLoaded" : "onLoadFailed");
        }

        public void Show()
        {
            if (!IsReady())
            {
                Notify(_showFailedEvent);
                return;
            }

            _price = 0;
            foreach (var name in _showEvents)
                Notify(name);
        }

        public void Destroy()
        {
            _price = 0;
            _listener = null;
        }

        private void Notify(string methodName) => _listener?.Invoke(methodName, Array.Empty<object>());
    }

    public class InterAd : Ad
    {
        public InterAd(string unitId)
            : base(unitId, "onVideoError", "onShow", "onVideoStart", "onVideoEnd", "onClose") { }
    }

    public class RewardAd : Ad
    {
        public RewardAd(string unitId)
            : base(unitId, "onRewardPlayFailed", "onRewardPlayStart", "onRewardPlayEnd", "onReward", "onRewardClosed") { }
    }
}
