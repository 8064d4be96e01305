/*
 * Carries the result of a precedence analysis to event handlers: the status list, the inherited
 * document and any exception raised. Each Find method scans StatusList in list order and returns
 * the first match or null. Lookups by XML node are cached in a dictionary built on first use,
 * keyed by the node's ID attribute or, if it has none, its name.
 */
namespace Requirements.Precedence
{
    using System;
	using System.Collections.Generic;
	using System.Xml;

	/// <summary>
	/// Event Arguments for the Analaysis of an organizations synchonization status.
	/// </summary>
	public class AnalysisCompleteArgs : EventArgs
	{

		private List<ObjectStatus> mStatusList;
		private Exception mException;

		/// <summary>
		/// Cache for FindStatus(XmlNode). It is created on the first lookup and filled only with
		/// hits, so a key with no matching status is rescanned on every call.
		/// </summary>
		private Dictionary<string, ObjectStatusNode> mNodeStatusDictionary;

		public List<ObjectStatus> StatusList { get { return mStatusList; } }
		public InheritedDocument InheritedDocument { get; private set; }
		public Exception Exception { get { return mException; } }

		public AnalysisCompleteArgs(List<ObjectStatus> _feedbackList, InheritedDocument inheritedDocument, Exception ex)
		{
			mStatusList = _feedbackList;
			this.InheritedDocument = inheritedDocument;
			mException = ex;
		}

		public ObjectStatusNode FindStatus(XmlNode node)
		{
			if (mNodeStatusDictionary == null)
			{
				mNodeStatusDictionary = new Dictionary<string, ObjectStatusNode>();
			}
			string key = GetNodeKey(node);
			ObjectStatusNode existingNodeStatus;
			if (mNodeStatusDictionary.TryGetValue(key, out existingNodeStatus))
			{
				return existingNodeStatus;
			}
			else
			{
				foreach (ObjectStatus status in mStatusList)
				{
					if (status.Type == PrecedenceObjectType.Node)
					{
						ObjectStatusNode nodeStatus = (ObjectStatusNode)status;
						if (GetNodeKey(nodeStatus.CurrentNode) == key)
						{
							mNodeStatusDictionary.Add(key, nodeStatus);
							return nodeStatus;
						}
					}
				}
			}

			return null;
		}

		/// <summary>
		/// An ID attribute takes precedence. Two nodes without an ID but with the same name share
		/// one key, so the first matching status is returned for both.
		/// </summary>
		private string GetNodeKey(XmlNode node)
		{
			XmlAttribute attr = node.Attributes["ID"];
			if (attr != null)
			{
				return attr.Value;
			}
			else
			{
				return node.Name;
			}
		}


		/// <summary>
		/// Matching depends on the kind of rule. Static data rules match on Page and Fuid.
		/// Display-name and iterator rules match on their status Type alone. Any other rule matches
		/// on Name. When currentRule is a StaticDataRule, objectType is not consulted.
		/// </summary>
		public ObjectStatusDataGridRule FindStatus(DataGridRule currentRule, PrecedenceObjectType objectType)
		{
			if (this.StatusList != null)
			{
				StaticDataRule sdr1 = currentRule as StaticDataRule;
				foreach (ObjectStatus status in StatusList)
				{
					ObjectStatusDataGridRule currentStat = status as ObjectStatusDataGridRule;
					if (currentStat != null)
					{
						//If these are Static Data Rules, we need to compare the Page & Fuid, because the RName will not be unique
						if (sdr1 != null)
						{
							StaticDataRule sdr2 = currentStat.CurrentRule as StaticDataRule;
							if (sdr2 != null && sdr2.Page == sdr1.Page && sdr2.Fuid == sdr1.Fuid)
							{
								return currentStat;
							}
						}
						else
						{
							//This is here because the DisplayName Rule does not have a name in the DB, and was otherwise causing an exception 
							//since the two rules had different names
							if (objectType == PrecedenceObjectType.InstanceDisplayNameRule)
							{
								if (currentStat.Type == PrecedenceObjectType.InstanceDisplayNameRule)
								{
									return currentStat;
								}
							}
							else if (objectType == PrecedenceObjectType.InstanceIteratorRule)
							{
								if (currentStat.Type == PrecedenceObjectType.InstanceIteratorRule)
								{
									return currentStat;
								}
							}
							else if (currentStat.CurrentRule.Name == currentRule.Name)
							{
								return currentStat;
							}
						}
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Returns the first status whose Type is XTemplate. The as cast yields null if that entry
		/// is not an ObjectStatusXTemplate.
		/// </summary>
		public ObjectStatusXTemplate FindXTemplateStatus()
		{
			if (this.StatusList != null)
			{
				foreach (ObjectStatus status in StatusList)
				{
					if (status.Type == PrecedenceObjectType.XTemplate)
					{
						return status as ObjectStatusXTemplate;
					}
				}
			}
			return null;
		}
	}
}
