/*
 * Lists the schema kinds a schema object reports; Unknown is the zero default.
 */
namespace SchemaInterface
{
    public enum SchemaType
    {
        Unknown,
        VMP,
        BririzoTxn
    }
}
