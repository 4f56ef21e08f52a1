/// <summary>
/// On Awake, asks an Android Java plugin object to load an interstitial for InterUnit_Id, then
/// polls it every frame and shows the ad once it reports loaded; bol_ turns false on display, so
/// the ad is shown once.
/// </summary>
[System.Serializable]
public class AdmobInterstitial : UnityEngine.MonoBehaviour
{
    [System.NonSerialized]
    private static AdmobInterstitial s_Controller;
    [System.NonSerialized]
    static UnityEngine.AndroidJavaObject jo;
    [System.NonSerialized]
    static int iTime = 0;
    public bool bol_ = true;
    [System.NonSerialized]
    public static string InterUnit_Id = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID";
    void Awake()
    {
        s_Controller = this;
        jo = new UnityEngine.AndroidJavaObject("com.example.googleplayplugin.playads");
        jo.Call("playintads", AdmobInterstitial.InterUnit_Id);

    }

    void Update()
    {
        if (jo.Call<bool>("isInterstitialLoaded") && bol_)
        {
            bol_ = false;
            jo.Call("displayInterstitial");

        }
    }
}
