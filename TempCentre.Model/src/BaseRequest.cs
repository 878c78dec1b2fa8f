namespace TempCentre.Model
{
    /// <summary>
    /// 基本请求实体
    /// </summary>
    public abstract class BaseRequest
    {
    }
}
