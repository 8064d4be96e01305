using System.ComponentModel;

namespace RequirementsAuthoringWebServiceClient
{
    /**
     * This class is used to store a container of responses from back-end   
     * services, together with the event arguments of the completed call. 
     * The response counts as complete once the event arguments are set. 
     */
    public class FieldsResponseContainer<T>
    {
        public RequirementsAuthoringWebServiceClient.requirementsWebService.FieldResponse fieldResponse;
        public System.ComponentModel.AsyncCompletedEventArgs eventArgs;
        public T responseDelegate;

        public bool complete
        {
            // Completion depends only on eventArgs, so a completed call may still have a null
            // fieldResponse.
            get { return eventArgs != null; }
        }

        public FieldsResponseContainer()
        {
            // A new container reports incomplete until eventArgs is assigned.
            eventArgs = null;
            fieldResponse = null;
        }
    }
}
