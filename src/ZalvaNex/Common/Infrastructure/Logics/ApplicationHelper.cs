/*
 * Keeps the granted features in one static sequence that every caller shares; nothing is granted
 * until startup assigns it.
 */
using System.Collections.Generic;
using System.Linq;
using Common.Infrastructure.Enums;

namespace Common.Infrastructure.Logics
{
	public static class ApplicationHelper
	{
		// The features the application grants when it starts.
		public static IEnumerable<PermissionEnum> GrantedPermissions { get; set; } = Enumerable.Empty<PermissionEnum>();

		public static bool IsEnabled(PermissionEnum permission)
		{
			return GrantedPermissions.Contains(permission);
		}
	}
}
