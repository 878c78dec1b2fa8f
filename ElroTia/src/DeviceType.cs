namespace ElroTia
{
    /// <summary>
    /// 设备型号: the logger models. Each value is the model's id (DeviceID), the hundreds being the family
    /// (1 ITAG, 2 Tempod, 3 ELog/Alpha) and the rest the low byte of the model code the logger reports
    /// (QModel "0205" = 205). The ids are stored in the database (Device.DeviceID), so they must not change.
    /// </summary>
    public enum DeviceType
    {
        ITAGPDF = 100,
        ITAG3 = 101,
        ITAG3Pro = 102,
        /// <summary>Newer ITAG3 Pro firmware (new status table); handled by ITAG3Pro.</summary>
        ITAG3Pro2 = 103,
        /// <summary>Newer ITAG3 firmware (new status table); handled by ITAG3.</summary>
        ITAG32 = 104,
        ITAG4 = 105,
        ITAG4TH = 106,
        ITAG4BIO = 107,
        ITAG4SP = 108,

        TempodM1 = 200,
        TempodMP = 202,
        TempodMP_X = 203,
        TempodMP_1 = 204,
        Tempod20B = 205,
        Tempod50XB = 206,
        Tempod100XB = 207,
        Tempod200XB = 208,
        /// <summary>No handler (GetDeviceInstance gives null).</summary>
        TempodS2 = 209,
        TempodS = 210,
        TempodSP2 = 211,
        TempodSP = 212,
        Tempod90S = 213,
        /// <summary>No handler (GetDeviceInstance gives null).</summary>
        TempodSP1 = 214,
        Tempod30 = 215,
        Tempod50X = 216,
        Tempod100X = 217,
        Tempod200X = 218,

        ELogTk = 300,
        ELogTI = 301,
        /// <summary>No handler (GetDeviceInstance gives null).</summary>
        ELogTE = 302,
        AlphaTD80 = 305,
        AlphaT30 = 306,
        AlphaTH30 = 307,
        AlphaT50X = 308,
        AlphaTUX = 309,
        AlphaTD80S = 310,

        /// <summary>No handler (GetDeviceInstance gives null).</summary>
        EE186T = 400,
        /// <summary>No handler (GetDeviceInstance gives null).</summary>
        EE186TA = 401,
        /// <summary>No handler (GetDeviceInstance gives null).</summary>
        EE920 = 402
    }
}
