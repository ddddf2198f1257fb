/*
 * Thread profile shapes with values from 0 (Unified) to 6 (NPT).
 */
namespace Tooldb.V20
{
	public enum ThreadShapeList
	{
		Unified,
		Metric,
		Acme,
		AcmeStub,
		ButtressPull,
		ButtressPush,
		NPT,
	}
}
