// Stand-in for the DataCrypto library's SymmetricMethod: AES-256 (CBC, PKCS7) from System.Security.Cryptography with a key of its own
// (made up for this stand-in, not the original's); a fresh IV leads each message, and the whole is stored as Base64 text.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace DataCrypto
{
    public class SymmetricMethod
    {
        private static readonly byte[] s_Key =
        {
            0xE0, 0x87, 0x89, 0xF2, 0x6E, 0xDD, 0x4F, 0x90, 0x72, 0x50, 0x86, 0x5F, 0xFE, 0x3B, 0x5C, 0x30,
            0xD5, 0xB4, 0xEE, 0x95, 0x3B, 0xBF, 0x93, 0x64, 0xD9, 0xCE, 0x8C, 0x24, 0x1C, 0x7B, 0xDE, 0xC1
        };

        public string Encrypto(string source)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Key = s_Key;
                aes.GenerateIV();
                using (MemoryStream output = new MemoryStream())
                {
                    output.Write(aes.IV, 0, aes.IV.Length);
                    using (CryptoStream crypto = new CryptoStream(output, aes.CreateEncryptor(), CryptoStreamMode.Write))
                    {
                        byte[] plain = Encoding.UTF8.GetBytes(source);
                        crypto.Write(plain, 0, plain.Length);
                    }
                    return Convert.ToBase64String(output.ToArray());
                }
            }
        }

        // Empty text stays empty, so an empty file loads as an empty document.
        public string Decrypto(string source)
        {
            if (source.Length == 0)
            {
                return string.Empty;
            }
            byte[] data = Convert.FromBase64String(source);
            using (Aes aes = Aes.Create())
            {
                byte[] iv = new byte[aes.BlockSize / 8];
                Array.Copy(data, iv, iv.Length);
                aes.Key = s_Key;
                aes.IV = iv;
                byte[] plain = aes.CreateDecryptor().TransformFinalBlock(data, iv.Length, data.Length - iv.Length);
                return Encoding.UTF8.GetString(plain);
            }
        }
    }
}
