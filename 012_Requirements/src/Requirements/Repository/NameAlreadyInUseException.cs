using System;

namespace Requirements.Repository
{
    /// <summary>
    /// Exception thrown when a non-unique name is saved to Organization.
    /// Note that org names must be unique case-insensitively.
    /// </summary>
    public class NameAlreadyInUseException : Exception
    {
        public string Name { get; set; }
        public Organization Org { get; set; }

        public override string ToString()
        {
            // Org must be set before this is called, otherwise Org.Name throws.
            return "The name " + Name + " is already in use at organization " + Org.Name;
        }
    }
}
