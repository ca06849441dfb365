/*
 * Inserts the separator every group characters from the right; moving leftward keeps the lower
 * insert positions valid.
 */
namespace ExtensityMethodLibrary
{
	public static class Coins
	{
		// ("10000", 3, ",") gives "10,000".
		public static string ToSeparatedNumber(this string digits, int group, string separator)
		{
			for (int i = digits.Length - group; i > 0; i -= group)
			{
				digits = digits.Insert(i, separator);
			}
			return digits;
		}
	}
}
