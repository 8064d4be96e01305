/*
 * Declares an empty internal class with no members, state or behavior.
 */
namespace CalreNex.Osprey.DocViewerInterface.Contracts.Operation
{
    internal class NamespaceDoc
    {
    }
}
