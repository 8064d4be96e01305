namespace SyteLio {
	using System;
	using System.Security.Cryptography;
	using System.Text.RegularExpressions;
	
	/// <summary>
	/// Contains help-methods to manipulate and use vocabulary entries.
	/// </summary>
	public class VocabularyEntryTools {
		#region Constructor methods
		
		/// <summary>
		/// Contructs vocabulary entry object.
		/// </summary>
		/// <param name="code">The code of the vocablary entry.</param>
		/// <param name="displayName">The display name of the vocablary entry.</param>
		/// <param name="relations">An array of <see cref="CodeRelation"/> objects that describes the relationships to other codes in
		///  the same code system.</param>
		/// <returns>The vocabulary entry created.</returns>
		public static VocabularyEntry construct(string code, string displayName, CodeRelation[] relations) {
			VocabularyEntry toReturn = new VocabularyEntry();
			// The code is checked before any field is set, so an invalid code throws instead of
			// returning a partly built entry.
			if (!checkCode(code)) {
				throw new ArgumentException("Not a valid code string.");
			}
			// The code is stored exactly as given, without trimming. Leading or trailing spaces
			// stay part of the code.
			toReturn.code = code;
			toReturn.displayName = displayName;
			// Only the array reference is stored. Later changes the caller makes to the array show
			// up in the entry.
			toReturn.codeRelations = relations;
			// Every newly constructed entry starts as active. Other states must be set afterwards.
			toReturn.state = STATE_ACTIVE;			
			return toReturn;
		}
		#endregion
		
		#region Codes and code systems constraints

		/// <summary>
		/// Constants that describe the semantic relationship between two codes in the same code system.
		///	It is RECOMENDED that the RELATION_UNKNOWN is only used when the vocabulary entry is constructed from a property
		/// (list of vocabulary entries)
		/// </summary>
		public const int RELATION_UNKNOWN = 1;

		/// <summary>
		/// Constants that describe the semantic relationship between two codes in the same code system.
		/// </summary>
		public const int RELATION_IDENTICAL = 2;

		/// <summary>
		/// Constants that describe the semantic relationship between two codes in the same code system.
		/// </summary>
		public const int RELATION_IMPLIES = 4;

		/// <summary>
		/// Constants that describe the semantic relationship between two codes in the same code system.
		/// </summary>
		public const int RELATION_IMPLIED = 8;

		/// <summary>
		/// Constants that describe the semantic relationship between two codes in the same code system.
		/// </summary>
		public const int RELATION_OVERLAP = 16;

		/// <summary>
		/// Defines the valid states of a <see cref="VocabularyEntry"/>.
		/// </summary>
		public const int STATE_ACTIVE = 1;

		/// <summary>
		/// Defines the valid states of a <see cref="VocabularyEntry"/>.
		/// Deprecated Vocabulary entries are not considered to be selctable but an application must choose how this should
		/// be handled.
		/// </summary>
		public const int STATE_DEPRECATED = 2;

		/// <summary>
		/// Defines the valid states of a <see cref="VocabularyEntry"/>.
		/// Hiddent Vocabulary entries are not meant to be shown in the user interfaces but should typically be used
		/// when templates are constructed. One example is the functional NullFlavors that should not be shown by
		/// the application but should still be available when needed.
		/// </summary>
		public const int STATE_HIDDEN = 3;

		/// <summary>
		/// Checks if a name is a valid simple name for a code system.
		/// </summary>
		/// <param name="name">The name to check.</param>
		/// <returns>True is the name is valid.</returns>
		public static bool checkSimpleCodeSystemName(string name) {
			// Null and empty names are rejected before the regular expression runs.
			if (null == name || name.Length == 0) {
				return false;
			}
			Regex nameChecker = new Regex("\\A[a-zA-Z0-9-_ .]+\\z");
			return nameChecker.IsMatch(name);
		}

		/// <summary>
		/// Checks if a name is a valid name for a code system, optionally prefixed with a root and '@'.
		/// </summary>
		/// <param name="name">The name to check.</param>
		/// <returns>True is the name is valid.</returns>
		public static bool checkCodeSystemName(string name) {
			if (null == name || name.Length == 0) {
				return false;
			}
			// The name is split at the first '@' only. For example, "1.2.3@Codes" gives the root
			// "1.2.3" and the simple name "Codes".
			int pos = name.IndexOf('@');
			if (pos == -1) {
				return checkSimpleCodeSystemName(name);
			}
			string root = name.Substring(0, pos);
			string rootName = name.Substring(pos + 1);
			// Both parts must pass. The text after '@' is held to the same rule as a name without
			// a root.
			return (checkSimpleCodeSystemName(rootName) && ObjectIdTools.isValidRoot(root));
		}

		/// <summary>
		/// Checks if a string is a code.
		/// </summary>
		/// <param name="code">The string to check.</param>
		/// <returns>True is the code is valid.</returns>
		public static bool checkCode(string code) {
			// Null and empty codes are never valid.
			if (null == code || code.Length == 0) {
				return false;
			}
			char[] chars = code.ToCharArray();
			// Only newline, carriage return and tab make a code invalid. Spaces and every other
			// character are accepted, so "A 1" is a valid code.
			foreach (char c in chars) {
				switch (c) {
					case '\n':
					case '\r':
					case '\t':
						return false;
					default:
						//Do nothing. Silent bypass of case statement.
						break;
				}
			}
			return true;
		}
		#endregion
	}
}
