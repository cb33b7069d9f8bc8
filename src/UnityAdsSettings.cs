/*
 * Stores per-platform game IDs, logging switches and a test-mode switch as a ScriptableObject.
 */
using UnityEngine;

public class UnityAdsSettings:ScriptableObject {
	/// <summary>
	/// Each ID field starts from its matching default constant below until it is edited.
	/// </summary>
	public string iosGameId = defaultIosGameId;
	public string androidGameId = defaultAndroidGameId;
	public const string defaultIosGameId = "YOUR_IOS_GAME_ID";
	public const string defaultAndroidGameId = "YOUR_ANDROID_GAME_ID";
	public bool showInfoLogs;
	public bool showDebugLogs;
	public bool enableTestMode = true; // Set this to false to disable test mode
	public bool showWarningLogs=true;
	public bool showErrorLogs=true;
}
