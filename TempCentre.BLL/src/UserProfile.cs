namespace TempCentre.BLL
{
    /// <summary>
    /// 用户配置: each user's preferences
    /// </summary>
    public class UserProfile
    {
        private readonly TempCentre.DAL.UserProfile dal = new TempCentre.DAL.UserProfile();
        public UserProfile()
        { }

        /// <summary>
        /// 获取用户的配置; null when the user has none
        /// </summary>
        public TempCentre.Model.UserProfile GetProfileByUserName(string userId)
        {
            return dal.GetModel(userId);
        }

        /// <summary>
        /// 更新配置
        /// </summary>
        public bool Update(TempCentre.Model.UserProfile model)
        {
            return dal.Update(model);
        }
    }
}
