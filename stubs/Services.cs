// Stand-ins for the outside SDKs and services: Spine's runtime (Spine, Spine.Unity; no renderer, so nothing raises its
// events), Firebase Analytics, AppsFlyer, the Facebook SDK, the Vibration plug-in (these print what they get), the
// ad network (ShowAds) and the in-app store (PurchaseInappHandler), which answers unpaid.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace Spine
{
    public class EventData
    {
        public string Name { get; set; }
    }

    public class Event
    {
        public EventData Data { get; set; }
    }

    public class TrackEntry
    {
        internal string animation;
        public override string ToString() => animation;
    }

    public class AnimationState
    {
        public delegate void TrackEntryEventDelegate(TrackEntry trackEntry, Spine.Event e);
#pragma warning disable CS0067
        public event TrackEntryEventDelegate Event;
#pragma warning restore CS0067
        readonly Dictionary<int, TrackEntry> tracks = new Dictionary<int, TrackEntry>();

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop) =>
            tracks[trackIndex] = new TrackEntry { animation = animationName };

        public TrackEntry GetCurrent(int trackIndex) => tracks.TryGetValue(trackIndex, out TrackEntry t) ? t : null;
    }
}

namespace Spine.Unity
{
    public class SkeletonAnimation : MonoBehaviour
    {
        Spine.AnimationState state;
        public Spine.AnimationState AnimationState => state ??= new Spine.AnimationState();
    }
}

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public static void LogEvent(string name) => Console.WriteLine("Firebase event " + name);
        public static void SetUserProperty(string name, string property) => Console.WriteLine($"Firebase property {name}={property}");
    }
}

namespace Facebook.Unity
{
    /// <summary>The SDK's entry point; the scripts only open the namespace.</summary>
    public static class FB { }
}

public static class AppsFlyer
{
    public static void trackRichEvent(string eventName, Dictionary<string, string> eventValues) =>
        Console.WriteLine("AppsFlyer " + eventName + " " + string.Join(",", eventValues));
}

public static class Vibration
{
    public static void Vibrate(long milliseconds) => Console.WriteLine($"Vibrate {milliseconds} ms");
}

/// <summary>The ad network: interstitials print (nothing once ads are removed); a rewarded video plays to its end at
/// once and grants the reward.</summary>
public class ShowAds
{
    internal static ShowAds instance;
    public static ShowAds Instance => instance ??= new ShowAds { isremoveads = PlayerPrefs.GetInt("RemoveAds") == 1 };
    public bool isremoveads;

    public void ShowInterstitial()
    {
        if (!isremoveads) Console.WriteLine("Ad: interstitial");
    }

    public void ShowInterstitial2()
    {
        if (!isremoveads) Console.WriteLine("Ad: interstitial 2");
    }

    public void ShowAd(UnityEvent reward)
    {
        Console.WriteLine("Ad: rewarded video watched");
        reward.Invoke();
    }
}

/// <summary>The store: every purchase answers unpaid unless a test itself sets answerPaid.</summary>
public class PurchaseInappHandler
{
    internal static PurchaseInappHandler instance;
    public static PurchaseInappHandler mInstance => instance ??= new PurchaseInappHandler();
    public bool answerPaid;

    public void BuyConsumable(UnityEvent bought, string productId)
    {
        Console.WriteLine($"Store: {productId} {(answerPaid ? "paid" : "not paid")}");
        if (answerPaid) bought.Invoke();
    }
}
