-- TempCentre database schema: applied by SQLiteHelper.CreateConn when the database file does not exist yet.

CREATE TABLE IF NOT EXISTS OperationLog (
    OperationLogID TEXT PRIMARY KEY,
    OperateTime DATETIME,
    Action TEXT,
    UserName TEXT,
    FullName TEXT,
    Detail TEXT,
    LogType INTEGER
);

CREATE TABLE IF NOT EXISTS UserInfo (
    Userid TEXT PRIMARY KEY,
    Account TEXT,
    UserName TEXT,
    FullName TEXT,
    Description TEXT,
    Pwd TEXT,
    Disabled INTEGER,
    Locked INTEGER,
    RoleId INTEGER,
    LastPwdChangedTime DATETIME,
    Position TEXT,
    Remark TEXT,
    IsDisplay INTEGER
);

CREATE TABLE IF NOT EXISTS UserRight (
    UserRightID TEXT PRIMARY KEY,
    UserName TEXT,
    Right TEXT
);

CREATE TABLE IF NOT EXISTS UserProfile (
    UserProfileID TEXT PRIMARY KEY,
    UserID TEXT,
    Logo BLOB,
    ContactInfo TEXT,
    IsReportTitle INTEGER,
    DefaultPath TEXT,
    IsGlobal INTEGER,
    IsShowHeader INTEGER,
    TempUnit TEXT,
    Sensor1CurveRGB TEXT,
    Sensor1CurveLinear TEXT,
    Sensor2CurveRGB TEXT,
    Sensor2CurveLinear TEXT,
    Sensor1AlarmLineRGB TEXT,
    Sensor1AlarmLineLinear TEXT,
    Sensor2AlarmLineRGB TEXT,
    Sensor2AlarmLineLinear TEXT,
    Sensor1IdealRangeRGB TEXT,
    Sensor2IdealRangeRGB TEXT,
    IsShowAlarmLimit INTEGER,
    IsShowAlarmLimitLabel INTEGER,
    IsShowMark INTEGER,
    IsFillIdealRange INTEGER,
    DateTimeFormator TEXT,
    IsDatalist INTEGER,
    symbol TEXT,
    Remark TEXT,
    DefaultLanguage TEXT,
    DefaultTimeZone TEXT,
    DefaultPdfDateFormat TEXT
);
