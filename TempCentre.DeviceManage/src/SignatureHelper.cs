using System.Security.Cryptography;
using System.Text;

namespace TempCentre.DeviceManage
{
    /// <summary>
    /// Signs the logger data of a .tps file so that a file changed outside the program is refused on
    /// import ("UnauthorizedTps"): an HMAC-SHA256 over the data, keyed with a key derived from a fixed
    /// application string.
    /// </summary>
    public static class SignatureHelper
    {
        private static readonly byte[] Key = SHA256.HashData(Encoding.UTF8.GetBytes("TempCentre.DeviceManage/.tps data signature"));

        /// <summary>A DataSignature holding data and its signature.</summary>
        public static DataSignature CreateSignature(byte[] data)
        {
            DataSignature signature = new DataSignature();
            signature.Data = data;
            signature.Signature = HMACSHA256.HashData(Key, data ?? new byte[0]);
            return signature;
        }

        /// <summary>True when the signature matches the data; false for a missing or changed one.</summary>
        public static bool VerifySignature(DataSignature signature)
        {
            if (signature == null || signature.Data == null || signature.Signature == null)
                return false;
            byte[] expected = HMACSHA256.HashData(Key, signature.Data);
            return CryptographicOperations.FixedTimeEquals(expected, signature.Signature);
        }
    }
}
