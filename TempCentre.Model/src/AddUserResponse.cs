/*
 * Response with no members of its own; its outcome comes entirely from BaseResponse.
 */
namespace TempCentre.Model
{
    public class AddUserResponse : BaseResponse
    {
    }
}
