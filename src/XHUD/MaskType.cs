/*
 * Lists two mask choices; Clear is zero and therefore the default.
 */
namespace XHUD
{
	public enum MaskType
	{
		Clear,
		Black
	}
}
