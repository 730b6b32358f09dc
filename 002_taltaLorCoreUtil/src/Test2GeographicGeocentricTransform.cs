/*
 * Has only an empty public constructor, with no state or behaviour.
 */
namespace taltaLor.Core.Util
{
	public class Test2GeographicGeocentricTransform
	{
		public Test2GeographicGeocentricTransform()
		{
		}
	}
}
