using UnityEngine;

public class ReEngarment : MonoBehaviour {

#if UNITY_ANDROID && !UNITY_EDITOR
void Start()
    {
  AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
      AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
      using (AndroidJavaObject leadboltUnity = new AndroidJavaObject ("com.unity.wrapper.LeadBoltUnity", jo))
      {
          leadboltUnity.Call("loadReEngagement","YOUR_AD_PLACEMENT_ID");
      }
    }	
#endif
}
