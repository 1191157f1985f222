/*
 * Bridges to an Android Java class that handles fuel notifications. On start it attaches the
 * thread to JNI and, through the object tagged FuelServiceManager, calls StopService. On quit it
 * passes the seconds until the gauge is full, converted to milliseconds, to appExit.
 */
using UnityEngine;

public class FuelPushServiceHandler : MonoBehaviour {
	public static AndroidJavaObject fuelPushServiceApi;
	// Use this for initialization
	void Start () {
		DontDestroyOnLoad (gameObject);
		AndroidJNI.AttachCurrentThread ();
		GameObject.FindGameObjectWithTag ("FuelServiceManager").GetComponent<FuelPushServiceHandler> ().AppResume();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void AppExit(int timeToNotify){
		// Zero or -1000 seconds becomes -2000, so appExit receives -2,000,000 ms.
		if(timeToNotify==0 || timeToNotify == -1000)
			timeToNotify = -2000;
		Debug.Log("timeToNotify  * 1000"+Constant.timeToNotify);
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using(AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				AndroidJavaClass javaClass= new AndroidJavaClass("com.velmevo.fuelPushManager.MainActivity");
				// The other arguments are fixed: 86400 and three empty strings.
				javaClass.CallStatic("appExit",timeToNotify*1000,86400,string.Empty,string.Empty,string.Empty);
			}
		}
	}

	public void AppResume()
	{
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using(AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				AndroidJavaClass javaClass= new AndroidJavaClass("com.velmevo.fuelPushManager.MainActivity");
				
				javaClass.CallStatic("StopService");
				
			}
		}
	}

	void OnApplicationQuit() {
		Debug.Log ("in game OnApplicationQuit");
		AppExit (FuelManager.getTimeToFill ());
	}
}
