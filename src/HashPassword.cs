/*
 * Hashes a password with PBKDF2 and a fresh random salt, and checks it again with the same salt
 * and iteration count. VytvorHash returns the salt and the derived key, each as Base64, joined by
 * one colon. ValidatePassword splits that string, derives the key from the candidate password and
 * compares the bytes.
 */
using System;
using System.Linq;
using System.Security.Cryptography;

namespace InformacniSystemBak
{
    /// <summary>
    /// Salted PBKDF2 password hashes, stored as "salt:hash" in Base64.
    /// </summary>
    public static class HashPassword
    {
        /// <summary>
        /// The count is not stored in the hash string. Changing it makes every existing hash fail
        /// to validate.
        /// </summary>
        private const int Iterace = 10000;

        public static string VytvorHash(string heslo)
        {
            // 16 random bytes per hash, so the same password gives a different string each time.
            byte[] sul = new byte[16];
            using (var rng = RandomNumberGenerator.Create())
            {
                rng.GetBytes(sul);
            }
            return Convert.ToBase64String(sul) + ":" + Convert.ToBase64String(Odvod(heslo, sul));
        }

        public static bool ValidatePassword(string heslo, string hash)
        {
            // A null hash becomes a single empty part and is refused by the length check.
            string[] casti = (hash ?? string.Empty).Split(':');
            if (heslo == null || casti.Length != 2) return false;
            // A part that is not valid Base64 makes FromBase64String throw a FormatException
            // instead of returning false.
            return Odvod(heslo, Convert.FromBase64String(casti[0])).SequenceEqual(Convert.FromBase64String(casti[1]));
        }

        private static byte[] Odvod(string heslo, byte[] sul)
        {
            using (var pbkdf2 = new Rfc2898DeriveBytes(heslo, sul, Iterace))
            {
                // A 20-byte key, using Rfc2898DeriveBytes' default HMAC-SHA1.
                return pbkdf2.GetBytes(20);
            }
        }
    }
}
