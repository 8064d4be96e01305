/*
 * Reports its own document type name while inheriting every outline, rule and content-reference
 * behaviour of the dynamic requirements document.
 */
#region Using directives

using System;
using Requirements.Parsing;
using Requirements.Parsing.Analysis;
using Requirements.Precedence;
using System.Xml.XPath;
using Requirements;
using Requirements.Repository.Merge;
#endregion

namespace Requirements
{
	public class ScreenDefinition : DynamicRequirementsDocument
	{
		#region Overrides of DynamicRequirementsDocument

		public override string Type
		{
			get
			{
				// Replaces the base value "Dynamic".
				return "ScreenDefinition";
			}
		}

		#endregion
	}
}
