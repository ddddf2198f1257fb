/*
 * Upper connection kinds with values from 0 (BT) to 7 (KM); OD here is 6, while OD in
 * LowerConnectionTypeList is 1.
 */
namespace Tooldb.V20
{
	public enum UpperConnectionTypeList
	{
		BT,
		DV,
		CAT,
		ISO,
		HSK,
		CAPTO,
		OD,
		KM,
	}
}
