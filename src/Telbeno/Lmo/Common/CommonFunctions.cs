using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Telbeno.Lmo.Logger;

namespace Telbeno.Lmo.Common
{
    /// <summary>
    /// Helpers shared by the add-in: protection of stored values and the library's resources.
    /// </summary>
    public static class CommonFunctions
    {
        private const string SamlAuthFileName = "SamlAuth.xml";

        /// <summary>
        /// Gets a value indicating whether the SAML sign-in left its authentication file in the
        /// user folder.
        /// </summary>
        public static bool IsSamlAuthFileFound
        {
            get { return File.Exists(TelbenoConfiguration.TelbenoConfigurationInstance.TelbenoUserFolderPath + SamlAuthFileName); }
        }

        /// <summary>
        /// Protects a value for the current user.
        /// </summary>
        /// <param name="plainText">The value.</param>
        /// <returns>The protected value, base64 encoded.</returns>
        public static string Encrypt(string plainText)
        {
            return Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(plainText), null, DataProtectionScope.CurrentUser));
        }

        /// <summary>
        /// Reads a value protected by Encrypt.
        /// </summary>
        /// <param name="cipherText">The protected value, base64 encoded.</param>
        /// <returns>The value, or an empty string when it cannot be decrypted.</returns>
        public static string Decrypt(string cipherText)
        {
            try
            {
                return Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(cipherText), null, DataProtectionScope.CurrentUser));
            }
            catch (Exception ex)
            {
                AddInTrace.WriteException(ex);
                return string.Empty;
            }
        }

        /// <summary>
        /// Gets a string from the library's resources.
        /// </summary>
        /// <param name="key">The name of the string.</param>
        /// <returns>The string, or null when there is none.</returns>
        public static string GetFromResource(string key)
        {
            return Telbeno.Lmo.Helper.Resources.ResourceManager.GetString(key, Telbeno.Lmo.Helper.Resources.Culture);
        }
    }
}
