namespace DordaRelCommon
{
    /// <summary>
    /// 重复记录对话框的结果: what to do with a record whose serial and trip number are already stored.
    /// </summary>
    public enum TempCentreMessageBoxType
    {
        /// <summary>No record of that name is stored yet (or OK was pressed): save it as it is.</summary>
        TempMessageBoxOK = 0,
        /// <summary>Leave the stored record and do not import this one.</summary>
        TempMessageBoxSkip = 1,
        /// <summary>Import the file's record as another copy, under a new trip number (first button).</summary>
        FirstButtonAnother = 2,
        /// <summary>Import over the stored record (third button).</summary>
        Three = 3,
        /// <summary>Save the record read from the logger as a new record.</summary>
        SaveNew = 4,
        /// <summary>Update the stored record, keeping its trip number.</summary>
        Updata = 5,
        /// <summary>Overwrite the stored record.</summary>
        Overlap = 6,
    }
}
