/*
 * Checks the game's low-level helpers against fixed expectations. Currency scales a double to a
 * base with a unit suffix and prints it. TotSaver keeps keys per data folder and persists only
 * what SaveKeys has written. CSVReader splits text into a column-by-row grid. The TotSaver test
 * points the static Engine.DataFolder at fresh temp folders, which is shared state, so the
 * assembly turns off parallel test runs.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The rules of the game's own helpers that every job rests on: number printing, the save store, the CSV grid.
public class RulesTests
{
	/// <summary>
	/// Sets Value and calls Rebase before GetString, the same order the tests below use whenever
	/// Value is assigned directly.
	/// </summary>
	static string Print(double value, bool noDecimals = false)
	{
		Currency c = new Currency();
		c.Value = value;
		c.Rebase();
		return c.GetString(noDecimals);
	}

	[Fact]
	public void Currency_RebasesAndPrintsWithUnits()
	{
		// 999.999 is expected as "999.99", so the third decimal is cut rather than rounded up to
		// 1000.00; with noDecimals, 12.7 likewise shows as "12".
		Assert.Equal("999.99", Print(999.999));
		Assert.Equal("1.50K", Print(1500));
		Assert.Equal("1.5K", Print(1500, true));
		Assert.Equal("20K", Print(20000, true));
		Assert.Equal("2.50M", Print(2500000));
		Assert.Equal("12", Print(12.7, true));

		Currency cost = new Currency();
		// A base and a power of ten: 2.5 and 9 give Value 2.5e9 and Base 2.5 with no Rebase call.
		cost.Create(2.5, 9);
		Assert.Equal(2.5e9, cost.Value);
		Assert.Equal(2.5, cost.Base, 6);
		Assert.Equal("2.50B", cost.GetString());

		cost.Value = 2500;
		cost.Rebase();
		// Up to 10K the whole number is printed; 25000 falls back to the unit form "25K".
		Assert.Equal("2500", cost.GetIntStringFor10KOrLess());
		cost.Value = 25000;
		cost.Rebase();
		Assert.Equal("25K", cost.GetIntStringFor10KOrLess());
	}

	[Fact]
	public void TotSaver_KeysSurviveARestartOfTheStore()
	{
		string first = Path.Combine(Path.GetTempPath(), "totsaver-" + Guid.NewGuid().ToString("N"));
		Engine.DataFolder = first;
		TotSaver.Init();
		TotSaver.SaveDouble("Money", 1234.5);
		TotSaver.SaveInt("Level", 7);
		TotSaver.SaveBoolean("Seen", true);
		TotSaver.SaveString("Name", "Tester");
		TotSaver.SaveDouble("Dropped", 1);
		TotSaver.DeleteKey("Dropped");
		TotSaver.SaveKeys();
		// Written after SaveKeys, so it is expected to be gone once the store is read back from
		// the file.
		TotSaver.SaveDouble("Unsaved", 3);

		// another data folder is another store; coming back reads the file again
		Engine.DataFolder = first + "-other";
		TotSaver.Init();
		Assert.False(TotSaver.HasKey("Money"));
		Engine.DataFolder = first;
		TotSaver.Init();

		Assert.Equal(1234.5, TotSaver.LoadDouble("Money", true));
		Assert.Equal(7, TotSaver.LoadInt("Level", true));
		Assert.True(TotSaver.LoadBoolean("Seen", true));
		Assert.Equal("Tester", TotSaver.LoadString("Name", true, ""));
		Assert.False(TotSaver.HasKey("Dropped"));
		Assert.False(TotSaver.HasKey("Unsaved"));
		// Missing keys give back the default passed in, 5 here and true for the flag below.
		Assert.Equal(5, TotSaver.LoadDouble("Missing", true, 5));
		Assert.True(TotSaver.LoadBoolean("MissingFlag", true, true));
		Assert.Contains("\"Name\":\"Tester\"", TotSaver.CreateJson());

		TotSaver.DeleteAll();
		Engine.DataFolder = first + "-other";
		TotSaver.Init();
		Engine.DataFolder = first;
		TotSaver.Init();
		Assert.False(TotSaver.HasKey("Money"));
	}

	[Fact]
	public void CsvGrid_IsIndexedByColumnThenRow()
	{
		// The quoted "Big, Game" stays one cell despite its comma.
		string[,] grid = CSVReader.SplitCsvGrid("ID,Name,Cost\nC1,\"Big, Game\",10\nC2,Small,20");
		Assert.Equal("ID", grid[0, 0]);
		Assert.Equal("Big, Game", grid[1, 1]);
		// Column 2 of row 2 is the last cell; the three text lines yield a row dimension of 4,
		// leaving rows 1 and 2 as the two data rows.
		Assert.Equal("20", grid[2, 2]);
		// the readers take rows 1 .. GetLength(1) - 2
		Assert.Equal(2, grid.GetLength(1) - 2);
	}
}
