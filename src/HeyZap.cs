[System.Serializable]
public class HeyZap : UnityEngine.MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        HeyzapAds.start("YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);
        // One interstitial is requested right after the SDK starts.
        HZInterstitialAd.show(string.Empty);
    }

    // Update is called once per frame
    void Update()
    {
    }
}
