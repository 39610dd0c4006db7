//-----------------------------------------
//     Power card rarity
//-----------------------------------------
// Read by name from the power cards CSV (column Rarity). COMUN and COMMON are one rarity under
// two names: the code uses both.
public enum EPowerCardRarity
{
	COMMON,
	COMUN = COMMON,
	RARE
}
