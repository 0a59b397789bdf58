/*
 * iOS banner placements, numbered 0 to 6 from top-left to bottom-right.
 */
namespace Branono
{
	public enum IosBannerPositions
	{
		TopLeft    = 0,
		TopCenter  = 1,
		TopRight   = 2,
		
		Centered       = 3,
		
		BottomLeft     = 4,
		BottomCenter     = 5,
		BottomRight    = 6
	}
}
