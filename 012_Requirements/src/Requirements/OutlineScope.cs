/*
 * Pairs a scope name with its XML node, and defines the exceptions raised for scope names that are
 * undefined, badly formed, blank or defined twice. Each exception keeps the name and the node or
 * nodes involved, so a caller can point at the place in the outline.
 */
using System;
using System.Xml;

namespace Requirements
{
	public class OutlineScope
	{
		public string Name { get; private set; }
		public XmlNode Node { get; private set; }

		public OutlineScope(string name, XmlNode node)
		{
			Name = name;
			Node = node;
		}
	}

	public class UndefinedOutlineScopeException : Exception
	{
		public string Name { get; private set; }
		public XmlNode ReferenceNode { get; private set; }

		/// <summary>
		/// The message calls it an Iterator Scope, and a null name is shown as NULL.
		/// </summary>
		public UndefinedOutlineScopeException(string name, XmlNode location)
		: base("Iterator Scope '" + (name ?? "NULL") + "' is undefined.")
		{
			Name = name;
			ReferenceNode = location;
		}
	}

	public class InvalidScopeNameException : Exception
	{
		public string Name { get; private set; }
		public XmlNode Node { get; private set; }

		/// <summary>
		/// The message states the allowed characters, but the constructor does not check the name
		/// itself.
		/// </summary>
		public InvalidScopeNameException(string name, XmlNode location)
		: base("Invalid scope name: '" + (name ?? "NULL") + "'. The scope name can only contain alpha/numeric characters and underscores. Spaces and other characters are not allowed.")
		{
			Name = name;
			Node = location;
		}
	}

	public class BlankScopeNameException : Exception
	{
		public XmlNode Node { get; private set; }

		public BlankScopeNameException(XmlNode location)
		: base("Scope name is blank.")
		{
			Node = location;
		}
	}

	public class DuplicateScopeDefinitionException : Exception
	{
		public string Name { get; private set; }
		public XmlNode OriginalDefinitionNode { get; private set; }
		public XmlNode DuplicateDefinitionNode { get; private set; }

		/// <summary>
		/// Holds both definitions of the name. The name goes into the message as is, so a null name
		/// leaves the quotes empty.
		/// </summary>
		public DuplicateScopeDefinitionException(string name, XmlNode originalDefinition, XmlNode duplicateDefinition)
		: base("Scope name is already defined: '" + name + "'")
		{
			Name = name;
			OriginalDefinitionNode = originalDefinition;
			DuplicateDefinitionNode = duplicateDefinition;
		}
	}
}
