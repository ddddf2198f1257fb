/*
 * Tool categories with values from 0 (Endmills) to 4 (Reamers).
 */
namespace Tooldb.V20
{
	public enum ToolCategories
	{
		Endmills,
		Drills,
		Borings,
		Threadings,
		Reamers,
	}
}
