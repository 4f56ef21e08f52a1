/// <summary>
/// Starts the ad SDK with the app's ID and signature and shows an interstitial at start, then again
/// each time Escape is released.
/// </summary>
[System.Serializable]
public class ChartBoost : UnityEngine.MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        Chartboost.CBBinding.init("YOUR_CHARTBOOST_APP_ID",
        "YOUR_CHARTBOOST_APP_SIGNATURE");
        Chartboost.CBBinding.showInterstitial("Default");
    }

    void Update()
    {
        if (UnityEngine.Input.GetKeyUp(UnityEngine.KeyCode.Escape))
            Chartboost.CBBinding.showInterstitial("Default");
    }
}
