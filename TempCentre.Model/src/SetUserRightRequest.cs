/*
 * Request that pairs a UserInfo with an array of right strings and the acting account.
 */
namespace TempCentre.Model
{
    public class SetUserRightRequest : BaseRequest
    {
        public string CurrentUserAccount { get; set; }

        public UserInfo User { get; set; }

        public string[] Rights { get; set; }
    }
}
