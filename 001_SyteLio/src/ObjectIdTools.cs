using System;
using System.Text.RegularExpressions;

namespace SyteLio
{
	/// <summary>
	/// Help-methods for ObjectId values. The text form is the root, followed by ':' and the
	/// extension when there is one; construct(string) reads that form back.
	/// </summary>
	public class ObjectIdTools
	{
		private static readonly Regex OID = new Regex(@"^[0-2](\.(0|[1-9][0-9]*))*$");

		public static ObjectId construct(string root, string extension)
		{
			ObjectId toReturn = new ObjectId();
			toReturn.root = root;
			toReturn.extension = extension;
			return toReturn;
		}

		public static ObjectId construct(string objectId)
		{
			if (objectId == null) {
				return null;
			}
			int pos = objectId.IndexOf(':');
			if (pos == -1) {
				return construct(objectId, null);
			}
			return construct(objectId.Substring(0, pos), objectId.Substring(pos + 1));
		}

		public static string toString(ObjectId objectId)
		{
			if (objectId == null) {
				return null;
			}
			if (string.IsNullOrEmpty(objectId.extension)) {
				return objectId.root;
			}
			return objectId.root + ":" + objectId.extension;
		}

		/// <summary>True for an ISO object identifier (digits separated by dots).</summary>
		public static bool isValidRoot(string root)
		{
			return root != null && OID.IsMatch(root);
		}
	}
}
