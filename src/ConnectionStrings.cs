/*
 * Keeps a list of connection definitions as indented JSON in connStrings.json under the user's
 * application-data directory, and fills connection-string templates from them. LoadConnStrings
 * reads the file and passes every non-empty Password to CredentialManager.SavePassword. It then
 * nulls all passwords and rewrites the file when any was passed on, so later saves leave them out.
 * DeleteAll runs the load, then RemoveCredentials, then the file deletion, because the entry names
 * are needed before the file is gone. Cripto supplies the Rijndael CBC encryption and decryption
 * used for the template password, plus an MD5 hex digest helper.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Security.Cryptography;
using System.Text.Json;

namespace PelnoDor
{
    public class ConnectionStrings
    {
        /// <summary>
        /// Only this list, not the wrapper object, is serialized, so the JSON root is an array of
        /// ConnectionString objects.
        /// </summary>
        public List<ConnectionString> connectionStrings { get; set; }
        public ConnectionStrings()
        {
            // Starting empty means a missing or unreadable file leaves LoadConnStrings and
            // RemoveCredentials looping over nothing.
            connectionStrings = new List<ConnectionString>();
        }

        /// <summary>
        /// Writes the whole list and replaces the file; any serialization or IO error is caught and
        /// dropped, so callers never learn whether the write happened.
        /// </summary>
        public void SaveConnStrings()
        {

            try
            {

                // IgnoreNullValues drops null properties from the output, which is how a Password
                // nulled by LoadConnStrings is left out of the file.
                var options = new JsonSerializerOptions
                {
                    WriteIndented = true,
                    IgnoreNullValues = true
                };

                var text = JsonSerializer.Serialize(connectionStrings, options);

                // The same folder path is rebuilt in LoadConnStrings and DeleteAll and must stay
                // identical there; the folder is created on the first save.
                string root = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "PelnoDor");
                if (!Directory.Exists(root))
                {
                    Directory.CreateDirectory(root);
                }

                File.WriteAllText(Path.Combine(root, "connStrings.json"), text);

            }
            catch (Exception e1)
            {
            }
        }

        public void LoadConnStrings(string selectedConnection = "")
        {

            try
            {
                var root = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "PelnoDor");
                string text = File.ReadAllText(Path.Combine(root, "connStrings.json"));
                // Replaces the list wholesale; if the file is missing or the JSON is invalid, the
                // exception is swallowed and the list keeps its previous contents.
                connectionStrings = JsonSerializer.Deserialize<List<ConnectionString>>(text);
            }
            catch (Exception e1)
            {
            }

            // Clear the password and move it to the credential store
            bool bSave = false;
            // Each non-empty password is passed with the entry's Name and Username, whether or not
            // the entry uses Sso.
            foreach (var connection in this.connectionStrings)
            {
                if (!string.IsNullOrEmpty(connection.Password))
                {
                    CredentialManager.SavePassword("d4s", "pelnodor.com", connection.Name, connection.Username, connection.Password);
                    bSave = true;
                }
                // Runs for every entry, so an empty-string Password also becomes null and
                // disappears from the JSON on the next save.
                connection.Password = null;
            }

            // The file is rewritten only when at least one password was moved, so loading a file
            // that already holds none leaves it untouched.
            if (bSave)
            {
                this.SaveConnStrings();
            }
       }

        /// <summary>
        /// Calls CredentialManager.DeletePassword with each entry's Name, skipping entries whose
        /// Sso flag is set; it works on whatever list is currently loaded.
        /// </summary>
        public void RemoveCredentials()
        {
            foreach (var connection in connectionStrings)
            {
                if (!connection.Sso)
                {
                    CredentialManager.DeletePassword("d4s", "pelnodor.com", connection.Name);
                }
            }
        }

        /// <summary>
        /// Loads first because removing credentials needs the entry names from the file, then
        /// deletes the file but keeps the folder. Returns false only when a step throws, and true
        /// when the folder never existed.
        /// </summary>
        public static bool DeleteAll()
        {

            try
            {
                ConnectionStrings settings = new ConnectionStrings();
                settings.LoadConnStrings();

                settings.RemoveCredentials();

                var root = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "PelnoDor");

                if (!Directory.Exists(root))
                    return true; // ended

                var filename = Path.Combine(root, "connStrings.json");
                if (File.Exists(filename))
                {
                    File.Delete(filename);
                }
            }
            catch (Exception e1)
            {
                return false;
            }

            return true;
        }
    }

    public class ConnectionString
    {
        public string Name { get; set; }
        public string Server { get; set; }
        public string Database { get; set; }
        public bool Sso { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public string Role { get; set; }
        public string Warehouse { get; set; }

        /// <summary>
        /// Uses the Ds1 string when Sso is set and Ds2 otherwise, and only the non-Sso path fills
        /// &lt;password&gt;. String.Replace with a null value removes the placeholder, so with
        /// Server "db1" and Database null, "host=&lt;server&gt;;db=&lt;database&gt;" becomes
        /// "host=db1;db=".
        /// </summary>
        public string GetConnectionString(LicensingStatus licenseStatus)
        {
            if (this.Sso) {
                return licenseStatus.Ds1.Replace("<server>", this.Server).Replace("<database>", this.Database).Replace("<warehouse>", this.Warehouse)
                    .Replace("<role>", this.Role).Replace("<username>", this.Username);
            }
            else
            {
                // The password is decrypted with an empty passphrase, so it must have come from
                // Encrypt with that same empty passphrase; a null or non-Base64 Password yields an
                // empty string.
                return licenseStatus.Ds2.Replace("<server>", this.Server).Replace("<database>", this.Database).Replace("<warehouse>", this.Warehouse)
                    .Replace("<role>", this.Role).Replace("<username>", this.Username).Replace("<password>", Cripto.Decrypt(this.Password, ""));
            }

        }



    }

    /// <summary>
    /// Stateless helpers. The IV and key size below are shared by Encrypt and Decrypt, and a value
    /// round-trips only when both sides also use the same passphrase.
    /// </summary>
    public class Cripto
    {

        #region Actual Encyption Code

            // DONT CHANGE THESE UNLESS YOU CAN HANDLE PREVIOUSLY ENCRYPTED DATA

            private const string initVector = "lkjfnlaqweomawaz"; // This must be 16 bytes
            /// <summary>
            /// Divided by 8 in both methods, so PasswordDeriveBytes is asked for 32 key bytes.
            /// </summary>
            private const int keysize = 256; // 256 bits

            #region Encrypt

            /// <summary>
            /// Encrypts a given password.
            /// </summary>
            /// <param name="plainText"> The text to encrypt.</param>
            /// <param name="passPhrase">A password used to generate the key for encryption.</param>
            public static string Encrypt(string plainText, string passPhrase)
            {
                // Encrypt reads the IV as UTF-8 and Decrypt reads it as ASCII; both give the same
                // 16 bytes only while initVector holds ASCII characters alone.
                byte[] initVectorBytes = Encoding.UTF8.GetBytes(initVector);
                byte[] plainTextBytes = Encoding.UTF8.GetBytes(plainText);
                // With a null salt the key depends only on the passphrase, which lets Decrypt
                // rebuild the same key from the same phrase.
                PasswordDeriveBytes password = new PasswordDeriveBytes(passPhrase, null);
                byte[] keyBytes = password.GetBytes(keysize / 8);
                var symmetricKey = new System.Security.Cryptography.RijndaelManaged();
                symmetricKey.Mode = System.Security.Cryptography.CipherMode.CBC;
                var encryptor = symmetricKey.CreateEncryptor(keyBytes, initVectorBytes);
                var memoryStream = new MemoryStream();
                var cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write);
                cryptoStream.Write(plainTextBytes, 0, plainTextBytes.Length);
                // Writes the final padded block; with the default PKCS7 padding, a 5-byte
                // plaintext becomes 16 bytes of ciphertext and 24 Base64 characters, and a 16-byte
                // plaintext becomes 32 bytes.
                cryptoStream.FlushFinalBlock();
                byte[] cipherTextBytes = memoryStream.ToArray();
                memoryStream.Close();
                cryptoStream.Close();
                return Convert.ToBase64String(cipherTextBytes);
            }
            #endregion

            #region Decrypt

            /// <summary>
            /// Decrypts a given password
            /// </summary>
            /// <param name="cipherText">The text to decrypt.</param>
            /// <param name="passPhrase">
            /// A password used to generate a key for decryption. This needs to be the same
            /// as what it was encrypted with.
            /// </param>
            public static string Decrypt(string cipherText, string passPhrase)
            {
                // Any failure, such as null or invalid Base64 input or a padding error from a
                // wrong key, returns an empty string instead of throwing.
                try
                {
                    byte[] initVectorBytes = Encoding.ASCII.GetBytes(initVector);
                    byte[] cipherTextBytes = Convert.FromBase64String(cipherText);
                    PasswordDeriveBytes password = new PasswordDeriveBytes(passPhrase, null);
                    byte[] keyBytes = password.GetBytes(keysize / 8);
                    var symmetricKey = new System.Security.Cryptography.RijndaelManaged();
                    symmetricKey.Mode = System.Security.Cryptography.CipherMode.CBC;
                    var decryptor = symmetricKey.CreateDecryptor(keyBytes, initVectorBytes);
                    var memoryStream = new MemoryStream(cipherTextBytes);
                    var cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read);
                    // Ciphertext is never shorter than the plaintext it holds, so a buffer of that
                    // size fits the result; decryptedByteCount trims the unused tail.
                    byte[] plainTextBytes = new byte[cipherTextBytes.Length];
                    int decryptedByteCount = cryptoStream.Read(plainTextBytes, 0, plainTextBytes.Length);
                    memoryStream.Close();
                    cryptoStream.Close();
                    return Encoding.UTF8.GetString(plainTextBytes, 0, decryptedByteCount);
                }
                catch
                {
                }
                return "";

            }

            #endregion


            // Calculate a hash string
            public static string CalculateMD5Hash(string input)
            {
                // step 1, calculate MD5 hash from input
                System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create();
                // ASCII encoding turns each non-ASCII character into '?' before hashing, so inputs
                // differing only in such characters hash alike.
                byte[] inputBytes = System.Text.Encoding.ASCII.GetBytes(input);
                byte[] hash = md5.ComputeHash(inputBytes);

                // step 2, convert byte array to hex string
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < hash.Length; i++)
                {
                    // X2 writes each of the 16 hash bytes as two uppercase hex digits, giving a
                    // 32-character string.
                    sb.Append(hash[i].ToString("X2"));
                }
                return sb.ToString();
            }

            #endregion


        }

}
