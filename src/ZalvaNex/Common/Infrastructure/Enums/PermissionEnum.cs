/*
 * Features the application can grant, checked through ApplicationHelper.IsEnabled.
 */
namespace Common.Infrastructure.Enums
{
	public enum PermissionEnum
	{
		RadialMask,
		GradientMask,
		LuminosityMask
	}
}
