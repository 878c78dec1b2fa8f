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

CREATE TABLE IF NOT EXISTS Device (
    ID TEXT PRIMARY KEY,
    SerialNum TEXT,
    TripNum TEXT,
    RecordName TEXT,
    DESCS TEXT,
    DeviceID INTEGER,
    FirmwareVersion TEXT,
    LoggerReader TEXT,
    Model TEXT,
    ProductName TEXT,
    AlarmMode INTEGER,
    CH2AlarmMode INTEGER,
    Battery NUMERIC,
    Memory NUMERIC,
    StopReason INTEGER,
    MsgStatus INTEGER,
    Remark TEXT
);

CREATE TABLE IF NOT EXISTS DigitalSignature (
    SignatureID TEXT PRIMARY KEY,
    SN TEXT,
    TN TEXT,
    UserID TEXT,
    UserName TEXT,
    FullName TEXT,
    MeaningDesc TEXT,
    SignTime DATETIME,
    MsgStatus INTEGER,
    Remark TEXT
);

CREATE TABLE IF NOT EXISTS ReportEditor (
    ReportID TEXT PRIMARY KEY,
    SN TEXT,
    TN TEXT,
    IsLogoExist BOOLEAN,
    ReportTitle TEXT,
    IsContactInfoChecked BOOLEAN,
    IsDeviceInfoChecked BOOLEAN,
    IsSummaryChecked BOOLEAN,
    Comments TEXT,
    Remark TEXT,
    MsgStatus INTEGER,
    Annot BLOB
);

CREATE TABLE IF NOT EXISTS AlarmConfig (
    AlarmConfigID TEXT PRIMARY KEY,
    SN TEXT,
    TN TEXT,
    TNEN TEXT,
    ProductName TEXT,
    AlarmMode TEXT,
    AlarmLevel TEXT,
    AlarmTemp TEXT,
    AlarmType TEXT,
    AlarmDelay TEXT,
    AlarmTotalTime TEXT,
    AlarmNumbers INTEGER,
    AlarmFirstTriggered TEXT,
    Sensor TEXT,
    IsAlarm TEXT,
    AlarmEnable INTEGER,
    MsgStatus INTEGER,
    Remark TEXT
);

CREATE TABLE IF NOT EXISTS LogConfig (
    LogConfigID TEXT PRIMARY KEY,
    SN TEXT,
    TN TEXT,
    ProductName TEXT,
    StartMode TEXT,
    LogInterval TEXT,
    LogCycle TEXT,
    StartDelay TEXT,
    LoggingMode TEXT,
    CurrentState TEXT,
    RepeatStartFlag INTEGER,
    Language INTEGER,
    PDFReportTitle TEXT,
    StartConditionTemp INTEGER,
    UnderTemperature TEXT,
    OverTemperature TEXT,
    StopButton INTEGER,
    Remark TEXT,
    MsgStatus INTEGER,
    AccessKeyOn INTEGER,
    AccessKeyLevel INTEGER
);

CREATE TABLE IF NOT EXISTS PointInfo (
    PointInfoID TEXT PRIMARY KEY,
    SN TEXT,
    TN TEXT,
    ProductName TEXT,
    TempUnit TEXT,
    AVGH TEXT,
    AVGTemp TEXT,
    HighestC TEXT,
    HighestH TEXT,
    LowestC TEXT,
    LowestH TEXT,
    MKT TEXT,
    TripLength TEXT,
    ErrorCodes TEXT,
    LoopNume INTEGER,
    CH2DataPoints INTEGER,
    StartTime DATETIME,
    EndTime DATETIME,
    FirstPoint DATETIME,
    ConfigTime DATETIME,
    Points BLOB,
    Ps BLOB,
    MsgStatus INTEGER,
    Remark TEXT
);

CREATE TABLE IF NOT EXISTS MarkList (
    MarkID TEXT PRIMARY KEY,
    SN TEXT,
    TN TEXT,
    MarkNume TEXT,
    MarkName TEXT,
    Sensor1MarkTemp TEXT,
    Sensor2MarkTemp TEXT,
    MarkTime TEXT,
    MarkUnit TEXT,
    MsgStatus INTEGER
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

CREATE TABLE IF NOT EXISTS UserMeanRelation (
    UserMeanRelationID TEXT PRIMARY KEY,
    UserName TEXT,
    MeaningId TEXT,
    Remark TEXT
);

CREATE TABLE IF NOT EXISTS ColumnConfiguration (
    ColumnConfigurationID TEXT PRIMARY KEY,
    ColumnName TEXT,
    UserID TEXT
);

CREATE TABLE IF NOT EXISTS FunctionalVersion (
    FunctionalVersionID TEXT PRIMARY KEY,
    Functional TEXT,
    ProductName TEXT,
    Model TEXT,
    Version TEXT
);

CREATE TABLE IF NOT EXISTS LocalConfig (
    LocalConfigID TEXT PRIMARY KEY,
    K TEXT,
    V TEXT
);

CREATE TABLE IF NOT EXISTS Meanings (
    MeaningsID TEXT PRIMARY KEY,
    "Desc" TEXT,
    Remark TEXT
);

CREATE TABLE IF NOT EXISTS Policy (
    PolicyID TEXT PRIMARY KEY,
    MinPwdSize INTEGER NOT NULL DEFAULT 0,
    InactivityTime INTEGER NOT NULL DEFAULT 0,
    PwdExpiredDay INTEGER NOT NULL DEFAULT 0,
    LockedTimes INTEGER NOT NULL DEFAULT 0,
    ProfileFolder TEXT,
    Remark TEXT
);

-- The single policy row: 0 turns a limit off.
INSERT INTO Policy (PolicyID, MinPwdSize, InactivityTime, PwdExpiredDay, LockedTimes, ProfileFolder, Remark)
VALUES ('1', 6, 0, 0, 0, '', 'Default policy');

-- The built-in accounts (GlobalCommon.UserTempSen, GlobalCommon.UserSystem) have no UserInfo row, so they stay out
-- of the user list; they get the rows every user has, keyed by the Userid LoginCheck gives them: every right, the
-- default profile, the default column choice.
INSERT INTO UserRight (UserRightID, UserName, Right) VALUES ('TempSen', 'TempSen', '0,1,2,3,4,5'), ('System', 'System', '0,1,2,3,4,5');
INSERT INTO UserProfile (UserProfileID, UserID, TempUnit) VALUES ('TempSen', 'TempSen', 'C'), ('System', 'System', 'C');
INSERT INTO ColumnConfiguration (ColumnConfigurationID, ColumnName, UserID) VALUES ('TempSen', '0,1,2,3,4,5,6', 'TempSen'), ('System', '0,1,2,3,4,5,6', 'System');

-- The record list of the database screen: one row a stored record.
CREATE VIEW IF NOT EXISTS HistoryRecordData AS
SELECT d.ID AS RecordNameID,
       d.SerialNum AS SerialNum,
       d.TripNum AS TripNum,
       d.RecordName AS RecordName,
       d.DESCS AS DESCS,
       datetime(p.StartTime) AS LogStartTime,
       d.Remark AS CreateTime,
       (SELECT count(1) FROM DigitalSignature s WHERE s.SN = d.SerialNum AND s.TN = d.TripNum) AS SignatureTimes,
       CASE
         WHEN EXISTS (SELECT 1 FROM AlarmConfig a WHERE a.SN = d.SerialNum AND a.TN = d.TripNum AND upper(a.IsAlarm) = 'ALARM') THEN 'Alarm'
         WHEN EXISTS (SELECT 1 FROM AlarmConfig a WHERE a.SN = d.SerialNum AND a.TN = d.TripNum) THEN 'OK'
         ELSE ''
       END AS AlarmStatus
FROM Device d
LEFT JOIN PointInfo p ON p.SN = d.SerialNum AND p.TN = d.TripNum;
