/*
 * iOS banner sizes, numbered 0 to 3, each named width by height.
 */
namespace Branono
{
	public enum IosBannerTypes
	{
		Size320x50   = 0,
		Size300x250  = 1,
		Size728x90   = 2,
		Size160x600  = 3
	}
}
