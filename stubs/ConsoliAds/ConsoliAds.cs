// Stand-in for the ConsoliAds ad service: no ads here, it logs what it was asked and shows nothing.
// The instance is made when first asked for, so it is there whenever a menu runs.
using UnityEngine;

public enum AdPosition { TOP, BOTTOM }

public enum AdsPlacement { ON_MAIN_MENU_PLAY, ON_START_LEVEL, ON_MAIN_MENU_EXIT }

public class ConsoliAds : MonoBehaviour
{
    static ConsoliAds instance;

    public static ConsoliAds Instance
    {
        get
        {
            if (!instance)
            {
                var go = new GameObject("ConsoliAds");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<ConsoliAds>();
            }
            return instance;
        }
    }

    public void ShowBanner(AdPosition position) => Debug.Log("ConsoliAds: banner " + position);

    public void HideBanner() => Debug.Log("ConsoliAds: banner hidden");

    public void ShowInterstitial(AdsPlacement placement) => Debug.Log("ConsoliAds: interstitial " + placement);

    public void LogScreen(string screen) => Debug.Log("ConsoliAds: " + screen);
}
