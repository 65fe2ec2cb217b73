namespace Facilities.classes
{
    /// <summary>
    /// Lets a file that imports only WebserviceClients and Facilities.classes call
    /// Rest.RestClient.Get(...), as Services does for the services.
    /// </summary>
    public static class Rest
    {
        public class RestClient : WebserviceClients.Rest.RestClient { }
    }
}
