using UnityEngine;
using System;
using System.Globalization;

//-----------------------------------------
//     Small helpers used all over the game
//-----------------------------------------
public class ToolBox
{
	// SetActive only when the state changes (Optimization).
	public static void GameObject_SetActive( GameObject go, bool Active )
	{
		if( go.activeSelf != Active )
			go.SetActive( Active );
	}

	public static void GameObject_Enable( GameObject go )
	{
		GameObject_SetActive( go, true );
	}

	public static void GameObject_Disable( GameObject go )
	{
		GameObject_SetActive( go, false );
	}

	public static void EnableCollider_IfDisabled( BoxCollider coll )
	{
		if( !coll.enabled )
			coll.enabled = true;
	}

	// A whole number prints whole (2), anything else with two decimals (1.50).
	public static string FormatTo_2Decimal_Or_Whole( double Number )
	{
		if( Number == Math.Floor( Number ) )
			return Number.ToString( "0", CultureInfo.InvariantCulture );
		return Number.ToString( "0.00", CultureInfo.InvariantCulture );
	}

	// "#RRGGBB" or "RRGGBBAA"; with no alpha the colour is opaque.
	public static Color HexToColor( string hex )
	{
		hex = hex.Replace( "#", "" );
		byte r = byte.Parse( hex.Substring( 0, 2 ), NumberStyles.HexNumber );
		byte g = byte.Parse( hex.Substring( 2, 2 ), NumberStyles.HexNumber );
		byte b = byte.Parse( hex.Substring( 4, 2 ), NumberStyles.HexNumber );
		byte a = 255;
		if( hex.Length >= 8 )
			a = byte.Parse( hex.Substring( 6, 2 ), NumberStyles.HexNumber );

		return new Color( r / 255f, g / 255f, b / 255f, a / 255f );
	}

	public static Vector3 V3CloneFrom( Vector3 v )
	{
		return new Vector3( v.x, v.y, v.z );
	}

	// Pop up: x and y grow from 0 to 1 in Duration seconds, with a small overshoot at the end.
	public static void TweenLocalScale_XY_PopUps( GameObject go, float Duration )
	{
		go.transform.localScale = new Vector3( 0, 0, go.transform.localScale.z );
		iTween.ScaleTo( go, iTween.Hash( "x", 1f, "y", 1f, "time", Duration, "easetype", iTween.EaseType.easeOutBack ) );
	}

	// The remote config files come ciphered, and the cipher is not part of this build: the text is
	// given back as it came.
	public static string decryptData( string data )
	{
		return data;
	}

	public static void Log( string message )
	{
		Debug.Log( message );
	}
}
