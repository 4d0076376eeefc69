/*
 * Turns a password into a salted, thrice-hashed SHA-256 string. Set draws a fresh 16-byte salt and
 * has Encode hash the salt followed by the UTF-8 password, then join the protection name, salt and
 * hash. GetInternalValue returns that string, or null until Set has run.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace TELTETEC.Engine.Property
{
    /// <summary>
    /// A password held only in encoded form: "&lt;protection&gt;:&lt;salt&gt;:&lt;hash&gt;" (base64),
    /// never the plain password.
    /// </summary>
    public class PasswordPropertyValue
    {
        private string _internalValue;

        /// <summary>
        /// Encodes password with a new random salt.
        /// </summary>
        public PasswordPropertyValue Set(string password, PasswordProtection protection)
        {
            byte[] salt = new byte[16];
            // A new salt on every Set means the same password gives a different stored value each
            // time.
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create()) rng.GetBytes(salt);
            _internalValue = Encode(password, protection, salt);
            return this;
        }

        public string GetInternalValue()
        {
            return _internalValue;
        }

        private static string Encode(string password, PasswordProtection protection, byte[] salt)
        {
            // A null password is hashed as if it were empty.
            byte[] passwordBytes = Encoding.UTF8.GetBytes(password ?? "");
            byte[] hash = new byte[salt.Length + passwordBytes.Length];
            Buffer.BlockCopy(salt, 0, hash, 0, salt.Length);
            Buffer.BlockCopy(passwordBytes, 0, hash, salt.Length, passwordBytes.Length);
            using (SHA256 sha = SHA256.Create())
            {
                // Each round hashes the previous 32-byte digest, so the result is SHA-256 of
                // SHA-256 of SHA-256 of salt plus password.
                for (int i = 0; i < 3; i++) hash = sha.ComputeHash(hash);
            }
            // The prefix is the enum name, so the value reads "Triple:", then 24 base64 characters
            // of salt (16 bytes), a colon, and 44 base64 characters of hash (32 bytes).
            return protection.ToString() + ":" + Convert.ToBase64String(salt) + ":" + Convert.ToBase64String(hash);
        }
    }
}
