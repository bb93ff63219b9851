using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Solletia.Basic.Security {
    /// <summary>
    /// Symmetric text encryption and hashing helpers. EncryptText and DecryptText write any failure
    /// to the console and return null rather than throwing.
    /// </summary>
    public class Crypto {
        #region "Enums"
        public enum PDSAEncryptionTypes : byte
        {
            DES,
            RC2,
            Rijndeal
        }

        public enum CryptionTypes : byte
        {
            Encrypt, Decrypt
        }
        #endregion

        #region "Various Functions"
        #region "a) Private Functions"

        /// <summary>
        /// Derives a key of uKeySize bytes from the SHA-1 hash of the UTF-16 bytes of uKey. SHA-1
        /// gives 20 bytes, so DES (8) and RC2 (16) take its first bytes. A null uKey throws here.
        /// </summary>
        private static byte[] GetKey(string uKey, int uKeySize) {
            var vSHA = new SHA1CryptoServiceProvider();
            byte[] vByte = Encoding.Unicode.GetBytes(uKey);
            byte[] vKey = vSHA.ComputeHash(vByte);
            Array.Resize(ref vKey, uKeySize);
            return vKey;
        }

        /// <summary>
        /// Both sides must pass the same uKey and uPDSAEncryptionType, because the key and IV come
        /// only from them. An enum value outside the three cases gives null, and the callers'
        /// CryptoStream constructor then throws.
        /// </summary>
        private static ICryptoTransform SymetricAlgorithmProvider(string uKey, PDSAEncryptionTypes uPDSAEncryptionType, CryptionTypes uCryptionType) {
            SymmetricAlgorithm vCrypt = null;
            switch (uPDSAEncryptionType) {
                case PDSAEncryptionTypes.DES:
                    vCrypt = new DESCryptoServiceProvider();
                    // KeySize / 8 is the key length in bytes: 64 / 8 = 8.
                    vCrypt.KeySize = 64;
                    vCrypt.Key = GetKey(uKey, (int)Math.Round(vCrypt.KeySize / 8d));
                    vCrypt.IV = new byte[] { 0x0, 0x2, 0x9C, 0x11, 0x4, 0xC0, 0x33, 0x5B };
                    break;
                case PDSAEncryptionTypes.RC2:
                    vCrypt = new RC2CryptoServiceProvider();
                    // 128 bits gives a 16-byte key from GetKey.
                    vCrypt.KeySize = 128;
                    vCrypt.Key = GetKey(uKey, (int)Math.Round(vCrypt.KeySize / 8d));
                    vCrypt.IV = new byte[] { 0x65, 0x2, 0x6, 0x47, 0x59, 0x2, 0xC9, 0x8 };
                    break;
                case PDSAEncryptionTypes.Rijndeal:
                    vCrypt = new RC2CryptoServiceProvider();
                    vCrypt.KeySize = 128;
                    vCrypt.Key = GetKey(uKey, (int)Math.Round(vCrypt.KeySize / 8d));
                    vCrypt.IV = new byte[] { 0xC9, 0x20, 0x38, 0x7, 0x54, 0x5C, 0xFB, 0x7 };
                    break;
                default:
                    return null;
            }

            if (uCryptionType == CryptionTypes.Encrypt) {
                return vCrypt.CreateEncryptor(vCrypt.Key, vCrypt.IV);
            }
            else {
                return vCrypt.CreateDecryptor(vCrypt.Key, vCrypt.IV);
            }
        }
        #endregion

        #region  "b) Public Functions"

        /// <summary>Zašifruje text pomocou vami zadaného kľúča uKey a kryptačným algoritmom uPDSAEncryptionType.</summary>
        /// <param name="uText">Text na zašifrovanie</param>
        /// <param name="uKey">Kľuč na šifrovanie, kľuč sa následne musí použiť aj na dešifrovanie</param>
        /// <param name="uPDSAEncryptionType">Použitý algoritmus na šifrovanie</param>
        /// <returns>Zašifrovaný text; null pri prázdnom texte alebo pri chybe</returns>
        public static string EncryptText(string uText, string uKey, PDSAEncryptionTypes uPDSAEncryptionType = PDSAEncryptionTypes.Rijndeal) {
            string vResult = null;
            CryptoStream vCryptoStream = null;

            // Null or empty text gives null, whereas DecryptText gives an empty string for empty
            // input.
            if (string.IsNullOrEmpty(uText)) {
                vResult = null;
                return vResult;
            }

            vResult = "";
            try {
                var vMemoryStream = new MemoryStream();
                vCryptoStream = new CryptoStream(vMemoryStream, SymetricAlgorithmProvider(uKey, uPDSAEncryptionType, CryptionTypes.Encrypt), CryptoStreamMode.Write);
                // The text is encoded as UTF-8, and DecryptText decodes it with the same encoding.
                byte[] vText = Encoding.UTF8.GetBytes(uText);
                vCryptoStream.Write(vText, 0, vText.Length);
                // FlushFinalBlock writes the last padded block into the memory stream. Without it,
                // ToArray would miss that block.
                vCryptoStream.FlushFinalBlock();
                // The result is Base64, the form DecryptText expects. The finally block still runs
                // after this return and closes the crypto stream, which also closes the memory
                // stream.
                return Convert.ToBase64String(vMemoryStream.ToArray());
            }
            catch (Exception ex) {
                Console.WriteLine(ex.Message);
                vResult = null;
            }
            finally {

                if (vCryptoStream != null) {
                    vCryptoStream.Close();
                }
            }

            return vResult;
        }

        /// <summary>Dešifruje zašifrovaný text pomocou vami zadaného kľúča uKey a kryptačným algoritmom uPDSAEncryptionType.</summary>
        /// <param name="uEncryptedText">Text na dešifrovanie</param>
        /// <param name="uKey">Kľuč, ktorý bol použitý na šifrovanie</param>
        /// <param name="uPDSAEncryptionType">Použitý algoritmus na šifrovanie</param>
        /// <returns>Dešifrovaný text; prázdny reťazec pri prázdnom vstupe, null pri chybe (napr. nesprávny kľúč)</returns>
        public static string DecryptText(string uEncryptedText, string uKey, PDSAEncryptionTypes uPDSAEncryptionType = PDSAEncryptionTypes.Rijndeal) {
            // Null or empty input gives an empty string, not null.
            string vResult = string.Empty;
            if (string.IsNullOrEmpty(uEncryptedText)) {
                return vResult;
            }

            CryptoStream vCryptoStream = null;
            vResult = "";
            if (uEncryptedText.Length == 0) {
                return vResult;
            }

            try {
                var vMemoryStream = new MemoryStream();
                vCryptoStream = new CryptoStream(vMemoryStream, SymetricAlgorithmProvider(uKey, uPDSAEncryptionType, CryptionTypes.Decrypt), CryptoStreamMode.Write);

                // Input that is not valid Base64 throws FormatException here and is returned as
                // null.
                byte[] vText = Convert.FromBase64String(uEncryptedText);
                vCryptoStream.Write(vText, 0, vText.Length);
                // A wrong key or algorithm usually fails here on the padding check, which gives
                // null.
                vCryptoStream.FlushFinalBlock();
                return Encoding.UTF8.GetString(vMemoryStream.ToArray());
            }
            catch (Exception ex) {
                Console.WriteLine(ex.Message);
                vResult = null;
            }
            finally {
                if (vCryptoStream != null) {
                    vCryptoStream.Close();
                }
            }

            return vResult;
        }

        /// <summary>
        /// Vráti Hash (Windows Hash MD5) z vloženého textu
        /// </summary>
        /// <param name="uText">String</param>
        /// <returns>Hash (Windows Hash MD5)</returns>
        public static string GetHashMD5_Text(string uText) {
            // Hashes the UTF-16 bytes, not UTF-8 as EncryptText uses. MD5's 16 bytes become a
            // 24-character Base64 string. A null uText throws, and nothing here catches it.
            return Convert.ToBase64String(Crypto.GetHashMD5_Bytes(new UnicodeEncoding().GetBytes(uText)));
        }

        /// <summary>
        /// Vráti Hash (Windows Hash MD5) z vloženého pole bytov.
        /// </summary>
        /// <param name="uByteArray">Pole bytov</param>
        /// <returns>Hash (Windows Hash MD5)</returns>
        public static byte[] GetHashMD5_Bytes(byte[] uByteArray) {
            var vMD5 = new MD5CryptoServiceProvider();
            return vMD5.ComputeHash(uByteArray);
        }

        /// <summary>
        /// Vráti Hash (Windows Hash SHA1) z vloženého textu
        /// </summary>
        /// <param name="u_Text">String</param>
        /// <returns>Hash (Windows Hash SHA1)</returns>
        public static string GetHashSHA1_Text(string u_Text) {
            // SHA-1's 20 bytes become a 28-character Base64 string.
            return Convert.ToBase64String(Crypto.GetHashSHA1_Bytes(new UnicodeEncoding().GetBytes(u_Text)));
        }


        /// <summary>
        /// Vráti Hash (Windows Hash SHA1) z vloženého pole bytov
        /// </summary>
        /// <param name="u_ByteArray">Pole bytov</param>
        /// <returns>Hash (Windows Hash SHA1)</returns>
        public static string GetHashSHA1_Text(byte[] u_ByteArray) {
            // Gives the same result as the string overload when passed the Encoding.Unicode bytes
            // of that string.
            return Convert.ToBase64String(Crypto.GetHashSHA1_Bytes(u_ByteArray));
        }

        /// <summary>
        /// Vráti Hash (Windows Hash SHA1) z vloženého pole bytov
        /// </summary>
        /// <param name="u_ByteArray">Pole bytov</param>
        /// <returns>Hash (Windows Hash SHA1)</returns>
        public static byte[] GetHashSHA1_Bytes(byte[] u_ByteArray) {
            var vSHA1 = new SHA1CryptoServiceProvider();
            return vSHA1.ComputeHash(u_ByteArray);
        }
        #endregion
        #endregion
    }
}
