using System.Collections.Generic;
using System.Text;

//-----------------------------------------
//     CSV text to a grid of strings
//-----------------------------------------
public class CSVReader
{
	// grid[column, row]: one row per line of the text (split on '\n'), one column per comma field.
	// A field may be written in double quotes to hold commas ("" is a quote inside them).
	// The grid has one spare column and one spare row at the end, left null: the readers take the
	// records from row 1 (row 0 is the header) to row GetLength(1) - 2, the last line of the text.
	public static string[,] SplitCsvGrid( string csvText )
	{
		string[] lines = csvText.Split( '\n' );

		List<string[]> rows = new List<string[]>();
		int width = 0;
		for( int y = 0; y < lines.Length; y++ )
		{
			string[] fields = SplitCsvLine( lines[y] );
			rows.Add( fields );
			if( fields.Length > width )
				width = fields.Length;
		}

		string[,] grid = new string[width + 1, lines.Length + 1];
		for( int y = 0; y < rows.Count; y++ )
		{
			for( int x = 0; x < rows[y].Length; x++ )
			{
				grid[x, y] = rows[y][x];
			}
		}
		return grid;
	}

	static string[] SplitCsvLine( string line )
	{
		List<string> fields = new List<string>();
		StringBuilder field = new StringBuilder();
		bool quoted = false;

		for( int i = 0; i < line.Length; i++ )
		{
			char c = line[i];
			if( quoted )
			{
				if( c != '"' )
					field.Append( c );
				else if( i + 1 < line.Length && line[i + 1] == '"' )
				{
					field.Append( '"' );
					i++;
				}
				else
					quoted = false;
			}
			else if( c == '"' )
				quoted = true;
			else if( c == ',' )
			{
				fields.Add( field.ToString() );
				field.Clear();
			}
			else
				field.Append( c );
		}
		fields.Add( field.ToString() );

		return fields.ToArray();
	}
}
