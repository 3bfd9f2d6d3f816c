// Plays the game's part: sets up the SDK, initialises it, then loads, shows and destroys one ad of each kind.
using System;
using System.Collections.Generic;
using AD.VellaRix;

// Exactly six arguments are expected. The first four are passed to Initialize, and args[4] and
// args[5] are the interstitial and rewarded unit ids. Any other count prints usage and exits with
// code 1.
if (args.Length != 6)
{
    Console.WriteLine("usage: dotnet run --project example -- HOST TOKEN SID APPID INTER_UNIT REWARD_UNIT");
    return 1;
}

BellabexAdSDK.SetDebug(true);
BellabexAdSDK.SetGDPRConsent(true);
BellabexAdSDK.SetUserConsent("1");
BellabexAdSDK.SetUSPrivacy("1YNN");
BellabexAdSDK.SetExtraParameters(new Dictionary<string, object> { ["level"] = 3, ["channel"] = "example" });
// The lambda prints whatever success flag and message it is called with.
BellabexAdSDK.Initialize(args[0], args[1], args[2], args[3],
    (success, message) => Console.WriteLine($"init: {(success ? "success" : "failed")}, {message}"));
Console.WriteLine($"network: {BellabexAdSDK.GetNetworkName()} {BellabexAdSDK.GetNetworkVersion()}");

// Print returns a new Action per call, so each listener prints its own pair. For example,
// Print("rewarded", "reward") prints "rewarded: reward".
Action Print(string ad, string name) => () => Console.WriteLine($"{ad}: {name}");

var inter = new BellabexInterAd(args[4]);
inter.AddLoadedListener(Print("interstitial", "loaded"));
inter.AddLoadFailedListener(Print("interstitial", "load failed"));
inter.AddClickedListener(Print("interstitial", "clicked"));
inter.AddShowListener(Print("interstitial", "show"));
inter.AddCloseListener(Print("interstitial", "close"));
inter.AddVideoStartListener(Print("interstitial", "video start"));
inter.AddVideoEndListener(Print("interstitial", "video end"));
inter.AddVideoErrorListener(Print("interstitial", "video error"));
// Nothing waits between these calls, so the readiness and price printed next are whatever state
// LoadAd leaves when it returns.
inter.LoadAd();
Console.WriteLine($"interstitial: ready {inter.IsAdReady()}, price {inter.GetAdPrice()}");
inter.ShowAd();
inter.Destroy();

// The rewarded ad uses the sixth argument as its unit id. It registers a reward listener where the
// interstitial registers a show listener.
var reward = new BellabexRewardAd(args[5]);
reward.AddLoadedListener(Print("rewarded", "loaded"));
reward.AddLoadFailedListener(Print("rewarded", "load failed"));
reward.AddClickedListener(Print("rewarded", "clicked"));
reward.AddRewardListener(Print("rewarded", "reward"));
reward.AddCloseListener(Print("rewarded", "close"));
reward.AddVideoStartListener(Print("rewarded", "video start"));
reward.AddVideoEndListener(Print("rewarded", "video end"));
reward.AddVideoErrorListener(Print("rewarded", "video error"));
reward.LoadAd();
Console.WriteLine($"rewarded: ready {reward.IsAdReady()}, price {reward.GetAdPrice()}");
reward.ShowAd();
reward.Destroy();
return 0;
