namespace TempCentre.BLL
{
    /// <summary>
    /// 用户信息
    /// </summary>
    public class UserInfo
    {
        private readonly TempCentre.DAL.UserInfo dal = new TempCentre.DAL.UserInfo();
        public UserInfo()
        { }

        /// <summary>
        /// 是否存在该用户
        /// </summary>
        public bool Exists(string Userid)
        {
            return dal.Exists(Userid);
        }
    }
}
