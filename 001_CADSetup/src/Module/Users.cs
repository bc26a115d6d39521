using Google.Cloud.Firestore;

namespace CAD_Setup.Module
{
    [FirestoreData]
    public class Users
    {
        [FirestoreProperty] public string name { get; set; } = "";
        [FirestoreProperty] public string tel { get; set; } = "";
        [FirestoreProperty] public string centerid { get; set; } = "";
        [FirestoreProperty] public string gr_cd { get; set; } = "";
        [FirestoreProperty] public string hpmodel { get; set; } = "";
        [FirestoreProperty] public string maxcount { get; set; } = "0";
        [FirestoreProperty] public string desc2 { get; set; } = "";
        [FirestoreProperty] public string email { get; set; } = "";
        [FirestoreProperty] public string password { get; set; } = "";
        [FirestoreProperty] public string uuid { get; set; } = "";
    }

    /// <summary>A licence of the group (its license sub-collection), with the user's location.</summary>
    [FirestoreData]
    public class License
    {
        [FirestoreProperty] public string email { get; set; } = "";
        [FirestoreProperty] public string userid { get; set; } = "";
        [FirestoreProperty] public string name { get; set; } = "";
        [FirestoreProperty] public string tel { get; set; } = "";
        [FirestoreProperty] public string desc2 { get; set; } = "";
        public string uuid { get; set; } = "";
    }

    [FirestoreData]
    public class Group
    {
    }

    /// <summary>The project's configuration document: where the help files are.</summary>
    [FirestoreData]
    public class Aconfig
    {
        [FirestoreProperty] public string update_help_url { get; set; } = "";
        [FirestoreProperty] public string update_help_pdf { get; set; } = "";
        [FirestoreProperty] public string update_help_txt { get; set; } = "";
    }
}
