//-----------------------------------------
//     Power card rarity
//-----------------------------------------
// Read by name from the power cards CSV (column Rarity). COMUN and COMMON are two different
// values: the code uses both.
public enum EPowerCardRarity
{
	COMMON,
	COMUN,
	RARE
}
