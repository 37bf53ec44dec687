using System.Linq;
using UnityEngine;
using Xunit;

public class AndroidTests {

	const string hide = "android.view.View.setSystemUiVisibility(5895)";

	static GameObject Device (int sdk) {
		FrameLoop.Clear ();
		AndroidJavaObject.calls.Clear ();
		AndroidJNI.sdkInt = sdk;
		return new GameObject ("Android");
	}

	[Theory]
	[InlineData (19, 1)]
	[InlineData (18, 0)]
	public void SoftKeysHideAtStartAndOnFocusFromSdk19 (int sdk, int times) {
		GameObject android = Device (sdk);
		// AddComponent runs Awake at once, so the first count needs no frame.
		android.AddComponent<HideSoftKeys> ();
		Assert.Equal (times, AndroidJavaObject.calls.Count (call => call == hide));
		android.SendMessage ("OnApplicationFocus", false);
		android.SendMessage ("OnApplicationFocus", true);
		Assert.Equal (2 * times, AndroidJavaObject.calls.Count (call => call == hide));
	}

	[Fact]
	public void LeadBoltLoadsTheAdvertAndTheReEngagementAd () {
		GameObject android = Device (19);
		android.AddComponent<LeadBoltAd> ().Advert = "42";
		android.AddComponent<ReEngarment> ();
		// This one frame runs Start on both components.
		FrameLoop.Step ();
		Assert.Contains ("com.unity.wrapper.LeadBoltUnity.loadAd(42)", AndroidJavaObject.calls);
		Assert.Contains ("com.unity.wrapper.LeadBoltUnity.loadReEngagement(YOUR_AD_PLACEMENT_ID)", AndroidJavaObject.calls);
	}
}
