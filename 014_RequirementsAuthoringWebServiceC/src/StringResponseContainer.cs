namespace RequirementsAuthoringWebServiceClient
{
    /**
     * Travels as the user state of a call that answers a StringResponse, holding the
     * delegate that the caller subscribed, so that its completion handler can unsubscribe it.
     */
    public class StringResponseContainer<T>
    {
        public T responseDelegate;
    }
}
