namespace DordaRelCommon
{
    /// <summary>
    /// 注册表根键 for RegistryHelper.
    /// </summary>
    public enum WRegisterRootKeyType
    {
        /// <summary>HKEY_USERS.</summary>
        Users,
    }
}
