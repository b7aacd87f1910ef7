namespace GoogleMobileAds.Api.Mediation
{
    using System.Collections.Generic;

    /// <summary>
    /// An abstract base class containing key-value pairs to send custom network specific parameters.
    /// </summary>
    public abstract class MediationExtras
    {
        /// <summary>
        /// Gets the mediation extras builder class name for Android.
        /// </summary>
        public abstract string AndroidMediationExtraBuilderClassName { get; }

        /// <summary>
        /// Gets the mediation extras builder class name for iOS.
        /// </summary>
        public abstract string IOSMediationExtraBuilderClassName { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="GoogleMobileAds.Api.Mediation.MediationExtras"/>
        /// class.
        /// </summary>
        public MediationExtras()
        {
            // Created here so subclasses can add keys without a null check. The protected setter
            // still lets them replace the whole dictionary.
            this.Extras = new Dictionary<string, string>();
        }

        /// <summary>
        /// Gets the extras for this <see cref="MediationExtras"/>.
        /// </summary>
        public Dictionary<string, string> Extras { get; protected set; }
    }
}
