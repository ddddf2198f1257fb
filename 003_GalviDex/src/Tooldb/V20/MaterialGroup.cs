/*
 * Material standard groups with values from 0 (ISO) to 14 (COMMERCIAL).
 */
namespace Tooldb.V20
{
	public enum MaterialGroup
	{
		ISO,
		CMC,
		BS,
		EN,
		SS,
		ASTM,
		AISI,
		SAE,
		WNR,
		DIN,
		AFNOR,
		UNI,
		UNE,
		JIS,
		COMMERCIAL,
	}
}
