/*
 * Lists three mask choices valued 1 to 3, so default(MaskType), which is zero, names none of them.
 */
namespace AndroidHUD
{
	public enum MaskType
	{
		None = 1,
		Clear = 2,
		Black = 3
	}
}
