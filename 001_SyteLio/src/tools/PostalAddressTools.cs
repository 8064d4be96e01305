/*
 * Builds postal addresses from plain strings and reads parts back. construct adds a typed
 * AddressPart for each non-null value, in a fixed order; the getters share getPart, which returns
 * the text of the index-th part of a type, so the two street lines are told apart by position.
 */
using System.Collections.Generic;

namespace SyteLio.tools
{
	/// <summary>
	/// Help-methods for postal addresses: the address is a list of AddressPart, each with one of
	/// the part types below.
	/// </summary>
	public class PostalAddressTools
	{
		public const string DEL = "DEL";
		public const string CNT = "CNT";
		public const string STA = "STA";
		public const string CPA = "CPA";
		public const string CTY = "CTY";
		public const string ZIP = "ZIP";
		public const string SAL = "SAL";
		public const string STL = "STL";
		public const string BDL = "BDL";
		public const string BNR = "BNR";
		public const string BNN = "BNN";
		public const string DIR = "DIR";
		public const string STR = "STR";
		public const string STRDIR = "STRDIR";
		public const string STB = "STB";
		public const string STTYP = "STTYP";
		public const string ADL = "ADL";
		public const string UNID = "UNID";
		public const string UNIT = "UNIT";
		public const string CAR = "CAR";
		public const string CEN = "CEN";

		/// <summary>Builds an address of two street address lines, city, state and zip; null values are left out.</summary>
		public static PostalAddress construct(string line1, string line2, string city, string state, string zip)
		{
			List<AddressPart> parts = new List<AddressPart>();
			// With line1 null, line2 becomes the first SAL part and getLine(address, 1) returns
			// it.
			addPart(parts, SAL, line1);
			addPart(parts, SAL, line2);
			addPart(parts, CTY, city);
			addPart(parts, STA, state);
			addPart(parts, ZIP, zip);
			PostalAddress toReturn = new PostalAddress();
			toReturn.addressPart = parts.ToArray();
			return toReturn;
		}

		public static string getZip(PostalAddress address)
		{
			return getPart(address, ZIP, 0);
		}

		public static string getState(PostalAddress address)
		{
			return getPart(address, STA, 0);
		}

		public static string getCity(PostalAddress address)
		{
			return getPart(address, CTY, 0);
		}

		/// <summary>The n-th (from 1) street address line, or null.</summary>
		public static string getLine(PostalAddress address, int n)
		{
			// getLine(a, 2) asks for index 1; an n of 0 or less never matches and gives null.
			return getPart(address, SAL, n - 1);
		}

		private static void addPart(List<AddressPart> parts, string partType, string text)
		{
			if (text == null) {
				return;
			}
			AddressPart part = new AddressPart();
			part.partType = partType;
			part.text = text;
			parts.Add(part);
		}

		private static string getPart(PostalAddress address, string partType, int index)
		{
			// No address or no parts gives null, as does a type that isn't there.
			if (address == null || address.addressPart == null) {
				return null;
			}
			foreach (AddressPart part in address.addressPart) {
				// The && skips the decrement on other types; for index 1 the first SAL part drops
				// it to 0 and the second SAL part is returned.
				if (part.partType == partType && index-- == 0) {
					return part.text;
				}
			}
			return null;
		}
	}
}
