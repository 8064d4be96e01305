namespace CalreNex.Osprey.DocViewerInterface.Contracts.Data
{
    /// <summary>
    /// Contracts (Data/messages that travel the wire)
    /// </summary>
    class NamespaceDoc
    {
    }
}
