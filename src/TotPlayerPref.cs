using UnityEngine;
using System.Globalization;

//-----------------------------------------
//     Typed PlayerPrefs
//-----------------------------------------
// A boolean is stored as the int 1 or 0, as the toggles that use PlayerPrefs directly store theirs,
// so both ways read the same key alike. A double is stored as invariant text, since PlayerPrefs
// only keeps floats.
public class TotPlayerPref
{
	public static bool HasKey( string key )
	{
		return PlayerPrefs.HasKey( key );
	}

	public static void DeleteKey( string key )
	{
		PlayerPrefs.DeleteKey( key );
	}

	public static bool GetBoolean( string key, bool DefaultValue = false )
	{
		return PlayerPrefs.GetInt( key, DefaultValue ? 1 : 0 ) == 1;
	}

	public static void SetBoolean( string key, bool value )
	{
		PlayerPrefs.SetInt( key, value ? 1 : 0 );
	}

	public static int GetInt( string key, int DefaultValue = 0 )
	{
		return PlayerPrefs.GetInt( key, DefaultValue );
	}

	public static void SetInt( string key, int value )
	{
		PlayerPrefs.SetInt( key, value );
	}

	public static double GetDouble( string key, double DefaultValue = 0 )
	{
		if( !PlayerPrefs.HasKey( key ) )
			return DefaultValue;
		return double.Parse( PlayerPrefs.GetString( key, "0" ), CultureInfo.InvariantCulture );
	}

	public static void SetDouble( string key, double value )
	{
		PlayerPrefs.SetString( key, value.ToString( "R", CultureInfo.InvariantCulture ) );
	}

	public static string GetString( string key )
	{
		return PlayerPrefs.GetString( key, "" );
	}

	public static void SetString( string key, string value )
	{
		PlayerPrefs.SetString( key, value );
	}
}
