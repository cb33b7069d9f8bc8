/*
 * Holds game-wide state as static fields shared by every script. Nothing here saves or validates
 * them.
 */
using UnityEngine;

public class Constants
{
	public static int _levelNo=0;
	public static int _coinCount=0;
	public static int _levelBarVal=0;
	public static int _gems=0;

	/// <summary>
	/// One integer per prize index from 9 to 26, all starting at zero.
	/// </summary>
	public static int _prize9=0;
	public static int _prize10=0;
	public static int _prize11=0;
	public static int _prize12=0;
	public static int _prize13=0;
	public static int _prize14=0;
	public static int _prize15=0;
	public static int _prize16=0;
	public static int _prize17=0;
	public static int _prize18=0;
	public static int _prize19=0;
	public static int _prize20=0;
	public static int _prize21=0;
	public static int _prize22=0;
	public static int _prize23=0;
	public static int _prize24=0;
	public static int _prize25=0;
	public static int _prize26=0;

	public static bool _showCoinGained;
	public static int _totalCoinCollectedTillNow=0;

	public static bool _isFreeGemPressed;
	public static bool _isFreeCoinPressed;


	/// <summary>
	/// These have no initializer here, so they hold zero until other code assigns them.
	/// </summary>
	public static float _coinRegenLimitOnline;
	public static float _coinRegenLimitOffline;
	public static int _upgradeCriteria;
	public static int _storageCriteria;
	public static int _offlineCoinsCount;

	public static bool _isGiantCoinDestroyed=true;
	
	public static bool _enableInactivity=false;
	public static bool _isUiActivate;

	/// <summary>
	/// Read by the collision scripts before playing coin sounds or calling Handheld.Vibrate. Both
	/// start enabled.
	/// </summary>
	public static bool _isSoundEnabled=true;
	public static bool _isVibEnabled=true;
}
