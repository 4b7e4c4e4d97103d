/*
 * Builds and reads permission flags: AllCurrent ORs every defined GlobalPermissions value except
 * zero and All, and GetPermission reads one bit as set, cleared or unspecified.
 */
using QuasaNex.Domain.Items.Security.Perm.Enums;
using System;
using System.Linq;

namespace QuasaNex.Domain.Items.Security.Perm
{
	public class GlobalPermissionHelper
	{
		public static GlobalPermissions AllCurrent
		{
			get
			{
				return (from p in Enum.GetValues(typeof(GlobalPermissions)).Cast<GlobalPermissions>()
						where p != 0
						where p != GlobalPermissions.All
						select p).Aggregate(GlobalPermissions.None, (GlobalPermissions a, GlobalPermissions b) => a | b);
			}
		}

		public static bool? GetPermission(int mask, int value, int permission)
		{
			// Example: mask 4, value 0, permission 4 gives false, while mask 0 gives null whatever
			// value holds.
			if ((mask & permission) == 0)
			{
				return null;
			}
			return (value & permission) != 0;
		}
	}
}
