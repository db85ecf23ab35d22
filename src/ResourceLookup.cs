// Stand-in for the program's hidden string store. The real store and its strings are not part of
// this source and are not decoded here: every lookup returns "#" followed by the string's id, so
// GetString(1586) returns "#1586".
namespace App
{
	internal static class ResourceLookup
	{
		public static string GetString(int id) => "#" + id;

		public static string c6e7530401f5ffbd6d2ab50e292c5f955(int id) => "#" + id;
	}
}
