/*
 * Lists three status bar behaviors: Ignore is 0, RespectButtons 1, Respect 2.
 */
namespace ChartboostSDK
{
	public enum CBStatusBarBehavior : int
	{
		Ignore = 0,
		RespectButtons,
		Respect
	}
}
