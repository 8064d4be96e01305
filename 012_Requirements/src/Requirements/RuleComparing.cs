using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;

namespace Requirements
{
	/// <summary>Compares rules by the text of their PTR, layout aside.</summary>
	public static class RuleComparing
	{
		/// <summary>
		/// MD5 (32 lowercase hex digits) of the rule text with runs of whitespace taken as one space
		/// and the ends trimmed, so rules that differ only in layout hash alike.
		/// </summary>
		public static string getHashString(string ptr)
		{
			string text = Regex.Replace(ptr, @"\s+", " ").Trim();
			using (MD5 md5 = MD5.Create())
			{
				var hash = new StringBuilder();
				foreach (byte b in md5.ComputeHash(Encoding.UTF8.GetBytes(text)))
					hash.Append(b.ToString("x2"));
				return hash.ToString();
			}
		}
	}
}
