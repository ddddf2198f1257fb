/*
 * ISO material groups; UNDEFINED is 0, so a default value reads as undefined.
 */
namespace Tooldb.V20
{
	public enum ISOGroupValueList
	{
		UNDEFINED,
		P,
		M,
		K,
		N,
		S,
		H,
	}
}
