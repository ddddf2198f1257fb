/*
 * Lower connection kinds with values from 0 (ID) to 7 (EOC).
 */
namespace Tooldb.V20
{
	public enum LowerConnectionTypeList
	{
		ID,
		OD,
		Chuck,
		ER,
		TG,
		DA,
		SYOZ,
		EOC,
	}
}
