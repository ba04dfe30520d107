/*
 * Encrypts strings with AES-128 under a fixed key and IV and encodes the result as uppercase hex,
 * and turns hex strings of 32 or 64 characters back into text. GetHexC and GetPval are the public
 * pair, and both go through EncryptAES and DecryptAES. Those two read the key from GetKey and the
 * IV from GetIV, so the same text always gives the same hex. GetSVal and GetBpVal decrypt built-in
 * 32-byte blocks with the same key, and GetSVal's result serves as the database password in
 * getCurrentFeatures.
 */
using System;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;

namespace ElleZa
{
    public class PinHandler
    {
        /// <summary>
        /// Uses RijndaelManaged's default CBC mode and PKCS7 padding, so output is always whole
        /// 16-byte blocks: 1 to 15 UTF-8 bytes of text give 16 bytes, and 16 to 31 give 32.
        /// </summary>
        static byte[] EncryptAES(string pVal)
        {
            RijndaelManaged aesAlgorithm = null;
            MemoryStream memory;

            aesAlgorithm = new RijndaelManaged();
            aesAlgorithm.KeySize = 128; // Bits not bytes

            // Key and IV must each be 16 bytes, the key to match the 128-bit size above and the IV
            // to match the default 128-bit block size.
            aesAlgorithm.Key = GetKey();
            aesAlgorithm.IV = GetIV();

            ICryptoTransform encryptor = aesAlgorithm.CreateEncryptor();

            memory = new MemoryStream();

            using (CryptoStream cyptoStream = new CryptoStream(memory, encryptor, CryptoStreamMode.Write))
            {
                using (var sw = new StreamWriter(cyptoStream))
                {
                    sw.Write(pVal);
                }
            }
            aesAlgorithm.Clear();

            // ToArray is read only after both using blocks close, because disposing the writer and
            // CryptoStream flushes the final padded block; a closed MemoryStream still allows
            // ToArray.
            return memory.ToArray();
        }

        public static string GetHexC(string strText)
        {
            string hexEnc = string.Empty;

            // Empty input returns an empty string without encrypting; a null input throws on
            // Length.
            if (strText.Length > 0)
            {
                byte[] byEnc = EncryptAES(strText);

                // BitConverter gives dash-separated pairs such as "4F-A2"; removing the dashes
                // leaves two uppercase hex digits per byte, so 16 bytes become 32 characters.
                hexEnc = BitConverter.ToString(byEnc);
                hexEnc = hexEnc.Replace("-", "");
            }

            return hexEnc;
        }

        public static string GetPval(string strHexC)
        {
            string intext = string.Empty;
            // Only the two lengths GetHexC produces for short texts are decoded: 32 characters
            // (one block) or 64 (two blocks); any other length returns an empty string.
            if (strHexC.Length == 32)
            {
                byte[] byAff = new byte[16];

                for (int i = 0; i < 16; i++)
                    byAff[i] = byte.Parse(strHexC.Substring(2 * i, 2), System.Globalization.NumberStyles.HexNumber);

                intext = DecryptAES(byAff);
            }

            if (strHexC.Length == 64)
            {
                byte[] byte2 = new byte[32];

                for (int i = 0; i < 32; i++)
                    byte2[i] = byte.Parse(strHexC.Substring(2 * i, 2), System.Globalization.NumberStyles.HexNumber);

                intext = DecryptAES(byte2);
            }



            return intext;
        }

        /// <summary>
        /// Mirrors EncryptAES with the same key and IV, and ReadToEnd decodes the unpadded bytes as
        /// text; a block that does not end in valid padding throws.
        /// </summary>
        private static string DecryptAES(byte[] hVal)
        {
            RijndaelManaged aesAlgorithm = null;
            string plaintext = null;

            aesAlgorithm = new RijndaelManaged();
            aesAlgorithm.KeySize = 128; // Bits not bytes

            aesAlgorithm.Key = GetKey();
            aesAlgorithm.IV = GetIV();

            ICryptoTransform decryptor = aesAlgorithm.CreateDecryptor();

            using (MemoryStream msDecrypt = new MemoryStream(hVal))
            {
                using (CryptoStream csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read))
                {
                    using (StreamReader srDecrypt = new StreamReader(csDecrypt))
                    {
                        plaintext = srDecrypt.ReadToEnd();
                    }
                }
            }
            aesAlgorithm.Clear();
            return plaintext;
        }
        
        /// <summary>
        /// Supplies the key for both directions, so changing it leaves every stored hex value and
        /// both built-in blocks unreadable.
        /// </summary>
        private static byte[] GetKey()
        {
            // Placeholder key
            byte[] key = new byte[16] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
            return key;

        }

        /// <summary>
        /// Returns the same IV on every call, so it has to match the IV used when stored hex values
        /// and the built-in blocks were encrypted.
        /// </summary>
        private static byte[] GetIV()
        {
            // Placeholder IV
            byte[] iv = new byte[16] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
            return iv;
        }

        /// <summary>
        /// Decrypts the block from GetArVal; getCurrentFeatures passes the result to
        /// SQLitePlatformAndroid to open sqlcipher.db.
        /// </summary>
        public static string GetSVal()
        {
            byte[] a = GetArVal();
            return DecryptAES(a);

        }

        /// <summary>
        /// Decrypts GetBaVal's block and wraps it as a "Password=...;" connection-string fragment.
        /// </summary>
        public static string GetBpVal()
        {
            byte[] b = GetBaVal();
            string bp = DecryptAES(b);

            return "Password=" + bp + ";";
        }

        /// <summary>
        /// Returns a 32-byte ciphertext (two AES blocks) for GetSVal.
        /// </summary>
        private static byte[] GetArVal()
        {
            // Placeholder value
            byte[] key = new byte[]
            {
                (byte) 0x00, (byte) 0x00, (byte) 0x00, (byte) 0x00, (byte) 0x00, (byte) 0x00, (byte) 0x00, (byte) 0x00,
                (byte) 0x00, (byte) 0x00, (byte) 0x00, (byte) 0x00, (byte) 0x00, (byte) 0x00, (byte) 0x00, (byte) 0x00,
                (byte) 0x00, (byte) 0x00, (byte) 0x00, (byte) 0x00, (byte) 0x00, (byte) 0x00, (byte) 0x00, (byte) 0x00,
                (byte) 0x00, (byte) 0x00, (byte) 0x00, (byte) 0x00, (byte) 0x00, (byte) 0x00, (byte) 0x00, (byte) 0x00
            };
            return key;
        }

        /// <summary>
        /// Returns the 32-byte ciphertext that GetBpVal decrypts.
        /// </summary>
        private static byte[] GetBaVal()
        {
            // Placeholder value
            byte[] iv = new byte[]
            {
                (byte) 0x00, (byte) 0x00, (byte) 0x00, (byte) 0x00, (byte) 0x00, (byte) 0x00, (byte) 0x00, (byte) 0x00,
                (byte) 0x00, (byte) 0x00, (byte) 0x00, (byte) 0x00, (byte) 0x00, (byte) 0x00, (byte) 0x00, (byte) 0x00,
                (byte) 0x00, (byte) 0x00, (byte) 0x00, (byte) 0x00, (byte) 0x00, (byte) 0x00, (byte) 0x00, (byte) 0x00,
                (byte) 0x00, (byte) 0x00, (byte) 0x00, (byte) 0x00, (byte) 0x00, (byte) 0x00, (byte) 0x00, (byte) 0x00
            };
            return iv;
        }


    }
}
