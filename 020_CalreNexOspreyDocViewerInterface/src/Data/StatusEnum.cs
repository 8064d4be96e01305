/*
 * Session states; InProgress is value zero, so an unset Status defaults to it.
 */
namespace CalreNex.Osprey.DocViewerInterface.Contracts.Data
{
    public enum StatusEnum
    {
        InProgress,
        Complete
    }
}
