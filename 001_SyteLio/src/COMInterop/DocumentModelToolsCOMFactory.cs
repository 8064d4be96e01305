/*
 * Exposes the static methods of DocumentModelTools to COM and script clients through an instance
 * class, since COM interop does not expose static members. Each method is a one-line pass-through
 * that adds no logic or state of its own, and overloaded static methods appear under distinct
 * names with a "2" suffix.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;

namespace SyteLio.COMInterop
{
	[ClassInterface(ClassInterfaceType.AutoDual), ComVisible(true), PermissionSet(SecurityAction.InheritanceDemand, Name = "FullTrust"), Serializable]
	[Guid("020CA0C0-8D79-485e-9A77-4845C42B843D")]
	public class DocumentModelToolsCOMFactory
	{
		// Since it will be harder for VB Script to supply the enum values check out the construct2
		public SyteLio.tools.DocumentModelTools construct(SyteLio.CodedValue worktype, string description)
		{
			return SyteLio.tools.DocumentModelTools.construct(worktype, description);
		}

		/// <summary>
		/// Builds the tools object from an existing DocumentModel, so a script can avoid passing a
		/// CodedValue work type and description as construct does.
		/// </summary>
		public SyteLio.tools.DocumentModelTools construct2(SyteLio.DocumentModel documentModel)
		{
			return SyteLio.tools.DocumentModelTools.construct(documentModel);
		}

		public bool validateDocumentModelContent(string content)
		{
			return SyteLio.tools.DocumentModelTools.validateDocumentModelContent(content);
		}

		/// <summary>
		/// Same check as validateDocumentModelContent, but applied to a DocumentModel object
		/// instead of a raw content string.
		/// </summary>
		public bool validateDocumentModelContent2(SyteLio.DocumentModel documentModel)
		{
			return SyteLio.tools.DocumentModelTools.validateDocumentModelContent(documentModel);
		}

		public string[] getAbbreviationRuleGroupDescriptions()
		{
			return SyteLio.tools.DocumentModelTools.getAbbreviationRuleGroupDescriptions();
		}

		public string[] getAbbreviationRuleGroupDisplayNames()
		{
			return SyteLio.tools.DocumentModelTools.getAbbreviationRuleGroupDisplayNames();
		}
		
		public string[] getAbbreviationRuleGroupExamples()
		{
			return SyteLio.tools.DocumentModelTools.getAbbreviationRuleGroupExamples();
		}

		public string[] getAccountRuleDescriptions()
		{
			return SyteLio.tools.DocumentModelTools.getAccountRuleDescriptions();
		}

		public string[] getAccountRuleDisplayNames()
		{
			return SyteLio.tools.DocumentModelTools.getAccountRuleDisplayNames();
		}

		public string[] getAccountRuleExamples()
		{
			return SyteLio.tools.DocumentModelTools.getAccountRuleExamples();
		}

		public string[] getAccountRuleNames()
		{
			return SyteLio.tools.DocumentModelTools.getAccountRuleNames();
		}

		/// <summary>
		/// ruleName picks which account rule's value display names are returned; the names come
		/// from getAccountRuleNames.
		/// </summary>
		public string[] getAccountRuleValueDisplayNames(string ruleName)
		{
			return SyteLio.tools.DocumentModelTools.getAccountRuleValueDisplayNames(ruleName);
		}

		/// <summary>
		/// Returns the values of the account rule named by ruleName, which should be one of the
		/// names from getAccountRuleNames.
		/// </summary>
		public string[] getAccountRuleValues(string ruleName)
		{
			return SyteLio.tools.DocumentModelTools.getAccountRuleValues(ruleName);
		}

		public string getDefaultMergeOperation()
		{
			return SyteLio.tools.DocumentModelTools.getDefaultMergeOperation();
		}
		
	}
}
