namespace DordaRelCommon
{
    /// <summary>
    /// The program's state under the shared helpers' name (DordaRelCommon.GlobalCommon.GlobalProfile): the
    /// signed-in user's profile, TempCentre.DeviceManage.GlobalCommon.GlobalProfile. It lives in the
    /// program, not in the shared helpers, because it reads the program's state.
    /// </summary>
    public static class GlobalCommon
    {
        public static TempCentre.Model.UserProfile GlobalProfile
        {
            get { return global::TempCentre.DeviceManage.GlobalCommon.GlobalProfile; }
        }
    }
}
