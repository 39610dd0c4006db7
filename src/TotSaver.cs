using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

//-----------------------------------------
//     Save store of the game
//-----------------------------------------
// Keys live in memory; Init() loads them from a file in the data folder and SaveKeys() writes
// them back. Every value is kept as invariant text, so a load returns exactly what was saved.
// The Encrypted flag of the loads is taken as the callers pass it, but this build keeps the
// values plain: no cipher is part of it.
public class TotSaver
{
	static Dictionary<string, string> Keys = new Dictionary<string, string>();
	static string LoadedFrom;

	static string FilePath
	{
		get{ return Path.Combine( Application.persistentDataPath, "totsaver.json" ); }
	}

	public static void Init()
	{
		// The loader and GameLogic both call Init in one start, and keys saved in between (e.g.
		// PFabUserExists at login) must stay, so the file is read again only when the data folder
		// is not the one the keys came from. Then what is in memory is dropped.
		string path = FilePath;
		if( LoadedFrom == path )
			return;

		LoadedFrom = path;
		Keys = File.Exists( path )
			? JsonSerializer.Deserialize<Dictionary<string, string>>( File.ReadAllText( path ) )
			: new Dictionary<string, string>();
	}

	public static void SaveKeys()
	{
		File.WriteAllText( LoadedFrom ?? FilePath, CreateJson() );
	}

	// The whole store as one JSON object of key to value text.
	public static string CreateJson()
	{
		return JsonSerializer.Serialize( Keys );
	}

	// Empties the store, on disk too.
	public static void DeleteAll()
	{
		Keys.Clear();
		SaveKeys();
	}

	public static void DeleteKey( string key )
	{
		Keys.Remove( key );
	}

	public static bool HasKey( string key )
	{
		return Keys.ContainsKey( key );
	}

	//----------------------- 
	//      SAVE
	//----------------------- 
	public static void SaveDouble( string key, double value )
	{
		Keys[key] = value.ToString( "R", CultureInfo.InvariantCulture );
	}

	public static void SaveInt( string key, int value )
	{
		Keys[key] = value.ToString( CultureInfo.InvariantCulture );
	}

	public static void SaveBoolean( string key, bool value )
	{
		Keys[key] = value.ToString();
	}

	public static void SaveString( string key, string value )
	{
		Keys[key] = value;
	}

	//----------------------- 
	//      LOAD: a missing key gives DefaultValue
	//----------------------- 
	public static double LoadDouble( string key, bool Encrypted = false, double DefaultValue = 0 )
	{
		string value;
		if( !Keys.TryGetValue( key, out value ) )
			return DefaultValue;
		return double.Parse( value, CultureInfo.InvariantCulture );
	}

	public static int LoadInt( string key, bool Encrypted = false, int DefaultValue = 0 )
	{
		string value;
		if( !Keys.TryGetValue( key, out value ) )
			return DefaultValue;
		return int.Parse( value, CultureInfo.InvariantCulture );
	}

	public static bool LoadBoolean( string key, bool Encrypted = false, bool DefaultValue = false )
	{
		string value;
		if( !Keys.TryGetValue( key, out value ) )
			return DefaultValue;
		return bool.Parse( value );
	}

	public static string LoadString( string key, bool Encrypted = false, string DefaultValue = "" )
	{
		string value;
		if( !Keys.TryGetValue( key, out value ) )
			return DefaultValue;
		return value;
	}
}
