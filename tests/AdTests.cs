using System;
using System.Collections.Generic;
using System.Linq;
using com.rixengine.unity_plugin;
using UnityEngine;
using Xunit;

namespace AD.VellaRix.Tests
{
    public class AdTests
    {
        [Fact]
        public void InterstitialLoadsShowsAndIsDestroyed()
        {
            BellabexAdSDK.Initialize("host", "token", "sid", "app", (success, message) => { });
            var ad = new BellabexInterAd("inter-unit");
            var events = Listen(ad);

            // With init and unit both set, the stub's Load sets the price to Ad.Price (1.5) and
            // fires onLoaded.
            ad.LoadAd();
            Assert.True(ad.IsAdReady());
            Assert.Equal(Ad.Price, ad.GetAdPrice());
            // Show zeroes the stub's price and fires onShow, onVideoStart, onVideoEnd and onClose.
            // These follow the earlier Loaded.
            ad.ShowAd();
            Assert.Equal(new[] { "Loaded", "Show", "VideoStart", "VideoEnd", "Close" }, events);
            Assert.False(ad.IsAdReady());

            // This load records a sixth event. After Destroy, the test expects LoadAd only to log
            // "Interstitial ad not initialized", with price 0 and still six events.
            ad.LoadAd();
            ad.Destroy();
            var output = SdkTests.Capture(ad.LoadAd);
            Assert.False(ad.IsAdReady());
            Assert.Equal(0, ad.GetAdPrice());
            Assert.Contains("Interstitial ad not initialized", output);
            Assert.Equal(6, events.Count);
        }

        [Fact]
        public void RewardedLoadsShowsRewardsAndIsDestroyed()
        {
            // An empty app id makes the stub's init fail, so Load fires onLoadFailed with price 0.
            // Show then finds nothing ready and fires onRewardPlayFailed, which is recorded as
            // VideoError.
            BellabexAdSDK.Initialize("host", "token", "sid", "", (success, message) => { });
            var ad = new BellabexRewardAd("reward-unit");
            var events = Listen(ad);
            ad.LoadAd();
            ad.ShowAd();
            Assert.Equal(new[] { "LoadFailed", "VideoError" }, events);

            // Initialized is true again, but the stub still fails Load for an empty unit id.
            BellabexAdSDK.Initialize("host", "token", "sid", "app", (success, message) => { });
            var noUnit = new BellabexRewardAd("");
            var noUnitEvents = Listen(noUnit);
            noUnit.LoadAd();
            Assert.Equal(new[] { "LoadFailed" }, noUnitEvents);

            // The listeners on ad stay registered, so clearing the list lets the next load and
            // show be recorded from scratch.
            events.Clear();
            ad.LoadAd();
            Assert.True(ad.IsAdReady());
            Assert.Equal(Ad.Price, ad.GetAdPrice());
            ad.ShowAd();
            // The reward stub has no onShow. It fires onReward before onRewardClosed, so Reward
            // comes before Close.
            Assert.Equal(new[] { "Loaded", "VideoStart", "VideoEnd", "Reward", "Close" }, events);

            // The stub's Destroy zeroes the price, so the freshly loaded ad is no longer ready.
            ad.LoadAd();
            ad.Destroy();
            Assert.False(ad.IsAdReady());
            Assert.Equal(0, ad.GetAdPrice());
        }

        [Fact]
        public void EachJavaCallbackRaisesItsOwnEvent()
        {
            // Callbacks are invoked in array order and events are recorded as raised, so the two
            // lists pair position by position.
            Assert.Equal(
                new[] { "OnLoaded", "OnLoadFailed", "OnClicked", "OnShow", "OnClose", "OnVideoStart", "OnVideoEnd", "OnVideoError" },
                Raised(new BellabexInterAdListenerProxy(),
                    "onLoaded", "onLoadFailed", "onClicked", "onShow", "onClose", "onVideoStart", "onVideoEnd", "onVideoError"));
            // The rewarded proxy maps the reward callback names, for example onRewardPlayStart to
            // OnVideoStart and onRewardClosed to OnClose.
            Assert.Equal(
                new[] { "OnLoaded", "OnLoadFailed", "OnVideoStart", "OnVideoEnd", "OnVideoError", "OnClose", "OnClicked", "OnReward" },
                Raised(new BellabexRewardAdListenerProxy(),
                    "onLoaded", "onLoadFailed", "onRewardPlayStart", "onRewardPlayEnd", "onRewardPlayFailed", "onRewardClosed", "onRewardClicked", "onReward"));
        }

        /// <summary>
        /// Registers a listener through each of the ad's Add...Listener methods, recording the event's name.
        /// </summary>
        private static List<string> Listen(object ad)
        {
            var events = new List<string>();
            foreach (var method in ad.GetType().GetMethods().Where(m => m.Name.StartsWith("Add") && m.Name.EndsWith("Listener")))
            {
                // The range keeps what lies between the prefix and suffix, so
                // AddVideoStartListener gives VideoStart.
                var name = method.Name["Add".Length..^"Listener".Length];
                method.Invoke(ad, new object[] { (Action)(() => events.Add(name)) });
            }

            return events;
        }

        /// <summary>
        /// Calls the proxy's callbacks as the Java side does, returning the events they raise in order.
        /// </summary>
        private static List<string> Raised(AndroidJavaProxy proxy, params string[] callbacks)
        {
            var events = new List<string>();
            // The handler is an Action, so AddEventHandler would throw for an event of any other
            // delegate type.
            foreach (var proxyEvent in proxy.GetType().GetEvents())
                proxyEvent.AddEventHandler(proxy, (Action)(() => events.Add(proxyEvent.Name)));
            // Through the Unity stub's bridge, each name runs the proxy's public instance method
            // of that name with no arguments.
            foreach (var callback in callbacks)
                proxy.Invoke(callback, Array.Empty<object>());

            return events;
        }
    }
}
