// Plain stand-in for the Firebase sign-in service (Firebase.Auth), which is not rebuilt here. The
// accounts are kept in accounts.json in the folder that the setting FirestoreFolder of the program's
// config file names, beside the Firestore replacement's data. Creating checks for an existing e-mail,
// signing in checks the password and gives the account's 28-character id, a verification e-mail is
// only recorded, and deleting removes the account.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Firebase.Auth
{
    public class FirebaseConfig
    {
        public FirebaseConfig(string apiKey) { }
    }

    public class User
    {
        public string LocalId { get; set; }
        public string Email { get; set; }
        public string Password { get; set; }
        public string DisplayName { get; set; }
        public bool VerificationEmailSent { get; set; }
    }

    public class FirebaseAuthLink
    {
        public string FirebaseToken { get; set; }
        public User User { get; set; }
    }

    public class FirebaseAuthException : Exception
    {
        public FirebaseAuthException(string reason) : base(reason) { }
    }

    public class FirebaseAuthProvider
    {
        static readonly string file = Path.Combine(ConfigurationManager.AppSettings["FirestoreFolder"], "accounts.json");

        public FirebaseAuthProvider(FirebaseConfig config) { }

        static List<User> Load() => File.Exists(file) ? JsonConvert.DeserializeObject<List<User>>(File.ReadAllText(file)) : new List<User>();

        static void Save(List<User> users)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, JsonConvert.SerializeObject(users, Formatting.Indented));
        }

        static FirebaseAuthLink Link(User u) => new FirebaseAuthLink { FirebaseToken = u.LocalId, User = u };

        public Task<FirebaseAuthLink> CreateUserWithEmailAndPasswordAsync(string email, string password, string displayName = "", bool sendVerificationEmail = false)
        {
            var users = Load();
            if (users.Any(u => u.Email.Equals(email, StringComparison.OrdinalIgnoreCase))) throw new FirebaseAuthException("EMAIL_EXISTS");
            const string chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";
            var random = new Random();
            var user = new User
            {
                LocalId = new string(Enumerable.Range(0, 28).Select(i => chars[random.Next(chars.Length)]).ToArray()),
                Email = email,
                Password = password,
                DisplayName = displayName,
                VerificationEmailSent = sendVerificationEmail
            };
            users.Add(user);
            Save(users);
            return Task.FromResult(Link(user));
        }

        public Task<FirebaseAuthLink> SignInWithEmailAndPasswordAsync(string email, string password)
        {
            User user = Load().FirstOrDefault(u => u.Email.Equals(email, StringComparison.OrdinalIgnoreCase));
            if (user == null) throw new FirebaseAuthException("EMAIL_NOT_FOUND");
            if (user.Password != password) throw new FirebaseAuthException("INVALID_PASSWORD");
            return Task.FromResult(Link(user));
        }

        public Task SendEmailVerificationAsync(string firebaseToken)
        {
            var users = Load();
            users.First(u => u.LocalId == firebaseToken).VerificationEmailSent = true;
            Save(users);
            return Task.CompletedTask;
        }

        public Task DeleteUserAsync(string firebaseToken)
        {
            var users = Load();
            users.RemoveAll(u => u.LocalId == firebaseToken);
            Save(users);
            return Task.CompletedTask;
        }
    }
}
