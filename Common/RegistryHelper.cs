using System;
using Microsoft.Win32;

namespace DordaRelCommon
{
    /// <summary>
    /// 注册表帮助类 (Windows only: elsewhere Microsoft.Win32.Registry throws PlatformNotSupportedException).
    /// </summary>
    public class RegistryHelper
    {
        /// <summary>
        /// 写注册表值: the string value name = value under root\subKeyPath; the key is made when missing.
        /// </summary>
        public static void SetRegistryValue(WRegisterRootKeyType root, string subKeyPath, string name, string value)
        {
            using (RegistryKey rootKey = OpenRoot(root))
            using (RegistryKey key = rootKey.CreateSubKey(subKeyPath ?? string.Empty))
            {
                if (key == null)
                    throw new InvalidOperationException(string.Format("The registry key {0} can't be written.", subKeyPath));
                key.SetValue(name, value ?? string.Empty, RegistryValueKind.String);
            }
        }

        /// <summary>
        /// 读注册表值: the value name under root\subKeyPath as text; null when the key or the value is missing.
        /// </summary>
        public static string GetRegistryValue(WRegisterRootKeyType root, string subKeyPath, string name)
        {
            using (RegistryKey rootKey = OpenRoot(root))
            using (RegistryKey key = rootKey.OpenSubKey(subKeyPath ?? string.Empty))
            {
                object value = key == null ? null : key.GetValue(name);
                return value == null ? null : value.ToString();
            }
        }

        private static RegistryKey OpenRoot(WRegisterRootKeyType root)
        {
            switch (root)
            {
                case WRegisterRootKeyType.Users:
                    return RegistryKey.OpenBaseKey(RegistryHive.Users, RegistryView.Default);
                default:
                    throw new ArgumentOutOfRangeException("root");
            }
        }
    }
}
