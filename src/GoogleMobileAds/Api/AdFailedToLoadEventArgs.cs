namespace GoogleMobileAds.Api
{
    using System;

    /// <summary>
    /// Class containing arguments passed to the OnAdFailedToLoad event.
    /// </summary>
    public class AdFailedToLoadEventArgs : EventArgs
    {
        /// <summary>
        /// Returns the reason why a native ad failed to load.
        /// </summary>
        public string Message {get; set;}
    }
}
