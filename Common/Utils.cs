using System;
using System.Security.Cryptography;
using System.Text;

namespace DordaRelCommon
{
    /// <summary>
    /// 通用工具
    /// </summary>
    public class Utils
    {
        /// <summary>
        /// 用户密码的MD5 (32 lower-case hex digits of the UTF-8 bytes)
        /// </summary>
        public static string UserMd5(string str)
        {
            using (MD5 md5 = MD5.Create())
            {
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(str ?? string.Empty));
                StringBuilder sb = new StringBuilder();
                foreach (byte b in hash)
                    sb.Append(b.ToString("x2"));
                return sb.ToString();
            }
        }
    }
}

namespace TempSenCommon
{
    /// <summary>
    /// The same helpers under the TempSenCommon name.
    /// </summary>
    public class Utils : DordaRelCommon.Utils
    {
    }
}
