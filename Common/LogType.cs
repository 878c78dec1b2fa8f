namespace TempSenCommon
{
    /// <summary>
    /// 日志类型: the audit trail of the users' acts, and the system's own events. Searches use 2 for all types.
    /// </summary>
    public enum LogType
    {
        AuditTrial = 0,
        System = 1,
    }
}
