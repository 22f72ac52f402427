using UnityEngine;

/// <summary>
/// The store window. The component stays active while its Window child is hidden, so its buttons
/// (Open, Close, BuyNoAds) still get their messages.
/// </summary>
public class StoreWindow : MonoBehaviour
{
    private GameObject _window;

    void Awake()
    {
        WorldManager.StoreWindow = this;
        _window = transform.FindChild("Window").gameObject;
        _window.SetActive(false);
    }

    public void Show()
    {
        _window.SetActive(true);
    }

    public void Hide()
    {
        _window.SetActive(false);
    }

    public void Open()
    {
        WorldManager.ShowStore();
    }

    public void Close()
    {
        WorldManager.HideStore();
    }

    public void BuyNoAds()
    {
        Soomla.Store.StoreInventory.BuyItem(Settings.Store.NO_ADS.ItemId);
    }
}
