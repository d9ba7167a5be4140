// Stands in for Microsoft.Alm.Authentication (Git Credential Manager): basic credentials kept per target URI.
// The Windows credential store is replaced by a small file under the user's profile (SecretStore), so what one run
// saves the next one reads.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Microsoft.Alm.Authentication
{
    public class Credential
    {
        public Credential(string username, string password)
        {
            Username = username ?? "";
            Password = password ?? "";
        }

        public string Username { get; private set; }
        public string Password { get; private set; }
    }

    public class TargetUri
    {
        public TargetUri(string targetUri)
        {
            if (targetUri == null)
                throw new ArgumentNullException(nameof(targetUri));
            ActualUri = new Uri(targetUri, UriKind.Absolute);
        }

        public Uri ActualUri { get; private set; }

        public override string ToString()
        {
            return ActualUri.AbsoluteUri;
        }
    }

    public interface ICredentialStore
    {
        Credential ReadCredentials(TargetUri targetUri);
        bool WriteCredentials(TargetUri targetUri, Credential credentials);
    }

    /// <summary>
    /// Credentials under "namespace:uri" keys in ~/.alm-secrets, one "key TAB username TAB password" line each, the
    /// fields Base64-encoded.
    /// </summary>
    public class SecretStore : ICredentialStore
    {
        private static readonly object fileLock = new object();
        private readonly string @namespace;

        public SecretStore(string @namespace)
        {
            if (string.IsNullOrWhiteSpace(@namespace))
                throw new ArgumentNullException(nameof(@namespace));
            this.@namespace = @namespace;
        }

        internal static string StorePath
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".alm-secrets"); }
        }

        private string Key(TargetUri targetUri)
        {
            return @namespace + ":" + targetUri;
        }

        public Credential ReadCredentials(TargetUri targetUri)
        {
            lock (fileLock)
            {
                string[] entry;
                return ReadAll().TryGetValue(Key(targetUri), out entry) ? new Credential(entry[0], entry[1]) : null;
            }
        }

        public bool WriteCredentials(TargetUri targetUri, Credential credentials)
        {
            lock (fileLock)
            {
                Dictionary<string, string[]> all = ReadAll();
                all[Key(targetUri)] = new[] { credentials.Username, credentials.Password };
                StringBuilder sb = new StringBuilder();
                foreach (KeyValuePair<string, string[]> pair in all)
                    sb.Append(Encode(pair.Key)).Append('\t').Append(Encode(pair.Value[0])).Append('\t').Append(Encode(pair.Value[1])).Append('\n');
                File.WriteAllText(StorePath, sb.ToString());
                return true;
            }
        }

        private static Dictionary<string, string[]> ReadAll()
        {
            Dictionary<string, string[]> all = new Dictionary<string, string[]>();
            if (!File.Exists(StorePath))
                return all;
            foreach (string line in File.ReadAllLines(StorePath))
            {
                string[] fields = line.Split('\t');
                if (fields.Length == 3)
                    all[Decode(fields[0])] = new[] { Decode(fields[1]), Decode(fields[2]) };
            }
            return all;
        }

        private static string Encode(string s)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(s));
        }

        private static string Decode(string s)
        {
            return Encoding.UTF8.GetString(Convert.FromBase64String(s));
        }
    }

    public class BasicAuthentication
    {
        private readonly ICredentialStore credentialStore;

        public BasicAuthentication(ICredentialStore credentialStore)
        {
            if (credentialStore == null)
                throw new ArgumentNullException(nameof(credentialStore));
            this.credentialStore = credentialStore;
        }

        /// <summary>The stored credentials for the target, or null when there are none.</summary>
        public Credential GetCredentials(TargetUri targetUri)
        {
            return credentialStore.ReadCredentials(targetUri);
        }

        public bool SetCredentials(TargetUri targetUri, Credential credentials)
        {
            if (credentials == null)
                throw new ArgumentNullException(nameof(credentials));
            return credentialStore.WriteCredentials(targetUri, credentials);
        }
    }
}
