namespace DordaRelCommon
{
    /// <summary>
    /// 保存文件类型: what a save dialog is for (Common.SetDefaultPathForSaveFileDialog).
    /// </summary>
    public enum SavingFileType
    {
        /// <summary>Not said.</summary>
        Unknown,
        /// <summary>Records saved or exported from the database.</summary>
        TPS,
        /// <summary>A report or record saved from the record view.</summary>
        readAndWrite,
    }
}
