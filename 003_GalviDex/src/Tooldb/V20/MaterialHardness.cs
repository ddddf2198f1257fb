/*
 * Material hardness scales with values from 0 (HB) to 3 (HRC).
 */
namespace Tooldb.V20
{
	public enum MaterialHardness
	{
		HB,
		HRA,
		HRB,
		HRC,
	}
}
