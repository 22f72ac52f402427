/*
 * Initializes the world map in Awake and may show an interstitial ad in Start.
 */
using UnityEngine;

public class InitializeWorld : MonoBehaviour 
{
    /// <summary>
    /// Static, so it persists across scene loads: the first Start only clears it and shows no ad.
    /// </summary>
    public static bool FirstShow = true;
    
    void Awake()
    {
        WorldManager.InitializeWorld();
    }
    
    void Start()
    {
        if(FirstShow)
        {
            FirstShow = false;
        }
        else
        {
            if(Soomla.Store.StoreInventory.GetItemBalance(Settings.Store.NO_ADS.ItemId) <= 0)
            {
                HZInterstitialAd.show("default");
            }
        }
    }
}
