/*
 * Cut quality grades with values from Rough (0) to Finish (2).
 */
namespace Tooldb.V20
{
	public enum CutQualityList
	{
		Rough,
		SemiFinish,
		Finish,
	}
}
