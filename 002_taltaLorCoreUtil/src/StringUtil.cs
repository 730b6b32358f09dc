/*
 * Converts between strings and bytes using ASCII encoding, and tests strings for single letters.
 */
using System.Text;
using System.Text.RegularExpressions;
namespace taltaLor.Core.Util
{
	public static class StringUtil
	{
		private static readonly ASCIIEncoding encoding = new ASCIIEncoding();
		public static byte[] GetBytes(string str)
		{
			return StringUtil.encoding.GetBytes(str);
		}
		public static string GetString(byte[] bytes)
		{
			return StringUtil.encoding.GetString(bytes);
		}
		public static bool IsLetterRu(string str)
		{
			// True only for exactly one Cyrillic letter; ё and Ё lie outside the а-я ranges, so
			// they are listed separately.
			return Regex.IsMatch(str, "^[а-яёА-ЯЁ]$");
		}
		public static bool IsLetterEn(string str)
		{
			return Regex.IsMatch(str, "^[a-zA-Z]$");
		}
	}
}
