namespace GoogleMobileAds.Api
{
    using System;

    /// <summary>
    ///   Event args passed when an ad fails to load.
    /// </summary>
    public class AdFailedToLoadEventArgs : System.EventArgs
    {
        /// <summary>
        ///   Indicates the cause of the ad failing to load.
        /// </summary>
        public string Message { get; set; }
    }
}
