/*
 * Encrypts text with DES into an uppercase hex string and decrypts such hex back to text. The key
 * and IV are the same eight ASCII bytes, taken from the MD5 hex digest of a key string. The
 * one-argument overloads read that key string from the "DESKey" app setting, so both directions
 * must see the same setting.
 */
using System;
using System.Configuration;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.Web.Security;

using System.Security;

namespace Common
{
    public class DESEncrypt
    {
        public DESEncrypt()
        { 
        
        }

        public static string Encrypt(string Text)
        { 
             return Encrypt(Text, ConfigurationManager.AppSettings["DESKey"]);
        }

        public static string Encrypt(string Text,string sKey)
        {
            DESCryptoServiceProvider des = new DESCryptoServiceProvider();
            byte[] inputByteArray;
            inputByteArray=Encoding.Default.GetBytes(Text);
            des.Key = ASCIIEncoding.ASCII.GetBytes(FormsAuthentication.HashPasswordForStoringInConfigFile(sKey, "md5").Substring(0, 8));
            des.IV = ASCIIEncoding.ASCII.GetBytes(FormsAuthentication.HashPasswordForStoringInConfigFile(sKey, "md5").Substring(0, 8));
            System.IO.MemoryStream ms = new System.IO.MemoryStream();
            CryptoStream cs = new CryptoStream(ms, des.CreateEncryptor(), CryptoStreamMode.Write);
            cs.Write(inputByteArray, 0, inputByteArray.Length);
            // Writes the padded final block; without this, the last block would be missing from
            // ms.
            cs.FlushFinalBlock(); 
            StringBuilder ret = new StringBuilder();
            foreach (byte b in ms.ToArray())
            {
                // Each byte becomes two hex digits, e.g. 10 gives "0A", so the output is twice the
                // ciphertext length.
                ret.AppendFormat("{0:X2}", b);
            }
           
            return ret.ToString();
        }


        public static string Decrypt(string Text)
        {
            return Decrypt(Text, ConfigurationManager.AppSettings["DESKey"]);
        }

        public static string Decrypt(string Text, string sKey)
        {
            DESCryptoServiceProvider des = new DESCryptoServiceProvider();   
            int len; 
            // Each pair of hex digits becomes one byte, e.g. "0A1F" gives 10 and 31; an odd last
            // character is dropped.
            len = Text.Length / 2;
            byte[] inputByteArray = new byte[len];   
            int x,i;
            for (x = 0; x < len; x++)
            {
                i = Convert.ToInt32(Text.Substring(x * 2, 2), 16);
                inputByteArray[x] = (byte)i;           
            }  
            // This must derive the same key and IV as Encrypt, or decryption fails.
            des.Key = ASCIIEncoding.ASCII.GetBytes(FormsAuthentication.HashPasswordForStoringInConfigFile(sKey, "md5").Substring(0, 8));
            des.IV = ASCIIEncoding.ASCII.GetBytes(FormsAuthentication.HashPasswordForStoringInConfigFile(sKey, "md5").Substring(0, 8));
            System.IO.MemoryStream ms = new System.IO.MemoryStream();
            CryptoStream cs = new CryptoStream(ms, des.CreateDecryptor(), CryptoStreamMode.Write);
            cs.Write(inputByteArray, 0, inputByteArray.Length); 
            cs.FlushFinalBlock();  
            // Encoding.Default mirrors Encrypt.
            return Encoding.Default.GetString(ms.ToArray()); 
        }
    }
}
