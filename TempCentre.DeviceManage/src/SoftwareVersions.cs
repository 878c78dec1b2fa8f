namespace TempCentre.DeviceManage
{
    /// <summary>
    /// The program's edition (GlobalCommon.Versions): Pro has the 21 CFR Part 11 functions (users and
    /// rights, audit trail, inactivity lock), S has not. "Enable 21 CFR" stores 1 (Pro) in the registry
    /// value TempCentreVersions.
    /// </summary>
    public enum SoftwareVersions
    {
        S = 0,
        Pro = 1
    }
}
