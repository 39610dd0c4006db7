/*
 * Holds one public, writable static string identifier.
 */
using UnityEngine;


public class StaticsIDConfig{
	public static string 	UNITY_ADS_GAMEID				= "UNITY_ADS_GAME_ID";
}
