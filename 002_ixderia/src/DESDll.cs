/*
 * Encrypts or decrypts a string with DES through ende, using the ASCII bytes of the given key as
 * both the DES key and the IV. Encryption takes UTF-8 text and returns Base64, and decryption
 * takes Base64 and returns UTF-8 text. The other members do no cryptography.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;

namespace ixderia
{
    [Guid("A6BCD401-E8C3-4AC6-8E98-D57999290E60")]
    public class DESDll : IEncryption
    {
        public DESDll() { }
        public string Helloworld(string aName)
        {

            return aName + " 권자리!";
        }

        public static string EchoString(string eString)
        {
            return eString;
        }

        /// <summary>
        /// The key argument is not kept; Key is set only when ende runs.
        /// </summary>
        public DESDll(string key) { }

        private byte[] Key { get; set; }

        /// 암복호화 실행 함수
        public string ende(string type_, string key, string input)
        {
            // DES takes exactly 8 key bytes and an 8-byte IV, so the key must be 8 ASCII
            // characters. The initializer below sets both before the try, so a wrong length throws
            // to the caller instead of returning an empty string.
            this.Key = Encoding.ASCII.GetBytes(key);
            DesType type = DesType.Encrypt;
            // Only the exact, case-sensitive "en" selects encryption; every other value decrypts,
            // and a null type_ throws.
            if (type_.Equals("en"))
            {
                type = DesType.Encrypt;
            }
            else
            {
                type = DesType.Decrypt;
            }
            DESCryptoServiceProvider descsp = new DESCryptoServiceProvider()
            {
                Key = this.Key,
                IV = this.Key
            };
            MemoryStream ms = new MemoryStream();
            try
            {
                var ct = new
                {
                    transform = type.Equals(DesType.Encrypt) ? descsp.CreateEncryptor() : descsp.CreateDecryptor(),
                    data = type.Equals(DesType.Encrypt) ? Encoding.UTF8.GetBytes(input.ToCharArray()) : Convert.FromBase64String(input)
                };

                CryptoStream cs = new CryptoStream(ms, ct.transform, CryptoStreamMode.Write);
                cs.Write(ct.data, 0, ct.data.Length);
                // FlushFinalBlock writes the padded last block. With the default PKCS7 padding, a
                // 5-byte input becomes one 8-byte block, which encodes as 12 Base64 characters.
                cs.FlushFinalBlock();
            }
            catch (Exception ex)
            {
                // Bad Base64, a wrong key on decryption and padding errors all land here and yield
                // an empty string.
                Util.InfoMsg("", ex.Message);
                return "";
            }
            if (type.Equals(DesType.Encrypt))
                return Convert.ToBase64String(ms.ToArray());
            else
                return Encoding.UTF8.GetString(ms.ToArray());
        }
    }
}
