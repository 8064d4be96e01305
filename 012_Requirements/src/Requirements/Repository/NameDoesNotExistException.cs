/*
 * Reports a name missing from a container. Message is rebuilt from Name and ContainerName on every
 * read, e.g. "The name 'x' does not exist in 'y'".
 */
using System;

namespace Requirements.Repository
{
	public class NameDoesNotExistException : Exception
	{
		public NameDoesNotExistException(string name, string containerName)
		{
			Name = name;
			ContainerName = containerName;
		}
		
		/// <summary>
		/// Wrapping copies Name and ContainerName, so the outer message matches the inner one.
		/// </summary>
		public NameDoesNotExistException(NameDoesNotExistException innerException)
		: base(innerException.Message, innerException)
		{
			Name = innerException.Name;
			ContainerName = innerException.ContainerName;
		}

		public string Name { get; private set; }
		public string ContainerName { get; private set; }
		
		public override string ToString()
		{
			string message = "The name '" + (Name ?? "NULL") + "' does not exist";

			if (ContainerName != null)
			{
				message = message + " in '" + ContainerName + "'";
			}

			return message;
		}

		public override string Message
		{
			get { return ToString(); }
		}
	}
}
