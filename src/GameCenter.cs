/*
 * Wraps Unity's Social API. It authenticates the local user on Start, opens the leaderboard UI
 * when "show_leaderboard" is triggered, and maps ball display names to achievement IDs.
 * ReportScore and ReportAchievement only print the value and target ID they are given, and
 * ReportScore returns early in kids mode.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.Events;

public class GameCenter : MonoBehaviour {

	/// <summary>
	/// Leaderboard and achievement identifiers; ReportUnlockBall selects among the unlock IDs.
	/// </summary>
	public static string leaderboardScoresID = "highScore";

	public static string leaderboardTotalPinsHitID = "pinsHit";

	public static string leaderboardCoinsID = "coinsCollected";

	public static string unlockElScorcho = "elScorcho";
	public static string unlockElGuapo = "elGuapo";
	public static string unlockElJefe = "elJefe";
	public static string unlockElMalena = "elMalena";
	public static string unlockElMiguel = "elMiguel";
	public static string unlockElSanchez = "elSanchez";
	public static string unlockElFrida = "elFrida";
	public static string unlockElSofia = "elSofia";
	public static string unlockElTuco = "elTuco";
	public static string unlockElDiablo = "elDiablo";
	public static string unlockElEsteban = "elEsteban";
	public static string unlockElDinero = "elDinero";
	public static string unlockElFantasma = "elFantasma";
	public static string unlockElTabasco = "elTabasco";
	public static string unlockElArgyle = "elArgyle";
	public static string unlockElCatalina = "elCatalina";
	public static string unlockElChe = "elChe";
	public static string unlockElFernando = "elFernando";
	public static string unlockElMateo = "elMateo";
	public static string unlockElMaximo = "elMaximo";
	public static string unlockElRafael = "elRafael";
	public static string unlockElRey = "elRey";
	public static string unlockElSalma = "elSalma";
	public static string unlockElDiego = "elDiego";

	/// <summary>
	/// Static, so it is shared by every GameCenter and stays true once any authentication succeeds.
	/// </summary>
	static bool isGameCenterAuth = false;

	public void AuthCallback ( bool success)
	{
		if (success)
		{
			Debug.Log ( "Authentication in Game Center successful" );

			string str = "Username: " + Social.localUser.userName + "\nUser ID: " + Social.localUser.id + "\nIsUnderage: " + Social.localUser.underage;

			Debug.Log ( str );

			isGameCenterAuth = true;
		}

		else 
		{
			Debug.Log ("Authentication failed");
		}
	}

	/// <summary>
	/// These static callbacks only log whether a score or achievement submission succeeded.
	/// </summary>
	public static void ScoreSubmissionCallback ( bool success )
	{
		if ( success )
		{
			Debug.Log ( "Score submission success" );
		}

		else
		{
			Debug.Log ( "Score submission failed" );
		}
	}

	public static void AchievementSubmissionCallback ( bool success )
	{
		if ( success )
		{
			Debug.Log ( "Achievement submission success" );
		}

		else
		{
			Debug.Log ( "Achievement submission failed" );
		}
	}

	/// <summary>
	/// Subscribing in Awake registers the listener before any Start method can trigger
	/// "show_leaderboard". It needs an EventManager to be findable in the scene.
	/// </summary>
	void Awake ()
	{
		EventManager.StartListening ( "show_leaderboard" , ShowLeaderboard );
	}

	void Start ()
	{
		// Authentication is asynchronous; AuthCallback receives the outcome.
		Social.localUser.Authenticate ( AuthCallback );
	}
		
	public static void ReportScore(long score, string leaderboardName) 
	{	
		// Kids mode suppresses score reporting entirely.
		if ( PlayerSettings.instance.KidsModeEnabled () )
			return;

		print("try report " + score + " to " + leaderboardName);
	}

	public static void ReportUnlockBall ( string name )
	{
		// Any name not matched below falls back to the elScorcho ID, including "el scorcho" and
		// unknown names. Matching is exact and case-sensitive, so "El Guapo" would also fall back.
		string leaderboardName = unlockElScorcho;

		switch ( name )
		{
		case "el guapo":
			leaderboardName = unlockElGuapo;
			break;

		case "el jefe":
			leaderboardName = unlockElJefe;
			break;

		case "el malena":
			leaderboardName = unlockElMalena;
			break;

		case "el miguel":
			leaderboardName = unlockElMiguel;
			break;

		case "el sanchez":
			leaderboardName = unlockElSanchez;
			break;

		case "el frida":
			leaderboardName = unlockElFrida;
			break;

		case "el sofia":
			leaderboardName = unlockElSofia;
			break;

		case "el tuco":
			leaderboardName = unlockElTuco;
			break;

		case "el diablo":
			leaderboardName = unlockElDiablo;
			break;

		case "el esteban":
			leaderboardName = unlockElEsteban;
			break;

		case "el dinero":
			leaderboardName = unlockElDinero;
			break;

		case "el fantasma":
			leaderboardName = unlockElFantasma;
			break;

		case "el tabasco":
			leaderboardName = unlockElTabasco;
			break;

		case "el argyle":
			leaderboardName = unlockElArgyle;
			break;

		case "el catalina":
			leaderboardName = unlockElCatalina;
			break;

		case "el che":
			leaderboardName = unlockElChe;
			break;

		case "el fernando":
			leaderboardName = unlockElFernando;
			break;

		case "el mateo":
			leaderboardName = unlockElMateo;
			break;

		case "el maximo":
			leaderboardName = unlockElMaximo;
			break;

		case "el rafael":
			leaderboardName = unlockElRafael;
			break;

		case "el rey":
			leaderboardName = unlockElRey;
			break;

		case "el salma":
			leaderboardName = unlockElSalma;
			break;

		case "el diego":
			leaderboardName = unlockElDiego;
			break;
		}
			

		// Every unlock reports progress 100; for example, "el rey" reports 100 to "elRey".
		ReportAchievement ( 100 , leaderboardName );
	}

	public static void ReportAchievement ( double progress , string leaderboardName )
	{
		print("try report " + progress + " to " + leaderboardName);
	}

	/// <summary>
	/// The object parameter lets this method be registered as an EventManager listener; the
	/// argument is ignored.
	/// </summary>
	public static void ShowLeaderboard ( object o )
	{
		Social.ShowLeaderboardUI ();
	}
}
