#region Using directives

using System;
using Requirements.Parsing;
using Requirements.Parsing.Analysis;
using Requirements.Precedence;
using RqEnums = RequirementsAuthoringWebServiceClient.General.Enums;
using Requirements.Parsing.Analysis.Executables;
using System.Xml.XPath;
using Requirements.SearchReplace.Models;
using RequirementsAuthoringWebServiceClient.Search.ArgumentObjects;
using Requirements;
using Requirements.Repository.Merge;
#endregion

namespace Requirements
{
	/// <summary>
	/// Same as DynamicRequirementsDocument; only the reported Type is different.
	/// </summary>
	public class ScreenDefinition : DynamicRequirementsDocument
	{
		#region Overrides of DynamicRequirementsDocument

		public override string Type
		{
			get
			{
				return "ScreenDefinition";
			}
		}

		#endregion
	}
}
