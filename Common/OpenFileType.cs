namespace DordaRelCommon
{
    /// <summary>
    /// 打开文件类型: what an open dialog is for (Common.SetDefaultPathForOpenFileDialog).
    /// </summary>
    public enum OpenFileType
    {
        /// <summary>Not said (.tps or .pdf records).</summary>
        Unknown,
    }
}
