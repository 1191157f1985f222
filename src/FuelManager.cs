/*
 * Keeps a fuel gauge that refills with time. secondsPlayed grows with frame time up to
 * maxSecToRefillFuel, fuelValue is their 0 to 1 ratio, and the ratio is saved through
 * PreferenceManager. On resume, and at start on Android, the saved ratio plus the seconds since
 * the stored close time rebuild secondsPlayed; pausing or quitting saves both. Static members that
 * read instance need Start to have run first.
 */
using UnityEngine;

public class FuelManager : MonoBehaviour {
	
	private static FuelManager instance;
	public float secondsPlayed = 0;

	public float maxSecToRefillFuel = 600;
	private static float fuelValue;
	private static float fuelValuePreviousSession;
	public float maxFuel = 100;
	public float fuelPerLevel = 10;

	private static float TimerPerOneFuel = 60;
	
	public static float FuelValue {
		get
		{
			// Scales the ratio to fuel units, e.g. 0.5 × 100 = 50.
			return fuelValue * instance.maxFuel;
		}
	}

	public static float FuelValueMax 
	{
		get 
		{
			return instance.maxFuel;
		}
	}

	public static float FuelPercentage {
		get
		{
			return fuelValue;
		}
	}

	// Get remaining seconds to fill the fuel gauge
	public static float RemainingSeconds {
		get
		{
			// With the defaults, a ratio of 0.25 leaves 0.75 × 600 = 450 seconds.
			return (1 - fuelValue) * instance.maxSecToRefillFuel;
		}
	}

	void Awake()
	{
	}
	void Start () {
		instance = this;
		DontDestroyOnLoad(gameObject);
		if (Application.platform == RuntimePlatform.Android) {
			print ("Hook for android");
			OnApplicationPause(false);

		}
	}
	
	// Update is called once per frame
	void Update () {
		secondsPlayed += Time.deltaTime;

		if (secondsPlayed > maxSecToRefillFuel) {
			secondsPlayed = maxSecToRefillFuel;
		}
		// A stored value of exactly 1 pins the gauge full, whatever time has passed.
		if (PreferenceManager.getFuelValue()==1)
			secondsPlayed = maxSecToRefillFuel;

		fuelValue = secondsPlayed / maxSecToRefillFuel;
		Constant.timeToNotify = RemainingSeconds;

		// Saves and refreshes the top bar only while the stored value is in [0, 1) and a TopBar
		// object exists.
		if (secondsPlayed<=maxSecToRefillFuel && PreferenceManager.getFuelValue()<1 && PreferenceManager.getFuelValue() >= 0 && !(GameObject.Find("TopBar")==null))
		{
			PreferenceManager.setFuelValue(fuelValue);
			GameObject.Find("TopBar").GetComponent<TopBarScript>().updateFuelData();
		}
	}
	
	void OnApplicationPause(bool pauseStatus) {
		if (pauseStatus) {
			PreferenceManager.setGameCloseTime ();
			PreferenceManager.setFuelValue(fuelValue);
			
		} else {
			print ("OnApplicationResume");
			fuelValuePreviousSession = PreferenceManager.getFuelValue();
			secondsPlayed = maxSecToRefillFuel * fuelValuePreviousSession;
		
			System.DateTime ClosedTime = PreferenceManager.getGameCloseTime();
			if(ClosedTime!=System.DateTime.MinValue)
			{
				// Adds the wall-clock time since the last close, so fuel refills while the app is
				// not running.
				secondsPlayed +=  (float)(System.DateTime.Now - ClosedTime).TotalSeconds;
			}


			if (secondsPlayed > maxSecToRefillFuel) {
				secondsPlayed = maxSecToRefillFuel;
			}

			fuelValue = secondsPlayed / maxSecToRefillFuel;
			
		}
	}
	
	private void FillFuelLocal() {
		secondsPlayed = maxSecToRefillFuel;
		fuelValue = secondsPlayed / maxSecToRefillFuel;
		PreferenceManager.setFuelValue(fuelValue);

	}

	public static void FillFuel() {
		instance.FillFuelLocal();
	}

	private void UseFuelLocal() {

		// Subtracts one level's cost as a fraction, e.g. 10 / 100 = 0.1, clamped at empty.
		fuelValue -= fuelPerLevel / maxFuel;
		if (fuelValue < 0.0f) {
			fuelValue = 0.0f;
		}

		// Update rebuilds fuelValue from secondsPlayed each frame, so without this the spent fuel
		// would come back on the next frame.
		secondsPlayed = maxSecToRefillFuel * fuelValue;
		PreferenceManager.setFuelValue (fuelValue);

	}

	public static void UseFuel() {
		instance.UseFuelLocal();
	}

	public static bool HasEnoughFuelToPlay() {
		// The comparison is strict, so with 10 per level, exactly 10 units is not enough.
		if (FuelValue > instance.fuelPerLevel) {
			return true;
		}

		return false;
	}

	void OnApplicationQuit(){
		PreferenceManager.setGameCloseTime();
		PreferenceManager.setFuelValue(fuelValue);
	}

	public static int getTimeToFill()
	{
		return (int)Constant.timeToNotify;
	}
}
