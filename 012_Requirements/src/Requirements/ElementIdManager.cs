/*
 * Hands out element IDs of the form "ID" plus a zero-padded number, and rule IDs for Condition,
 * Iterator and Data nodes, all read from the XML outline of ReqDoc. Element IDs grow from a cached
 * maximum that is filled by scanning every ID attribute the first time GetNextID or ApplyUniqueIDs
 * needs it, and that only rises afterwards. ApplyUniqueIDs walks a subtree, renumbers listed
 * element kinds whose ID is missing or shared, and raises the maximum for IDs it keeps. Rule IDs
 * are not cached: each call rescans the document, then counts upward until ReqDoc.GetRule finds no
 * rule with that ID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace Requirements
{
	public class ElementIdManager
	{
		/// <summary>
		/// -1 means the document has not been scanned yet; otherwise it is the highest element
		/// number seen or issued.
		/// </summary>
		private int mMaxId;

		public ElementIdManager(DynamicRequirementsDocument reqDoc)
		{
			ReqDoc = reqDoc;
			mMaxId = -1;
		}

		private DynamicRequirementsDocument ReqDoc { get; set; }

		/// <summary>
		/// Sets mMaxId to the largest number among all ID attributes, or 0 when none parse, so an
		/// empty document starts at ID00001.
		/// </summary>
		private void InitializeMaxId()
		{
			mMaxId = 0;
			XmlNodeList nodeList = ReqDoc.Outline.Document.SelectNodes("//@ID");
			if (nodeList == null)
				return;

			foreach (XmlNode idNode in nodeList)
			{
				int ourIntValue = GetIntValue(idNode);
				if (ourIntValue > mMaxId)
				{
					mMaxId = ourIntValue;
				}
			}
		}

		/// <summary>
		/// Turns "ID00042" into 42; a value without the "ID" start, or with a non-numeric rest,
		/// gives -1, which never raises a maximum.
		/// </summary>
		private static int GetIntValue(XmlNode node)
		{
			if (node.Value != null && node.Value.StartsWith("ID"))
			{
				string id = node.Value.Substring(2); // get rid of ID at front
				int ourIntValue;
				if( int.TryParse(id, out ourIntValue))
				{
					return ourIntValue;
				}
			}
			return -1;
		}

		/// <summary>
		/// 42 becomes "ID00042"; numbers wider than five digits are kept whole, so 123456 becomes
		/// "ID123456".
		/// </summary>
		private static string CreateIDString(int id)
		{
			return "ID" + id.ToString().PadLeft(5, '0');
		}

		/// <summary>
		/// The pre-increment makes the returned number the new maximum, so successive calls never
		/// repeat. IDs written into the document by other code after the first scan are not picked
		/// up.
		/// </summary>
		public string GetNextID()
		{
			if (mMaxId == -1)
				InitializeMaxId();
			return CreateIDString(++mMaxId);
		}

		/// <summary>
		/// XPath 1.0 literals have no escape, so a value is wrapped in the quote kind it lacks; one
		/// holding both is split, e.g. it's "a" becomes concat('it',"'",'s "a"').
		/// </summary>
		private static string ToXPathLiteral(string value)
		{
			if (!value.Contains("'"))
				return "'" + value + "'";
			if (!value.Contains("\""))
				return "\"" + value + "\"";
			return "concat('" + value.Replace("'", "',\"'\",'") + "')";
		}

		/// <summary>
		/// True when every element carrying id is sourceNode itself. Matches nested under a
		/// ContentReference are dropped first, but only when at least one exists; otherwise all
		/// matches are checked directly.
		/// </summary>
		private bool IsUniqueId(XmlNode sourceNode, string id)
		{
			string idLiteral = ToXPathLiteral(id);
			XmlNodeList idNodes = ReqDoc.Outline.Document.SelectNodes(string.Format("//*[@ID={0}]", idLiteral));
			XmlNodeList contentRefNodes = ReqDoc.Outline.Document.SelectNodes(string.Format("//ContentReference//*[@ID={0}]", idLiteral));
			List<XmlNode> nodeCollection = new List<XmlNode>();

			if (idNodes != null && contentRefNodes != null && contentRefNodes.Count > 0)
			{
				foreach (XmlNode node in idNodes)
				{
					nodeCollection.Add(node);
				}

				foreach (XmlNode node in contentRefNodes)
				{
					if (nodeCollection.Contains(node))
						nodeCollection.Remove(node);
				}

				return nodeCollection.Cast<XmlNode>().All(node => node == sourceNode);
			}

			return idNodes == null || idNodes.Cast<XmlNode>().All(node => node == sourceNode);
		}

		public void ApplyUniqueIDs(XmlNode node)
		{
			if (node == null)
				return;

			// Children of ContentReference are skipped, and a ContentReference's own children are
			// not descended into, so referenced content keeps its IDs. A node not placed yet (an
			// imported element) gets its IDs too.
			if (node.ParentNode == null || node.ParentNode.Name != "ContentReference")
			{
				// The XmlDocument node itself has no OwnerDocument, so passing the document does
				// nothing; pass its root element instead.
				if (node.OwnerDocument == null)
					return;

                // Text and other non-element nodes have no attribute collection and end the walk
                // here.
                if(node.Attributes == null)
                    return;

				if (node.Name == "Section" ||
					node.Name == "InlineGraphic" ||
					node.Name == "Tagline" ||
					node.Name == "SignatureSection" ||
					node.Name == "Margins" ||
					node.Name == "InstanceFormattingMetadata" ||
					node.Name == "Notice")
				{
					// A missing ID attribute is added empty, so the check below gives it a fresh
					// ID.
					XmlAttribute idAttr = node.Attributes["ID"] ?? node.Attributes.Append(node.OwnerDocument.CreateAttribute("ID"));
					string id = idAttr.Value;
					// When two Sections share ID00003, the first one visited is renumbered and the
					// second, now alone, keeps ID00003.
					if (string.IsNullOrEmpty(id) || !IsUniqueId(node, id))
					{
						id = GetNextID();
						idAttr.Value = id;
					}
					else
					{
						// A kept ID still raises the maximum, which matters for a node not yet in
						// the document, whose ID the scan could not see.
						if (mMaxId == -1)
							InitializeMaxId();
						int theInt = GetIntValue(idAttr);
						if (theInt > mMaxId)
						{
							mMaxId = theInt;
						}
					}
				}

				if (node.Name != "ContentReference")
				{
					foreach (XmlNode child in node.ChildNodes)
						ApplyUniqueIDs(child);
				}
			}
		}

		/// <summary>
		/// Starts from 0 and adds the organization suffix when the document is an override.
		/// </summary>
		public string GetNextRuleID(string nodeName)
		{
			int maxID;
			string prefix;
			return GetNextRuleID(nodeName, 0, true, out maxID, out prefix);
		}

		public string GetNextRuleID(string nodeName, out int maxID)
		{
			string prefix;
			return GetNextRuleID(nodeName, 0, true, out maxID, out prefix);
		}

		/// <summary>
		/// Condition and ConditionInverse share one numbering, so the maximum is taken across both
		/// lists. If the highest is COND.ID00007, the first candidate is COND.ID00008, plus "." and
		/// ReqDoc.Organization when appendOrgName and ReqDoc.Override hold, and the number keeps
		/// rising while GetRule finds it taken. startingMaxID is a floor; maxID returns the number
		/// used.
		/// </summary>
		public string GetNextRuleID(string nodeName, int startingMaxID, bool appendOrgName, out int maxID, out string prefix)
		{
			maxID = startingMaxID;
			prefix = null;
			XmlNodeList nodeList;
			string nameAttribute;
			if (nodeName == "Condition" || nodeName == "ConditionInverse")
			{
				nodeList = ReqDoc.Outline.Document.SelectNodes("descendant::Condition");
				prefix = "COND.";
				nameAttribute = "entityName";
				maxID = Math.Max( GetMaxIdFromNodeList( nodeList, prefix + "ID", nameAttribute ), maxID );
				nodeList = ReqDoc.Outline.Document.SelectNodes("descendant::ConditionInverse");
			}
			else if (nodeName == "Iterator")
			{
				nodeList = ReqDoc.Outline.Document.SelectNodes("descendant::Iterator");
				prefix = "ITR.";
				nameAttribute = "entityName";
			}
			else if (nodeName == "Data")
			{
				nodeList = ReqDoc.Outline.Document.SelectNodes("descendant::Data");
				prefix = "DTA.";
				nameAttribute = null;
			}
			else
			{
				throw new Exception("Unknown node(" + nodeName + ") for new id.");
			}

			maxID = Math.Max( GetMaxIdFromNodeList( nodeList, prefix + "ID", nameAttribute ), maxID);

			string ruleIDstring;
			string orgName = (appendOrgName && ReqDoc.Override) ? ReqDoc.Organization : "";
			do
			{
				maxID++;
				ruleIDstring = getRuleIDString( prefix + "ID", maxID, orgName);
			} while (ReqDoc.GetRule(ruleIDstring) != null);
			return ruleIDstring;
		}

		/// <summary>
		/// Reads the entityName attribute, or the inner text for Data, strips the prefix and cuts
		/// at the first dot. For example, "ITR.ID00012.Org" gives 12. Returns -1 when nothing
		/// parses.
		/// </summary>
		private static int GetMaxIdFromNodeList( XmlNodeList nodeList, string prefix, string nameAttribute )
		{
			int maxID = -1;

			for(int i = 0, end = nodeList.Count; i < end; ++i )
			{
				string nodeIDstring = null;
				if (nameAttribute != null)
				{
					XmlAttribute entityAtb = nodeList[i].Attributes[nameAttribute];
					if (entityAtb != null)
					{
						nodeIDstring = entityAtb.Value;
					}
				}
				else
				{
					nodeIDstring = nodeList[i].InnerText;
				}

				if (nodeIDstring != null && nodeIDstring.StartsWith(prefix))
				{
					string idString = nodeIDstring.Substring(prefix.Length);
					int dotIdx;
					if ((dotIdx = idString.IndexOf(".")) != -1)
					{
						idString = idString.Substring(0, dotIdx);
					}

					// try to get #
					int id;
					if (int.TryParse(idString, out id))
					{
						if (id > maxID)
							maxID = id;
					}
				}
			}

			return maxID;
		}

		/// <summary>
		/// ("COND.ID", 8, "Org") gives "COND.ID00008.Org"; a null or empty orgName adds no suffix.
		/// </summary>
		public string getRuleIDString(string prefix, int id, string orgName)
		{
			return prefix + id.ToString().PadLeft(5, '0') + ((!string.IsNullOrEmpty(orgName) ? "." + orgName : ""));
		}

		/// <summary>
		/// Same name-to-prefix mapping as GetNextRuleID; any other node name gives null.
		/// </summary>
		public static string GetNodePrefix(XmlNode node)
		{
			if (node.Name == "Condition" || node.Name == "ConditionInverse")
			{
				return "COND.";
			}
			else if (node.Name == "Iterator")
			{
				return "ITR.";
			}
			else if (node.Name == "Data")
			{
				return "DTA.";
			}
			else return null;
		}
	}
}
