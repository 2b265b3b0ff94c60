// Stand-in for the Google sign-in service: instead of a browser consent and a token endpoint, it signs an account in
// on this machine. It stores a token for the user "user" in the program's token store, where the served
// GoogleWebAuthorizationBroker finds it and so signs in without a browser, and it writes the account's profile as
// people/me.json in the People stand-in's folder: the appSetting PeopleFolder of ShareTool's App.config, which this
// program is built with.
// Usage: GoogleSignIn.exe "Display Name" email [token folder]
// (the token folder defaults to ShareTool's: <ApplicationData>/ToolCam/token.json).
using System;
using System.IO;
using Google.Apis.Auth.OAuth2.Responses;
using Google.Apis.PeopleService.v1;
using Google.Apis.Util.Store;
using Newtonsoft.Json;

namespace GoogleSignIn
{
    public static class SignIn
    {
        public static string DefaultTokenFolder =>
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ToolCam", "token.json");

        public static void Account(string displayName, string email, string tokenFolder)
        {
            var token = new TokenResponse
            {
                AccessToken = Guid.NewGuid().ToString("N"),
                RefreshToken = Guid.NewGuid().ToString("N"),
                TokenType = "Bearer",
                ExpiresInSeconds = 3599,
                IssuedUtc = DateTime.UtcNow
            };
            new FileDataStore(tokenFolder, true).StoreAsync("user", token).Wait();

            string givenName = displayName.Split(' ')[0];
            var person = new
            {
                names = new[] { new { displayName, givenName } },
                emailAddresses = new[] { new { value = email } }
            };
            string people = Path.Combine(Path.GetFullPath(PeopleServiceService.LocalFolder), "people");
            Directory.CreateDirectory(people);
            File.WriteAllText(Path.Combine(people, "me.json"), JsonConvert.SerializeObject(person, Formatting.Indented));
        }

        public static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: GoogleSignIn.exe \"Display Name\" email [token folder]");
                return 2;
            }
            string folder = args.Length > 2 ? args[2] : DefaultTokenFolder;
            Account(args[0], args[1], folder);
            Console.WriteLine("Signed in " + args[1] + " (token in " + folder + ")");
            return 0;
        }
    }
}
