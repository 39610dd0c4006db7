using UnityEngine;

//-----------------------------------------
//     Global helpers
//-----------------------------------------
public class GlobalFunctions
{
	// "RRGGBBAA" or "#RRGGBB", the same as ToolBox.HexToColor.
	public static Color HexToColor( string hex )
	{
		return ToolBox.HexToColor( hex );
	}
}
