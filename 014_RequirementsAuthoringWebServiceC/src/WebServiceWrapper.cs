namespace RequirementsAuthoringWebServiceClient
{
    /**
     * The one access point to the requirements web service. Each call goes through a new proxy,
     * which takes the URL the setting holds at that time; its completion is raised on this
     * wrapper's event, with the user state of the call.
     */
    public class WebServiceWrapper
    {
        private static readonly WebServiceWrapper mInstance = new WebServiceWrapper();

        public static WebServiceWrapper getInstance()
        {
            return mInstance;
        }

        public event requirementsWebService.getAllOrganizationsCompletedEventHandler getAllOrganizationsCompleted;

        public void getAllOrganizationsAsync(bool includeDocuments, object userState)
        {
            requirementsWebService.RequirementsWebService service = new requirementsWebService.RequirementsWebService();
            service.getAllOrganizationsCompleted += (sender, e) =>
            {
                service.Dispose();
                requirementsWebService.getAllOrganizationsCompletedEventHandler handler = getAllOrganizationsCompleted;
                if (handler != null) handler(this, e);
            };
            service.getAllOrganizationsAsync(includeDocuments, userState);
        }
    }
}
