using System;
using System.Collections.Generic;
using System.Linq;
using Requirements.Repository.Merge;

namespace Requirements
{
	internal static class RequirementsExtensions
	{
		/// <summary>
		/// Compares the contents of one list to another.
		/// </summary>
		/// <typeparam name="T">A class derived from BaseItem</typeparam>
		/// <param name="list">The baseline set to compare</param>
		/// <param name="other">The "merging" set that you want to compare to the baseline</param>
		/// <param name="type">The type of item diff you are looking to diff (Rule, Profile, etc.)</param>
		/// <param name="id">A function to return the true ID of the item</param>
		/// <param name="comparer">A function to compare items by name/true ID</param>
		/// <returns>List of item differences</returns>
		public static IList<DiffItem> Diff<T>(this IList<T> list, IList<T> other, DiffType type, Func<T, string> id, Func<T, T, bool> comparer)
		{
			List<DiffItem> diffs = new List<DiffItem>();

			var ourNames = list.ToLookup(id);
			var theirNames = other.ToLookup(id);

			// Find modified rules.  Take each of the "our" rules, and see if they also exist in the "their" rules...
			var ourSharedRules = list.Where(i => theirNames.Contains(id(i)));
			foreach (T ourRule in ourSharedRules)
			{
				// See if they are the same...
				string theID = id(ourRule);
				// Only the first item in other with this id is compared.
				if (!comparer(ourRule, theirNames[theID].First()))
				{
					DiffItem diff = new DiffItem(type, theID);

					// Get the diff in the Override (if this is a rule)
					var theirs = theirNames[theID].First();
					if (theirs is Rule)
					{
						// Changed rules carry the other list's Override.
						Rule theirRule = (Rule)(object)theirs;
						diff.Override = theirRule.Override;
					}
					diffs.Add(diff);
				}
			}

			// Find "new" rules in our list.  Where our rules are not contained in the "their" rules...
			var newRules = list.Where(i => !theirNames.Contains(id(i)));
			foreach (T ourRule in newRules)
			{
				DiffItem diff = new DiffItem(type, id(ourRule));
				diff.Added = true;
				diffs.Add(diff);
			}

			// Find "deleted" rules...  rules in the other list that we don't have...
			var deleted = other.Where(i => !ourNames.Contains(id(i)));
			foreach (T ourRule in deleted)
			{
				string theName = id(ourRule);
				DiffItem diff = new DiffItem(type, theName);

				// Get the diff in the Override (if this is a rule)
				var theirs = theirNames[theName].First();
				if (theirs is Rule)
				{
					Rule theirRule = (Rule)(object)theirs;
					diff.Override = theirRule.Override;
				}
				diffs.Add(diff);
			}

			return diffs;
		}
	}
}
