/*
 * Forwards Unity UI button events to ad methods on the current Android activity, which is looked
 * up once in Start; the object survives scene loads.
 */
using UnityEngine;
 	
 public class BaiduAdsScript : MonoBehaviour
 {
 	AndroidJavaClass mJc;
 	AndroidJavaObject mJo;

     void Start()
     {
 		mJc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
 		// The activity reference is cached here; each handler below checks it for null, so the
 		// handlers do nothing until Start has run.
 		mJo = mJc.GetStatic<AndroidJavaObject>("currentActivity");
		
		if(mJo != null)
		{
			mJo.Call("IntialTablePlaque","YOUR_APP_ID","YOUR_PLAQUE_AD_ID");
		}else{
			Debug.LogError("nullll activity");
		}
		if(mJo != null)
		{
			mJo.Call("InitalBanner","YOUR_APP_ID","YOUR_BANNER_AD_ID");
		}
     }

 	public void Awake()  {  
 		// 切换场景的时候不销毁mgr对象  
 		DontDestroyOnLoad(gameObject);  
 	}  
 	
 	public void inittialie()
 	{
 		
 	}

     public void OnPlaqueButtonClick()
     {
		if(mJo != null)
		{
             mJo.Call("ShowTablePlaque");
		}
     }
	
	public void OnShowBannerButtonClick()
	{
		if(mJo != null)
		{
			mJo.Call("ShowBanner",1);
		}
	}
	
	public void OnHideBannerButtonClick()
	{
		if(mJo != null)
		{
			mJo.Call("HideBanner");
		}
	}

	public delegate void AndroidJavaRunnable();
 }
