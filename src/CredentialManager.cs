using System;
using Microsoft.Alm.Authentication;

namespace PelnoDor
{
    /// <summary>
    /// Keeps the connection passwords in the same credential store as the Git credentials
    /// (the Windows Credential Manager on Windows), one entry per connection name under
    /// https://domain/connectionName in the app's namespace.
    /// </summary>
    public static class CredentialManager
    {
        private static TargetUri GetTarget(string domain, string connectionName)
        {
            return new TargetUri("https://" + domain + "/" + Uri.EscapeDataString(connectionName));
        }

        public static void SavePassword(string app, string domain, string connectionName, string username, string password)
        {
            BasicAuthentication basic = new BasicAuthentication(new SecretStore(app));
            basic.SetCredentials(GetTarget(domain, connectionName), new Credential(username, password));
        }

        /// <summary>
        /// The stored password, or "" when there is none.
        /// </summary>
        public static string ReadPassword(string app, string domain, string connectionName)
        {
            BasicAuthentication basic = new BasicAuthentication(new SecretStore(app));
            Credential cred = basic.GetCredentials(GetTarget(domain, connectionName));
            return cred == null ? "" : cred.Password ?? "";
        }

        /// <summary>
        /// Blanks the entry, so ReadPassword finds no password for the connection any more.
        /// </summary>
        public static void DeletePassword(string app, string domain, string connectionName)
        {
            BasicAuthentication basic = new BasicAuthentication(new SecretStore(app));
            Credential cred = basic.GetCredentials(GetTarget(domain, connectionName));
            if (cred != null)
            {
                basic.SetCredentials(GetTarget(domain, connectionName), new Credential(cred.Username, ""));
            }
        }
    }
}
