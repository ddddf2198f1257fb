/*
 * Helix directions; None is 0, so an unset value reads as None.
 */
namespace Tooldb.V20
{
	public enum HelixTypeList
	{
		None,
		Up,
		Down,
		Compression,
	}
}
