using System.Configuration;

namespace CAD_Setup
{
    /// <summary>The Firebase project that setup signs in to, from the program's settings file.</summary>
    static class FireStoreUpload
    {
        public static string ApiKey = ConfigurationManager.AppSettings["ApiKey"];
        public static string ProjectId = ConfigurationManager.AppSettings["ProjectId"];
    }
}
