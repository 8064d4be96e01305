using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;

namespace Requirements
{
	/// <summary>Compares XML trees and indexes the virtual nodes of an outline.</summary>
	public static class XmlCompare
	{
		/// <summary>
		/// Adds each virtual node (Outline.VirtualNodes) at or below root to the map, keyed by its
		/// ID attribute or else by its element name; the first node of a key wins. Content
		/// references are not entered.
		/// </summary>
		public static void MapVirtualNodes(XmlNode root, Dictionary<string, XmlNode> map)
		{
			XmlElement element = root as XmlElement;
			if (element == null || element.Name == "ContentReference")
				return;

			if (Outline.IsVirtual(element))
			{
				string key = element.GetAttribute("ID");
				if (key.Length == 0)
					key = element.LocalName;
				if (!map.ContainsKey(key))
					map.Add(key, element);
			}

			foreach (XmlNode child in element.ChildNodes)
				MapVirtualNodes(child, map);
		}

		/// <summary>True when the trees differ, whitespace-only text and comments left aside.</summary>
		public static bool diffNodes(XmlNode a, XmlNode b)
		{
			return diffNodes(a, b, true, true, null, null, null, null);
		}

		/// <summary>
		/// True when the trees differ. Names, namespaces, attributes (in any order) and the
		/// children in order are compared. ignoreWhitespace drops whitespace-only text and trims
		/// the rest; ignoreComments drops comments; attributes named in ignoreAttributes and
		/// elements named in ignoreElements do not count. textEquals, when given, compares the
		/// text of text nodes. The node of a where a difference was found is added to differences
		/// when that is given.
		/// </summary>
		public static bool diffNodes(XmlNode a, XmlNode b, bool ignoreWhitespace, bool ignoreComments, string[] ignoreAttributes,
			string[] ignoreElements, List<XmlNode> differences, Func<string, string, bool> textEquals)
		{
			var options = new Options
			{
				IgnoreWhitespace = ignoreWhitespace,
				IgnoreComments = ignoreComments,
				IgnoreAttributes = ignoreAttributes ?? new string[0],
				IgnoreElements = ignoreElements ?? new string[0],
				Differences = differences,
				TextEquals = textEquals
			};
			return Differ(a, b, options);
		}

		/// <summary>Text compared with runs of whitespace taken as one space and ends trimmed.</summary>
		public static bool PhraseTextNodeCompare(string a, string b)
		{
			return Normalize(a) == Normalize(b);
		}

		private class Options
		{
			public bool IgnoreWhitespace, IgnoreComments;
			public string[] IgnoreAttributes, IgnoreElements;
			public List<XmlNode> Differences;
			public Func<string, string, bool> TextEquals;
		}

		private static string Normalize(string text)
		{
			return Regex.Replace(text ?? "", @"\s+", " ").Trim();
		}

		private static bool Differ(XmlNode a, XmlNode b, Options options)
		{
			bool different;
			if (a.NodeType != b.NodeType || a.LocalName != b.LocalName || a.NamespaceURI != b.NamespaceURI)
				different = true;
			else if (a is XmlCharacterData)
			{
				string textA = a.Value, textB = b.Value;
				if (options.IgnoreWhitespace)
				{
					textA = textA.Trim();
					textB = textB.Trim();
				}
				different = options.TextEquals != null && !(a is XmlComment) ? !options.TextEquals(textA, textB) : textA != textB;
			}
			else
			{
				different = a is XmlElement && AttributesDiffer((XmlElement)a, (XmlElement)b, options);
				if (!different)
				{
					List<XmlNode> childrenA = Children(a, options), childrenB = Children(b, options);
					if (childrenA.Count != childrenB.Count)
						different = true;
					else
						for (int i = 0; i < childrenA.Count; i++)
							if (Differ(childrenA[i], childrenB[i], options))
								return true;
				}
			}

			if (different && options.Differences != null)
				options.Differences.Add(a);
			return different;
		}

		private static bool AttributesDiffer(XmlElement a, XmlElement b, Options options)
		{
			Func<XmlElement, List<XmlAttribute>> counted = e => e.Attributes.Cast<XmlAttribute>()
				.Where(at => !options.IgnoreAttributes.Contains(at.Name)).ToList();
			List<XmlAttribute> attributesA = counted(a), attributesB = counted(b);
			return attributesA.Count != attributesB.Count
				|| attributesA.Any(at => b.GetAttributeNode(at.LocalName, at.NamespaceURI) == null
					|| b.GetAttributeNode(at.LocalName, at.NamespaceURI).Value != at.Value);
		}

		private static List<XmlNode> Children(XmlNode node, Options options)
		{
			var children = new List<XmlNode>();
			foreach (XmlNode child in node.ChildNodes)
			{
				if (options.IgnoreComments && child is XmlComment)
					continue;
				if (options.IgnoreWhitespace && child is XmlCharacterData && !(child is XmlComment) && child.Value.Trim().Length == 0)
					continue;
				if (child is XmlElement && options.IgnoreElements.Contains(child.Name))
					continue;
				if (child is XmlDeclaration)
					continue;
				children.Add(child);
			}
			return children;
		}
	}
}
