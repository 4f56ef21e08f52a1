// Stand-ins for the ad services, which are not rebuilt: the Chartboost and Heyzap SDKs, the display
// ad SDK (AdController) and the Java ad plugin behind UnityEngine.AndroidJavaObject. Each prints one
// line for what the phone would show, and does nothing else.
using UnityEngine;

namespace Chartboost
{
    public static class CBBinding
    {
        public static void init(string appId, string appSignature) { }
        public static void showInterstitial(string location) { Engine.log.WriteLine("ad: chartboost interstitial " + location); }
    }
}

public static class HeyzapAds
{
    public const int FLAG_NO_OPTIONS = 0;
    public static void start(string publisherId, int options) { }
}

public static class HZInterstitialAd
{
    public static void show(string tag) { Engine.log.WriteLine("ad: heyzap interstitial"); }
}

public static class AdController
{
    public const int TYPE_DISPLAY = 0;
    static string section;
    public static void initAdWithSectionId(string sectionId, int type) { section = sectionId; }
    public static void loadAdToCache() { }
    public static void loadAd() { Engine.log.WriteLine("ad: display " + section); }
}

namespace UnityEngine
{
    /// <summary>
    /// The Java ad plugin com.example.googleplayplugin.playads: playintads loads an interstitial,
    /// isInterstitialLoaded says whether one is loaded, displayInterstitial shows it and uses it up.
    /// </summary>
    public class AndroidJavaObject
    {
        bool loaded;
        public AndroidJavaObject(string className, params object[] args) { }

        public void Call(string method, params object[] args)
        {
            if (method == "playintads")
                loaded = true;
            else if (method == "displayInterstitial" && loaded)
            {
                loaded = false;
                Engine.log.WriteLine("ad: admob interstitial");
            }
        }

        public T Call<T>(string method, params object[] args) { return (T)(object)(method == "isInterstitialLoaded" && loaded); }
    }
}
