/*
 * Shows Unity Ads placements and turns the outcome into game events. ShowAd records the requested
 * placement in curAd. The result callback compares curAd with the double-coins and continue names
 * to decide which reward or cancellation to fire through EventManager, and logs GameAnalytics
 * design events alongside.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using GameAnalyticsSDK;

public class AdManager : MonoBehaviour {

	public static AdManager instance;

	public string rewardZone;

	public string defaultZone;

	public string doubleCoinsAd = "DoubleCoins";

	public string continueAd = "Continue";

	public string defaultAd = "Default";

	/// <summary>
	/// Placement from the most recent ShowAd call. AdCallbackhandler reads it, so a second ShowAd
	/// before the first result arrives changes how that result is handled.
	/// </summary>
	string curAd;

	void Awake ()
	{
		instance = this;

		Advertisement.Initialize ( "YOUR_UNITY_ADS_GAME_ID" , false );
	}

	public void ShowAd ( string zone , string placement )
	{
		curAd = placement;

		ShowOptions options = new ShowOptions();
		options.resultCallback = AdCallbackhandler;

		if (Advertisement.IsReady(placement))
		{
			Advertisement.Show ( placement , options );
		}

		else
		{
			Debug.Log ( "Waiting for ad ..." );

			if ( curAd == doubleCoinsAd )
			{
				EventManager.TriggerEvent ( "double_coins_error" , null );

				GameAnalytics.NewDesignEvent ( "doubleAdNotFound" );
			}
				
			else if ( curAd == continueAd )
			{
				// When no continue ad is ready, "continue_done" is still triggered, so the
				// continue goes ahead without an ad.
				EventManager.TriggerEvent ( "continue_done" , null );

				GameAnalytics.NewDesignEvent ( "adContinueNotFound" );
			}
		}
	}

	void AdCallbackhandler ( ShowResult result )
	{
		switch (result)
		{
		case ShowResult.Finished:
			if ( curAd == doubleCoinsAd )
			{
				GameAnalytics.NewDesignEvent ( "getX2CoinsReward" );

				EventManager.TriggerEvent ( "double_coins_done" , null );
			}

			else if ( curAd == continueAd )
			{
				GameAnalytics.NewDesignEvent ( "getContinueReward" );
				EventManager.TriggerEvent ( "continue_done" , null );
			}

			Debug.Log ("Ad Finished");

			break;

		case ShowResult.Skipped:
			if ( curAd == doubleCoinsAd )
			{
				GameAnalytics.NewDesignEvent ( "cancelCoinsReward" );
			}

			else if ( curAd == continueAd )
			{
				// A skipped or failed continue ad counts as declining the continue.
				ContinueGame.instance.NoButton ();
			}

			Debug.Log ("Ad skipped");

			break;

		case ShowResult.Failed:
			if ( curAd == continueAd )
			{
				ContinueGame.instance.NoButton ();
			}

			Debug.Log ("Ad failed");

			break;
		}
	}
}
