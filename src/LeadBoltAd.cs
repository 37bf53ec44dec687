using UnityEngine;

public class LeadBoltAd : MonoBehaviour {

#if UNITY_ANDROID && !UNITY_EDITOR
	
	public string Advert;
	
void Start ()
	{
	AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
	AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
	using (AndroidJavaObject leadboltUnity = new AndroidJavaObject ("com.unity.wrapper.LeadBoltUnity", jo))
	{
		leadboltUnity.Call("loadAd",Advert);
	}
	}
#endif
}
