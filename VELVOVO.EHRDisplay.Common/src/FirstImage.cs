/*
 * The image a CPRS-layout study shows as its thumbnail (its firstImage element).
 */
namespace VELVOVO.EHRDisplay.Common
{
	public class FirstImage : Image
	{
	}
}
