/*
 * Holds store product identifiers, the amounts each purchase grants, their prices, and a
 * first-launch flag shared across the game.
 */
using UnityEngine;

public static class Constants {

	// In-App Store IDs
	public const string InAppID_RefillBullets	= "sca.brefill";
	public const string InAppID_AdRemoval		= "sca.noads";
	
	public const string InAppID_Cash1	= "sab.250cash";
	public const string InAppID_Cash2	= "sab.500cash";
	public const string InAppID_Cash3	= "sab.1000cash";
	public const string InAppID_Cash4	= "sab.2500cash";
	public const string InAppID_Cash5	= "sab.5000cash";
	public const string InAppID_Cash6	= "";
	
	public const string InAppID_SkipLevel	= "sca.skiplvl";
	
	public const string InAppID_Gold1	= "sca.10bars";
	public const string InAppID_Gold2	= "sca.50bars";
	public const string InAppID_Gold3	= "sca.100bars";
	public const string InAppID_Gold4	= "sca.200bars";
	public const string InAppID_Gold5	= "sca.500bars";
	public const string InAppID_Gold6	= "sca.750bars";
	
	
	// In-App Store Values
	public const int Cash1		= 250;
	public const int Cash2		= 500;
	public const int Cash3		= 1000;
	public const int Cash4		= 2500;
	public const int Cash5		= 5000;
	public const int Cash6		= 0;
	
	public const int Gold1		= 10;
	public const int Gold2		= 50;
	public const int Gold3		= 100;
	public const int Gold4		= 200;
	public const int Gold5		= 500;
	public const int Gold6		= 750;
	
	// In-App Store Values
	public static readonly int[] InAppItemsForCash = {Cash1, Cash2, Cash3, Cash4, Cash5, 6000};
	public static readonly int[] InAppItemsForGold = {Gold1, Gold2, Gold3, Gold4, Gold5, Gold6};
	public static readonly double[] InAppPriceForCash = {0.99, 3.99, 6.99, 11.99, 24.99, 60.00};
	public static readonly double[] InAppPriceForGold = {0.99, 3.99, 6.99, 11.99, 24.99, 34.99};
	
	
	/// <summary>
	/// This flag is a mutable static, unlike the constants above: it starts false and any code can
	/// change it.
	/// </summary>
	public static bool isFirstTimeLaunch = false;

}
