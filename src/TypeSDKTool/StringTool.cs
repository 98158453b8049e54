/*
 * Provides static string helpers for SDK requests: percent-encoding and MD5 hex digests.
 */
using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;

namespace TypeSDKTool
{
	public class StringTool
	{
		public StringTool()
		{
		}
	
		public static string UrlEncode(string str)
		{
			StringBuilder sb = new StringBuilder();
			byte[] byStr = System.Text.Encoding.UTF8.GetBytes(str);
			for (int i = 0; i < byStr.Length; i++)
			{
			// Every UTF-8 byte is escaped, letters included, in lowercase hex: "A" gives "%41",
			// "é" gives "%c3%a9".
			sb.Append(@"%" + Convert.ToString(byStr[i], 16).PadLeft(2, '0'));
			}
			return (sb.ToString());
		}
	
		public static string MD5StringByString(string _in_string)
		{
            MD5 md5 = MD5.Create();
            // ASCII encoding turns non-ASCII characters into '?' before hashing; the result is 32
            // uppercase hex characters.
            byte[] srcBytes = System.Text.Encoding.ASCII.GetBytes(_in_string);
            byte[] hash = md5.ComputeHash(srcBytes);
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < hash.Length; i++)
            {
                sb.Append(hash[i].ToString("X2"));
            }
            return sb.ToString();
		}
	
	}
}
