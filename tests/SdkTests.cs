using System;
using System.Collections.Generic;
using System.IO;
using com.rixengine.unity_plugin;
using UnityEngine;
using Xunit;

// The SDK and Unity stand-ins hold static state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AD.VellaRix.Tests
{
    public class SdkTests
    {
        [Fact]
        public void InitializeReportsTheSdkResult()
        {
            // Results are kept in call order, so index 0 is the valid init and index 1 the one
            // with an empty app id.
            var results = new List<(bool success, string message)>();
            BellabexAdSDK.Initialize("host", "token", "sid", "app", (success, message) => results.Add((success, message)));
            BellabexAdSDK.Initialize("host", "token", "sid", "", (success, message) => results.Add((success, message)));

            Assert.Equal((true, "init success"), results[0]);
            Assert.False(results[1].success);
            // The stub's failure message names each empty field, here "init failed, empty: appId".
            Assert.Contains("appId", results[1].message);
        }

        [Fact]
        public void DebugAndPrivacySettingsReachTheSdk()
        {
            BellabexAdSDK.SetDebug(true);
            BellabexAdSDK.SetGDPRConsent(true);
            BellabexAdSDK.SetUserConsent("1");
            BellabexAdSDK.SetUSPrivacy("1YNN");

            Assert.True(RiEngineAd.Debug);
            Assert.True(RiEngineAd.SubjectToGDPR);
            Assert.Equal("1", RiEngineAd.UserConsent);
            Assert.Equal("1YNN", RiEngineAd.USPrivacy);
            // Debug and GDPR are switched back off so that later tests, which share this static
            // state, do not inherit them.
            BellabexAdSDK.SetDebug(false);
            BellabexAdSDK.SetGDPRConsent(false);
        }

        [Fact]
        public void ExtraParametersArriveInTheSdkHashMap()
        {
            // The test expects the entries to be copied into the stub's HashMap, a
            // Dictionary<object, object>, so 3 is stored as a boxed int.
            BellabexAdSDK.SetExtraParameters(new Dictionary<string, object> { ["level"] = 3, ["channel"] = "store" });

            Assert.Equal(2, RiEngineAd.ExtraParameters.Count);
            Assert.Equal(3, RiEngineAd.ExtraParameters["level"]);
            Assert.Equal("store", RiEngineAd.ExtraParameters["channel"]);
        }

        [Fact]
        public void NetworkNameAndVersionComeFromTheSdk()
        {
            Assert.Equal(RiEngineAd.getNetWorkName(), BellabexAdSDK.GetNetworkName());
            Assert.Equal(RiEngineAd.getNetWorkVersion(), BellabexAdSDK.GetNetworkVersion());
        }

        [Fact]
        public void LogsReachTheSdkLog()
        {
            var output = Capture(() =>
            {
                // The stub's LogD writes only while Debug is true, so debug is switched on for the
                // first line. LogE always writes, so it still appears after debug is switched off.
                BellabexAdSDK.SetDebug(true);
                BellabexAdSDK.LogD("debug line");
                BellabexAdSDK.SetDebug(false);
                BellabexAdSDK.LogE("error line");
            });

            // The stub prefixes lines with "RixEngine D: " or "RixEngine E: ", so only the tail is
            // matched.
            Assert.Contains("D: debug line", output);
            Assert.Contains("E: error line", output);
        }

        [Fact]
        public void OffAndroidNothingReachesTheSdk()
        {
            // The ad is loaded while still on Android, so the stub ad holds Ad.Price before the
            // switch.
            BellabexAdSDK.Initialize("host", "token", "sid", "app", (success, message) => { });
            var ad = new BellabexInterAd("unit");
            ad.LoadAd();
            var called = false;
            // From here on, the Unity stub's JavaBridge throws before any stub method is reached.
            Application.platform = RuntimePlatform.WindowsEditor;
            try
            {
                var output = Capture(() => BellabexAdSDK.Initialize("host", "token", "sid", "", (success, message) => called = true));
                new BellabexInterAd("unit").AddLoadedListener(() => called = true);
                new BellabexRewardAd("unit").AddRewardListener(() => called = true);

                // The test expects a logged message rather than an exception, and expects that
                // neither the init callback nor any listener runs.
                Assert.Contains("SDK only works on Android platform", output);
                Assert.False(called);
                // Initialized keeps the true value set on Android, because the failing init never
                // reached the stub.
                Assert.True(RiEngineAd.Initialized);
                // The stub ad still holds Ad.Price, yet the test expects the wrapper to report not
                // ready and a price of 0 while off Android.
                Assert.False(ad.IsAdReady());
                Assert.Equal(0, ad.GetAdPrice());
            }
            finally
            {
                // Restoring the platform in finally keeps a failed assertion from leaving later
                // tests off Android, where every Java call throws.
                Application.platform = RuntimePlatform.Android;
            }
        }

        internal static string Capture(Action action)
        {
            // Console.Out is put back in finally even if the action throws. In that case the
            // exception propagates and no text is returned.
            var original = Console.Out;
            var output = new StringWriter();
            Console.SetOut(output);
            try
            {
                action();
            }
            finally
            {
                Console.SetOut(original);
            }

            return output.ToString();
        }
    }
}
