/*
 * Holds game-wide tuning values as public static fields that any code can read or overwrite at
 * runtime. These cover economy limits and multipliers, timed boost strengths and durations in
 * seconds, prestige rates, notification IDs and texts, minigame unlock levels and service
 * identifiers. The only computed values are the two built with Math.Pow when the class is first
 * used.
 */
using UnityEngine;


public class ConfigFile
{
	/// <summary>
	/// Has no initializer, so it is 0 until something assigns it.
	/// </summary>
	public static int	QTY_OF_CLICKERS;
	public static string	StoreName								= "GooglePlay";
	public static int	CLICKER_LVL_TO_UNBLOCK_SPECIALSKILL			= 75;
	/// <summary>
	/// 10^304 is about four orders of magnitude under the largest double, about 1.8×10^308.
	/// </summary>
	public static double	MAX_MONEY								= System.Math.Pow (10, 304);
	public static double	MONEY_INIT									= 0;
	public static int	INIT_DIAMOND								= 0;
	/// <summary>
	/// 105 × 10^12, that is 1.05 × 10^14.
	/// </summary>
	public static double	FLOOR_FOR_FIRST_PRESTIGE					= 105 * System.Math.Pow (10, 12);
	/// <summary>
	/// The float literal 1.15f widens to a double of about 1.14999998, not exactly 1.15.
	/// </summary>
	public static double	MULTIPLIER_GLOBAL_PER_PLAYER_LEVEL			= 1.15f;
	public static double	INCREMENTAL_COST_NEXT_PRESTIGE				= 1.3;
	public static double	TAP_BASE_PROFIT								= 1;
	public static int	Diamonds_On_Share							= 25;




	public static string	UNITYADS								= "UNITY_ADS_GAME_ID";
	public static string	GOOGLE_MESSAGING_SENDER_ID				= "GOOGLE_MESSAGING_SENDER_ID";
	public static string	ONESIGNAL_APP_ID						= "ONESIGNAL_APP_ID";

	public static double NATS_PROFITS_MULT						= 2;
	public static double NATS_PROFITS_DURATION					= 14400;//Segundos	4 horas.

	public static double NATS_TIME_MULTIPLIER					= 0.33;
	public static double	NATS_TIME_DURATION						= 14400;//Segundos	4 horas.

	public static double NATS_COSTS_MULTIPLIER					= 0.75;
	public static double NATS_COSTS_DURATION					= 14400;//Segundos	4 horas.


	public static double PRESTIGE_BONUS_PER_FRAGMENT			= 1.01;
	public static double PRESTIGE_FRAGMENTS_PER_MILLION			= 10;

	public static double PRES_MULTIPLIER_PER_GAME_PRESTIGE		= 2;

	/// <summary>
	/// Each notification kind has a distinct integer ID between 1 and 9.
	/// </summary>
	public static int Notif_Nats_Expired_ID						= 1;
	public static int Notif_Nats_FORGOT_ID						= 2;
	public static int NotifBoost_TournamentWillFinish_ID		= 4;
	public static int	Notif_WeMissYou							= 5;
	public static int	Notif_AllBoostsReminder					= 6;
	public static int	Notif_CircusReady						= 7;
	public static int	Notif_FlappyExpired						= 8;
	public static int	Notif_RacingExpired						= 9;

	public static string	NotifBoostEnded_Title				= "Nats is Calling You! ";
	public static string	NotifBoostEnded_BodyCost			= "Your boost of Cost has expired. Come to activate it again!";
	public static string	NotifBoostEnded_BodyProfits			= "Your boost of Profits has expired. Come to activate it again!";
	public static string	NotifBoostEnded_BodyTime			= "Your boost of Speed has expired. Come to activate it again!";
	public static string	NotifBoostEnded_IconName			= "notification_icon_name";
	public static string	NotifBoostEnded_SoundName			= "notification_sound_name";
	public static int		NotifBoostEnded_RepeatingRate		= (86400);//1 día;

	public static string	TournamentWillEnd_Title				= "Tournament will be ending soon.";
	public static string	TournamentWillEnd_Body				= "The Current Tournament Will End Soon. Come and Prestige before it's too late!";
	public static string	TournamentWillEnd_IconName			= "notification_icon_name";
	public static string	TournamentWillEnd_SoundName			= "notification_sound_name";

	public static double	TimesToPlay_UnlockTeamSkin			= 5;

	public static double PowerCards_LevelToUnlock				= 11;
	public static double PowerCards_BoosterDiamondCost			= 500;
	public static double PowerCards_Cost_Rare					= 300;
	public static double PowerCards_Cost_Common					= 75;

	/// <summary>
	/// Five prize values, decreasing from 50 to 15.
	/// </summary>
	public static int[] Tournament_Prize_PerPos					= { 50, 40, 25, 20, 15 };


	public static string	FACEBOOKURL_SHARE_SKINS				= "http://share-host.example/IdleMaster/FBShare/";






	public static int	MINIGAME_CIRCUS_UNLOCK_AT_LVL			= 5;
	public static int	MINIGAME_FLAPPY_UNLOCK_AT_LVL			= 7;
}
