using System;
using System.Collections.Generic;
using System.Globalization;

//-----------------------------------------
//     Big numbers: money, costs, points
//-----------------------------------------
// Value is the number itself. Rebase() splits it into Base (1 to 999.99..) and a power of a
// thousand, and GetString() prints from that split, so Value must be set and Rebase called
// before every GetString. The power of a thousand is printed as a unit: K, M, B, T, then
// aa, ab .. az, ba .. up to the largest double.
public class Currency
{
	public double Value;
	public double Base;
	int Thousands;

	static string[] Units = CreateUnits();

	static string[] CreateUnits()
	{
		List<string> units = new List<string>() { "", "K", "M", "B", "T" };
		for( char first = 'a'; first <= 'z'; first++ )
		{
			for( char second = 'a'; second <= 'z'; second++ )
			{
				units.Add( first.ToString() + second.ToString() );
			}
		}
		return units.ToArray();
	}

	// a * 10^p, e.g. a=2.5 and p=6 give 2500000.
	public void Create( double a, double p )
	{
		Value = a * Math.Pow( 10, p );
		Rebase();
	}

	public void Rebase()
	{
		Thousands = 0;
		Base = Value;

		if( Math.Abs( Value ) < 1000 || double.IsInfinity( Value ) || double.IsNaN( Value ) )
			return;

		Thousands = (int)Math.Floor( Math.Log10( Math.Abs( Value ) ) / 3 );
		Base = Value / Math.Pow( 1000, Thousands );

		// Log10 may land one step off near a power of a thousand.
		if( Math.Abs( Base ) >= 1000 )
		{
			Thousands++;
			Base /= 1000;
		}
		else if( Math.Abs( Base ) < 1 )
		{
			Thousands--;
			Base *= 1000;
		}
	}

	// Two decimals, cut (toward zero) rather than rounded (999.999 shows 999.99, never 1000.00). With NoDecimals a
	// number under a thousand shows whole, and a number with a unit drops its trailing zeros
	// (1.50K shows 1.5K, 20.00K shows 20K).
	public string GetString( bool NoDecimals = false )
	{
		if( Thousands == 0 )
		{
			if( NoDecimals )
				return Math.Truncate( Base ).ToString( "0", CultureInfo.InvariantCulture );
			return CutTo2Decimals( Base ).ToString( "0.00", CultureInfo.InvariantCulture );
		}

		string format = NoDecimals ? "0.##" : "0.00";
		return CutTo2Decimals( Base ).ToString( format, CultureInfo.InvariantCulture ) + Units[Thousands];
	}

	// Whole number up to 10000 (e.g. 2500 shows 2500, not 2.5K); above, the same as GetString(true).
	public string GetIntStringFor10KOrLess()
	{
		if( Math.Abs( Value ) <= 10000 )
			return Math.Truncate( Value ).ToString( "0", CultureInfo.InvariantCulture );
		return GetString( true );
	}

	static double CutTo2Decimals( double number )
	{
		// The tiny lift keeps 2.3 from showing 2.29 when its double is 2.2999999..
		return Math.Truncate( number * 100 * ( 1 + 1e-12 ) ) / 100;
	}
}
