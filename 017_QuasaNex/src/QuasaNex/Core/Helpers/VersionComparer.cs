/*
 * Compares two four-part dotted version strings numerically, part by part, returning 1 when the
 * first is newer, -1 when it is older and 0 when they are equal.
 */
using System;

namespace QuasaNex.Core.Helpers
{
	public class VersionComparer
	{
		public static int Compare(string ver1, string ver2)
		{
			// -2 is returned when either string lacks exactly four parts; non-numeric parts throw
			// from int.Parse instead.
			int result = -2; //ошибка сравнения

			var ver1Arr = ver1.Split('.');
			var ver2Arr = ver2.Split('.');

			if (ver1Arr.Length != 4 || ver2Arr.Length != 4)
				return result;

			int v11 = int.Parse(ver1Arr[0]);
			int v12 = int.Parse(ver1Arr[1]);
			int v13 = int.Parse(ver1Arr[2]);
			int v14 = int.Parse(ver1Arr[3]);

			int v21 = int.Parse(ver2Arr[0]);
			int v22 = int.Parse(ver2Arr[1]);
			int v23 = int.Parse(ver2Arr[2]);
			int v24 = int.Parse(ver2Arr[3]);

			if (v11 > v21)
				result = 1;
			else if (v11 < v21)
				result = -1;
			else if (v12 > v22)
				result = 1;
			else if (v12 < v22)
				result = -1;
			else if (v13 > v23)
				result = 1;
			else if (v13 < v23)
				result = -1;
			else if (v14 > v24)
				result = 1;
			else if (v14 < v24)
				result = -1;
			else
				result = 0;

			return result;
		}

	}
}
