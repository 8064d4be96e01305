/*
 * Builds coded values from their parts and renders a CodedValue as caret-separated text; each
 * factory fills a new object field by field and keeps no state.
 */
using System;

namespace SyteLio
{
	/// <summary>
	/// Help-methods for coded values.
	/// </summary>
	public class CodedValueTools
	{
		public static CodedValue Construct(string code, string displayName, string codeSystem)
		{
			CodedValue toReturn = new CodedValue();
			toReturn.code = code;
			toReturn.displayName = displayName;
			toReturn.codeSystem = codeSystem;
			return toReturn;
		}

		public static SimpleCode Construct(string code, string codeSystem)
		{
			SimpleCode toReturn = new SimpleCode();
			toReturn.code = code;
			toReturn.codeSystem = codeSystem;
			return toReturn;
		}

		/// <summary>The HL7 CE text form: code^displayName^codeSystem.</summary>
		public static string ToString(CodedValue codedValue)
		{
			if (codedValue == null) {
				return null;
			}
			// String concatenation turns a null part into empty text: code "A1", a null display
			// name and system "1.2" give "A1^^1.2".
			return codedValue.code + "^" + codedValue.displayName + "^" + codedValue.codeSystem;
		}
	}
}
