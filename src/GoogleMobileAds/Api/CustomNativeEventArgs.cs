namespace GoogleMobileAds.Api {

	using System;

	/// <summary>
	/// A EventArgs class that encapsulates a CustomNativeTemplateAd.
	/// </summary>
	public class CustomNativeEventArgs : EventArgs {

		/// <summary>
		/// Returns the CustomNativeTemplateAd that triggered the event.
		/// </summary>
		public CustomNativeTemplateAd nativeAd {get; set;}
	}
}
