using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Forms;
using CAD_Setup.Module;
using Firebase.Auth;
using Google.Cloud.Firestore;

namespace CAD_Setup
{
    /// <summary>
    /// The Firestore and sign-in wrapper of setup: who is signed in, their documents, and the calls
    /// on the database.
    /// </summary>
    static class FSMain
    {
        public static string Fuserid = "";
        public static string Femail = "";
        public static string FName = "";
        public static string Fcenterid = "";
        public static string Fgr_cd = "";
        public static string Fproject = "ixderia";
        public static string ExePath = Application.StartupPath + @"\";
        public static string exepathbin = Application.StartupPath + @"\";

        public static string Fuserid2 = "";
        public static Users Susers = new Users();
        public static Users Susers2 = new Users();
        public static Group Sgroup = new Group();
        public static List<License> sLicense = new List<License>();
        public static List<string> cenLicense = new List<string>();
        public static Aconfig Saconfig = new Aconfig();
        public static FirestoreDb database;

        /// <summary>The collection that holds the users' documents.</summary>
        public static string get_areauser()
        {
            return "users";
        }

        /// <summary>
        /// Signs in and opens the project's database. Gives the account's id (also in Fuserid),
        /// or null when the sign-in fails.
        /// </summary>
        public static string SignFirestoreDbWithEmailAuthentication(string email, string password, string apiKey, string projectId)
        {
            try
            {
                return SignedIn(new FirebaseAuthProvider(new FirebaseConfig(apiKey)).SignInWithEmailAndPasswordAsync(email, password).Result, email, projectId);
            }
            catch (Exception)
            {
                return null;
            }
        }

        // The account is setup's user from now on, with the project's database open.
        static string SignedIn(FirebaseAuthLink link, string email, string projectId)
        {
            Fuserid = link.User.LocalId;
            Femail = email;
            database = FirestoreDb.Create(projectId);
            return Fuserid;
        }

        /// <summary>
        /// Signs in a second account (one to add as a licence) without changing the signed-in
        /// user: gives its id (also in Fuserid2), or null when the sign-in fails.
        /// </summary>
        public static string SignFirestoreDbWithEmailAuthentication2(string email, string password, string apiKey, string projectId, bool IsSingle)
        {
            try
            {
                Fuserid2 = new FirebaseAuthProvider(new FirebaseConfig(apiKey)).SignInWithEmailAndPasswordAsync(email, password).Result.User.LocalId;
                return Fuserid2;
            }
            catch (Exception)
            {
                Fuserid2 = "";
                return null;
            }
        }

        /// <summary>
        /// Creates the account, and signs it in as the user, with the project's database open.
        /// Gives its id, or null when the account cannot be created (the e-mail is taken).
        /// </summary>
        public static string CreateFirestoreDbWithEmailAuthentication(string email, string password, string apiKey, string projectId, string displayName, string photoUrl)
        {
            try
            {
                return SignedIn(new FirebaseAuthProvider(new FirebaseConfig(apiKey)).CreateUserWithEmailAndPasswordAsync(email, password, displayName).Result, email, projectId);
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static bool SendEmailVerificationAsync(string email, string password, string apiKey)
        {
            return SignedIn(email, password, apiKey, (auth, token) => auth.SendEmailVerificationAsync(token));
        }

        public static bool DeleteFirestoreDbWithEmailAuthentication2(string email, string password, string apiKey, bool IsSingle)
        {
            return SignedIn(email, password, apiKey, (auth, token) => auth.DeleteUserAsync(token));
        }

        /// <summary>Runs the call for the account once signed in; false when the sign-in or the call fails.</summary>
        static bool SignedIn(string email, string password, string apiKey, Func<FirebaseAuthProvider, string, Task> call)
        {
            try
            {
                FirebaseAuthProvider auth = new FirebaseAuthProvider(new FirebaseConfig(apiKey));
                call(auth, auth.SignInWithEmailAndPasswordAsync(email, password).Result.FirebaseToken).Wait();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>Saves this PC's id and name as the signed-in user's location.</summary>
        public static Task<bool> save_license(string mac, string pc)
        {
            return Update_Field_1(get_areauser(), Fuserid, new Dictionary<string, object> { { "uuid", mac }, { "opt1", pc } });
        }

        /// <summary>The group's licences into sLicense, each with its user's location.</summary>
        public static async Task<bool> GetAllDocuments_lincense2()
        {
            try
            {
                QuerySnapshot docs = await database.Collection(get_areauser()).Document(Fgr_cd).Collection("license").GetSnapshotAsync();
                sLicense.Clear();
                foreach (DocumentSnapshot doc in docs.Documents)
                {
                    License license = doc.ConvertTo<License>();
                    Users user = (await database.Collection(get_areauser()).Document(license.userid).GetSnapshotAsync()).ConvertTo<Users>();
                    license.uuid = user == null ? "" : user.uuid;
                    sLicense.Add(license);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>The accounts of the centre into cenLicense, by e-mail.</summary>
        public static async Task<bool> GetAllDocuments_lincense3(string centerid)
        {
            try
            {
                QuerySnapshot docs = await database.Collection(get_areauser()).WhereEqualTo("centerid", centerid).GetSnapshotAsync();
                cenLicense.Clear();
                foreach (DocumentSnapshot doc in docs.Documents)
                {
                    Users user = doc.ConvertTo<Users>();
                    cenLicense.Add(user.email);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>Whether the user has a document in the project; if so it goes into Susers2.</summary>
        public static async Task<bool> GetAllDocuments_Users_exists2(string project, string userid)
        {
            QuerySnapshot docs = await database.Collection(get_areauser()).WhereEqualTo("project", project).WhereEqualTo("userid", userid).GetSnapshotAsync();
            if (docs.Count < 1) return false;
            Susers2 = docs.Documents[0].ConvertTo<Users>();
            return true;
        }

        public static Task<bool> Add_Document_with_CustomID_2(string coll, string doc, string subcoll, string id, Dictionary<string, object> data)
        {
            return Written(() => database.Collection(coll).Document(doc).Collection(subcoll).Document(id).SetAsync(data));
        }

        public static Task<bool> Del_Document_with_CustomID_2(string coll, string doc, string subcoll, string id)
        {
            return Written(() => database.Collection(coll).Document(doc).Collection(subcoll).Document(id).DeleteAsync());
        }

        public static Task<bool> Add_Document_with_CustomID(string coll, string id, Dictionary<string, object> data)
        {
            return Written(() => database.Collection(coll).Document(id).SetAsync(data));
        }

        public static Task<bool> Update_Field_1(string coll, string id, Dictionary<string, object> data)
        {
            return Written(() => database.Collection(coll).Document(id).UpdateAsync(data));
        }

        /// <summary>Whether the write went through; any failure (no database, a missing document) gives false.</summary>
        static async Task<bool> Written(Func<Task> write)
        {
            try
            {
                await write();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
