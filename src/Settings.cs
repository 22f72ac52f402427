using Soomla.Store;

public static class Settings
{
    public static class Store
    {
        /// <summary>Bought once, it stops the interstitial ads.</summary>
        public static readonly LifetimeVG NO_ADS = new LifetimeVG("no_ads");
    }
}
