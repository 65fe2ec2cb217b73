namespace Facilities.classes
{
    /// <summary>
    /// Lets a file that imports only Facilities.classes call Rest.RestClient.Get(...): the calls go
    /// to WebserviceClients.Rest.RestClient.
    /// </summary>
    public static class Rest
    {
        public static class RestClient
        {
            public static T Get<T>(string path, params object[] args) => WebserviceClients.Rest.RestClient.Get<T>(path, args);
        }
    }
}
