/*
 * Display modes, each with a Description attribute that can be read by reflection. The attribute
 * holds a short tag that differs from the member name, such as AUTO for Parametric.
 */
using System.ComponentModel;

namespace Tooldb.V20
{
	public enum ToolDisplayType
	{
		[Description("AUTO")]
		Parametric,
		[Description("FILE")]
		CustomFile,
		[Description("LEVEL")]
		CustomLayer,
		[Description("STORED")]
		StoredProfile,
	}
}
