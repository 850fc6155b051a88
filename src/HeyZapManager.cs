/*
 * Drives Heyzap interstitial and rewarded-video ads. The first instance starts the SDK and fetches
 * both ad types. Outside the editor it also installs display listeners that freeze the game and
 * music while an ad shows and restore them on hide. Those listeners turn rewarded-video results
 * into EventManager events keyed by requestedPlacement. ShowSomeAd picks an interstitial placement
 * from the level number.
 */
using System.Collections.Generic;
using UnityEngine;
using Heyzap;
using UnityEngine.UI;
using GameAnalyticsSDK;

public class HeyZapManager : MonoBehaviour
{
	public static string RewardedVideoCoins = "2x-coins-android";
	public static string RewardedVideoContinue = "2x-continue-android";
	public static string CrossPromotionTag = "cross-promotion";


	/// <summary>
	/// Interstitial tags; GetPlacementSuffics adds more of them the more of the divisors 2 to 5 the
	/// level number has.
	/// </summary>
	public static string OneDeathTag = "1-death-android";
	public static string TwoDeathTag = "2-death-android";
	public static string ThreeDeathTag = "3-death-android";
	public static string FourDeathTag = "4-death-android";
	public static string FiveDeathTag = "5-death-android";


	public static HeyZapManager instance;


	public Text deathTxt;

	/// <summary>
	/// Hidden from the Inspector, so it must be assigned before any listener callback runs. The
	/// failed, fetch_failed and hide handlers call SetActive on it directly.
	/// </summary>
	[HideInInspector]
	public GameObject loader;

	public bool isShowing;
		
	bool needShowCrossPromotion;

	/// <summary>
	/// Last placement passed to ShowRewardedVideo. The incentivized listener and AddHide read it to
	/// choose reward, cancel and time-scale behaviour.
	/// </summary>
	string requestedPlacement = string.Empty;

	/// <summary>
	/// Records that AddShow muted the music. AddHide calls MuteMusic again only in that case,
	/// leaving music the player had muted alone.
	/// </summary>
	private bool musicMutedOnAds;

	/// <summary>
	/// Keeps the first instance; a later duplicate removes only this component and stops there.
	/// </summary>
	private void Start() 
	{
		if (instance == null)
		{
			instance = this;
		} 

		else
		{
			Destroy (this);
			return;
		}

		HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);

		LoadAdOnStart();

		AddListeners();
	}

	bool IsSomeAdReady(string placement) 
	{
		return HZInterstitialAd.IsAvailable(placement);
	}

	void ShowInterstitial(string placement) 
	{
		HZShowOptions options = new HZShowOptions();
		options.Tag = placement;
		HZInterstitialAd.ShowWithOptions(options);
	}

	public void ShowRewardedVideo(string placement) 
	{
		requestedPlacement = placement;
		HZIncentivizedShowOptions options = new HZIncentivizedShowOptions();
		options.Tag = placement;
		HZIncentivizedAd.ShowWithOptions(options);
	}

	public void ShowSomeAd( int lvlNumber )
	{
		if (PlayerSettings.noAds)
			return;

		// Tries placements in list order and shows only the first one that is ready; if none is
		// ready, nothing is shown.
		foreach (string placement in GetPlacementSuffics(lvlNumber))
		{
			if (IsSomeAdReady(placement))
			{
				ShowInterstitial(placement);
				break;
			}
		}
	}

	/// <summary>
	/// Level 12 gives the 1-, 2-, 3- and 4-death tags, while level 7 gives only 1-death. Level 0
	/// gives all five, since 0 is divisible by every modulus.
	/// </summary>
	List<string> GetPlacementSuffics(int levelNumber)
	{
		List<string> res = new List<string>();
		res.Add(OneDeathTag);
		if(levelNumber % 2 == 0)
		{
			res.Add(TwoDeathTag);
		}

		if(levelNumber % 3 == 0)
		{
			res.Add(ThreeDeathTag);
		}

		if(levelNumber % 4 == 0)
		{
			res.Add(FourDeathTag);
		}

		if(levelNumber % 5 == 0)
		{
			res.Add(FiveDeathTag);
		}

		return res;
	}


	void LoadAdOnStart() 
	{
		HZInterstitialAd.Fetch();
		HZIncentivizedAd.Fetch();
	}

	void AddListeners() 
	{
		// In the editor no listeners are installed, so showing an ad never pauses the game there
		// and rewards are never granted.
		if (UnityEngine.Application.isEditor)
			return;

		HZInterstitialAd.AdDisplayListener interstitialListener = delegate(string adState, string adTag) {
			if(adState.Equals("show"))
			{
				AddShow();
			}
			if(adState.Equals("hide"))
			{
				AddHide();
			}
			if(adState.Equals("click"))
			{
			}
			if(adState.Equals("failed"))
			{
				loader.SetActive(false);
			}
			if(adState.Equals("available"))
			{
				if(adTag == CrossPromotionTag && needShowCrossPromotion)
				{
					needShowCrossPromotion = false;
				}
			}
			if(adState.Equals("fetch_failed"))
			{
				loader.SetActive(false);
			}
		    if(adState.Equals("audio_starting"))
			{
			}
			if (adState.Equals("audio_finished"))
			{
			}
		};
		HZInterstitialAd.SetDisplayListener(interstitialListener);

		HZIncentivizedAd.AdDisplayListener listener = delegate(string adState, string adTag) {
			if(adState.Equals("incentivized_result_complete"))
			{
				if(requestedPlacement == RewardedVideoCoins)
				{
					// Restores normal time for the coins reward; the continue branch leaves
					// timeScale unchanged.
					Time.timeScale = 1;
					GameAnalytics.NewDesignEvent ( "getX2CoinsReward" );
					EventManager.TriggerEvent ( "double_coins_done" , null );
				}

				else if ( requestedPlacement == RewardedVideoContinue )
				{
					GameAnalytics.NewDesignEvent ( "getContinueReward" );
					EventManager.TriggerEvent ( "continue_done" , null );
				}

				else
				{
					Time.timeScale = 1;
				}

				if(loader.activeInHierarchy)
				{
					loader.SetActive(false);
				}
			}

			if (adState.Equals("incentivized_result_incomplete"))
			{
				// An incomplete continue video counts as declining the continue; an incomplete
				// coins video only logs the cancel.
				if ( requestedPlacement == RewardedVideoContinue )
				{
					ContinueGame.instance.NoButton ();
				}

				else if ( requestedPlacement == RewardedVideoCoins )
				{
					GameAnalytics.NewDesignEvent ( "cancelCoinsReward" );
				}
			}
			if(adState.Equals("show"))
			{
				AddShow();
			}
			if(adState.Equals("hide"))
			{ 
				AddHide();	
			}
			if(adState.Equals("click"))
			{

			}
			if(adState.Equals("failed"))
			{
				if ( requestedPlacement == RewardedVideoContinue )
				{
					ContinueGame.instance.NoButton ();
				}

				loader.SetActive(false);
			}
			if(adState.Equals("available"))
			{

			}
			if(adState.Equals("fetch_failed"))
			{
				loader.SetActive(false);
			}
			if(adState.Equals("audio_starting"))
			{
				
			}
			if (adState.Equals("audio_finished"))
			{
				
			}
		};
		HZIncentivizedAd.SetDisplayListener(listener);
	} 

	void AddShow()
	{
		isShowing = true;

		// Mutes music only if it was playing, and freezes the game with timeScale 0 until AddHide.
		if( !PlayerSettings.instance.MusicMuted () )
		{
			musicMutedOnAds = true;

			PlayerSettings.instance.MuteMusic ();
		}

		Time.timeScale = 0;
	}

	void AddHide()
	{
		isShowing = false;

		if ( musicMutedOnAds )
		{
			musicMutedOnAds = false;

			PlayerSettings.instance.MuteMusic ();
		}

		// After a continue video the time scale stays at 0; every other placement resumes at 1.
		if ( requestedPlacement != RewardedVideoContinue )
			Time.timeScale = 1;

		if(loader.activeInHierarchy)
		{
			loader.SetActive(false);
		}
	}

	private void OnApplicationPause(bool pause)
	{
		if(pause)
		{
		}
		else
		{
			LoadAdOnStart();
		}
	}
}
