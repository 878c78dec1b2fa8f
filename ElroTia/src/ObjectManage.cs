/*
 * Static helpers find the attached HID device, connect to it and turn what it reports into data
 * the application can use. GetPIDVID stores the device's VID and PID as strings.
 * GetConnectedInfoFromDevice and GetModelFromDevice use that pair to pick an IDevice class and
 * connect, then switch on the device's QModel code to build either a ConnectedInfo record (name,
 * picture, status text and capability limits) or a single DeviceType. The connected IDevice is
 * kept in the shared static DeviceNew and reused while its Data is non-null; it is cleared only
 * when disconnectDevice returns true. GetDeviceInstance maps a DeviceType to a new ISuperDevice
 * kept in the static Tag, while GetProgress, GetUpdateStatus and DeviceUpdateWrite act on whatever
 * DeviceNew holds at the time of the call.
 */
using System;
using System.Collections.Generic;
using ElroTia;
using ElroTia.Properties;
using DordarelLibHid;
using System.Windows.Forms;
using UsbLibrary;
using DordaRelCommon;
using System.Diagnostics;
using System.Globalization;
using DordaRelCommon.Localization;

namespace ElroTia
{
    /// <summary>
    /// Every member is static, so DeviceNew, Tag, PID and VID are one set of values shared by all
    /// callers in the process. A call made for one purpose, such as ExistDevice, can disconnect and
    /// clear an instance that another method cached earlier.
    /// </summary>
    public class ObjectManage
    {
        /// <summary>
        /// Plain pass-through to _DeviceNew with no checks. A null value makes the next
        /// GetConnectedInfoFromDevice or GetModelFromDevice choose and connect a new instance from
        /// VID and PID. A non-null value whose Data is null triggers the same selection, and any
        /// other value is reused without reconnecting.
        /// </summary>
        public static DordarelLibHid.IDevice DeviceNew
        {
            get { return _DeviceNew; }
            set { _DeviceNew = value; }
        }
        /// <summary>
        /// Starts as a freshly constructed AlphaTD80Device rather than null, so DeviceNew is
        /// non-null before the first lookup. Whether the lookup methods then rebuild it depends on
        /// its Data.
        /// </summary>
        private static DordarelLibHid.IDevice _DeviceNew = new AlphaTD80Device();

        /// <summary>
        /// Backing field for Tag. GetDeviceInstance resets it to null before choosing a new object,
        /// and SetDevice overwrites it with any value, including null.
        /// </summary>
        private static ISuperDevice tag;
        /// <summary>
        /// Read-only view of the last ISuperDevice built by GetDeviceInstance or passed to
        /// SetDevice. Callers cannot assign it directly, so those two methods are its only writers.
        /// </summary>
        public static ISuperDevice Tag
        {
            get
            {
                return tag;
            }
        }

        public static object _lock = new object();
        /// <summary>
        /// Filled only by GetPIDVID from SpecifiedDevice.DevicePID. The lookup methods compare it
        /// as text against strings such as "773", so only an exact string match selects a class;
        /// any other text form of the same value selects nothing.
        /// </summary>
        public static string PID;
        /// <summary>
        /// Filled only by GetPIDVID, from the same device handle as PID. It is compared as text
        /// against "1003" and "1240" in the lookup methods, and any other value leaves DeviceNew
        /// unchanged there.
        /// </summary>
        public static string VID;

        /// <summary>
        /// Reports whether a matching HID device can be found within about five seconds. It first
        /// disconnects any cached DeviceNew, then polls SpecifiedDevice.FindSpecifiedDevice until a
        /// device comes back or the time runs out. Exceptions are swallowed, so the caller sees
        /// only the bool, which is true only if the assignment below was reached with a found
        /// device.
        /// </summary>
        public static bool ExistDevice()
        {
            bool b = false;
            try
            {
                HIDDevice h = null;

                // Releases the cached connection first. DeviceNew is set to null only when
                // disconnectDevice returns true; if it returns false, the old instance stays
                // cached and later lookups may reuse it.
                if (DeviceNew != null)
                    if (DeviceNew.disconnectDevice())
                        DeviceNew = null;

                // Measures the polling window. The loop checks it after each search attempt, so at
                // least one attempt is always made.
                Stopwatch sw = new Stopwatch();
                sw.Start();
                // Busy-waits with no pause between attempts, so searches run back to back until a
                // device appears or the time check breaks out.
                while (h == null)
                {
                    h = SpecifiedDevice.FindSpecifiedDevice();
                    // Elapsed.Seconds is the seconds component of the elapsed time, which equals
                    // the whole seconds elapsed during the first minute. At 4.8 s it is 4 and
                    // polling continues; at 5.1 s it is 5 and the loop breaks, with h still null
                    // if nothing was found.
                    if (!(sw.Elapsed.Seconds < 5))
                    {
                        break;
                    }
                }
                sw.Stop();
                // b is the only result value. It becomes true only when the last search returned a
                // device.
                if (h != null)
                    b = true;

                h.Dispose();
                // Forces a blocking collection of generations 0 through 2 right after the handle
                // is released; this runs on every call that gets this far.
                GC.Collect(2);
            }
            catch (Exception ex) { }
            // Returns false when the timeout passed without a device, or when an exception
            // occurred before a device was found.
            return b;
        }

        /// <summary>
        /// Stores the attached device's PID and VID as strings in the static fields for the
        /// parameterless overloads to use. The loop has no time limit, so the method returns only
        /// once FindSpecifiedDevice yields a device or something throws. Exceptions are swallowed
        /// and may leave one or both fields at their earlier values.
        /// </summary>
        public static void GetPIDVID()
        {
            try
            {
                SpecifiedDevice d=null;
                // Polls back to back with no pause or timeout. While no device is attached, this
                // loop keeps the calling thread busy.
                while (d == null)
                {
                    d=SpecifiedDevice.FindSpecifiedDevice();
                   
                }
                    // Both identifiers are read from the handle before it is disposed below, and
                    // kept as strings because the lookup tables compare them as text.
                    PID = d.DevicePID;
                    VID = d.DeviceVID;
                    // Releases the handle once the identifiers are copied. PID and VID keep their
                    // string references after disposal.
                    d.Dispose();   
                    GC.Collect(2);
                
            }
            catch (Exception ex) { }
        }

        /// <summary>
        /// Returns the cached device's Schedule value, or 0 when no device is cached or its Data is
        /// null. This lets a caller poll it without first checking the connection state.
        /// </summary>
        public static double GetProgress()
        {
            if (DeviceNew == null || DeviceNew.Data == null)
            {
                return 0;
            }
            // No clamping or scaling is applied; Schedule is passed straight through.
            return DeviceNew.Schedule;
        }

        /// <summary>
        /// Reports DeviceNew.isUpdateFirmwareCompleted, or false when no device is cached or its
        /// Data is null. A false result therefore does not distinguish an unfinished update from a
        /// missing device.
        /// </summary>
        public static bool GetUpdateStatus()
        {
            if (DeviceNew == null || DeviceNew.Data == null)
            {
                return false;
            }
            return DeviceNew.isUpdateFirmwareCompleted;
        }

        /// <summary>
        /// Builds a ConnectedInfo for the device identified by the VID/PID strings. When DeviceNew
        /// is missing or has no Data, a device class is chosen from the pair and
        /// connectDevice(true) is called; otherwise the cached instance is read as it is. The
        /// QModel code then selects product name, picture and capability settings, RunStatus
        /// becomes localized status text, and the device is optionally disconnected. Any exception
        /// returns null, while a failed connect returns an object holding only defaults.
        /// </summary>
        public static ConnectedInfo GetConnectedInfoFromDevice(string vID, string pID,bool isdisconnect)
        {
            // A new object on every call, so fields that a case does not assign keep the
            // ConnectedInfo defaults instead of values from an earlier device.
            ConnectedInfo obj = new ConnectedInfo();
            try
            {
                // Starts true so that a cached, already connected DeviceNew skips the connect step
                // and is read directly.
                bool flag = true;
                // DeviceNew begins non-null, so the Data check is what decides whether a fresh
                // instance is chosen and connected.
                if (DeviceNew == null || DeviceNew.Data == null)
                {

                    // Only VID "1003" and "1240" pick a class. With any other VID, or an unmatched
                    // PID under "1003", DeviceNew keeps its current value: a cached instance is
                    // reconnected, and a null one makes the connect call throw, which returns null
                    // through the catch.
                    if (vID == "1003")
                    {
                        // PID strings map to device classes. "773" and "778" both create
                        // AlphaTD80Device, and "45063" creates FakeDevice; that same PID later
                        // replaces the status text.
                        if (pID == "773")
                            DeviceNew = new AlphaTD80Device();
                         else if (pID == "775")
                            DeviceNew = new AlphaTH30Device();
                        else if (pID == "774")
                            DeviceNew = new AlphaT30Device();
                        else if (pID == "777")
                            DeviceNew = new AlphaTUXDevice();
                        else if (pID == "778")
                            DeviceNew = new AlphaTD80Device();
                        else if (pID == "259")
                            DeviceNew = new ITAG3Device();
                        else if (pID == "261")
                            DeviceNew = new ITAG4Device();
                        else if (pID == "262")
                            DeviceNew = new ITAG4THDevice();
                        else if (pID == "263")
                            DeviceNew = new ITAG4BIODevice();
                        else if (pID == "517")
                            DeviceNew = new Tempod30Device();
                        else if (pID == "45063")
                            DeviceNew = new FakeDevice();
                        else if (pID == "530")
                            DeviceNew = new TempodSpDevice();
                        else if (pID == "264")
                            DeviceNew = new ITAG4SPDevice();
                    }
                    // PDF
                    else if (vID == "1240")
                        DeviceNew = new DevicePDF();
                    // The connect result becomes flag. If it is false, every field assignment
                    // below is skipped and the returned object carries only defaults.
                    flag = DeviceNew.connectDevice(true);
                }

                // Only a device that just connected, or a cached one that skipped the connect, has
                // its fields copied and classified.
                if (flag)
                {
                    // The raw values are copied before the switch because later steps read them:
                    // FirmwareVersion for the version gate, and RunStatus and DataPoints for the
                    // status block.
                    obj.QModel = DeviceNew.QModel;
                    obj.SerialNumber = DeviceNew.SerialNumber;
                    // This count may be reset to 0 later for statuses 1 and 9 when the newer
                    // status numbering applies.
                    obj.DataPoints = DeviceNew.DataPoints;
                    obj.Battery = DeviceNew.Battery;
                    // Copied here and also used after the switch to choose the localized status
                    // text.
                    obj.RunStatus = DeviceNew.RunStatus;
                    obj.FirmwareVersion = DeviceNew.FirmwareVersion;
                    // Overwrites the raw firmware value with the formatted string from
                    // CommTools.GetFirmVerString. The 0202 and 0203 cases parse this formatted
                    // form, not the raw one.
                    obj.FirmwareVersion = CommTools.GetFirmVerString(obj.FirmwareVersion);
                    // The calibration fields are copied unchanged for every model. The
                    // IsCalibration flag set per case below is a separate value.
                    obj.CalibrationDate = DeviceNew.CalibrationDate;
                    obj.IsOpenCalibration = DeviceNew.IsOpenCalibration;
                    obj.CalibrationValidPeriod = DeviceNew.CalibrationValidPeriod;
                    obj.IsOriginalCalibration = DeviceNew.IsOriginalCalibration;
                    // Filled only by cases 0202 and 0203; every other case leaves it at 0 and
                    // never reads it.
                    double versionTag = 0;
                    // QModel is matched as an exact, case-sensitive string, so "030A" matches but
                    // "030a" would not. An unlisted code sets no product fields, leaving DeviceID,
                    // ProductName, deviceType and the limits at their defaults, while the status
                    // text below is still computed.
                    switch (obj.QModel)
                    {
                        #region ITAG-PDF
                        // Neither 0100 nor 0101-0104 assigns IsHumidity, IsSetLanguage, the alarm
                        // and start delays, the interval fields, the temperature limits or
                        // MutiAlarmEnable, so those keep ConnectedInfo defaults. Here
                        // isNewDeviceStatus is false, which sends RunStatus through the older
                        // status table below.
                        case "0100":
                            obj.DeviceID = (int)DeviceType.ITAGPDF;
                            obj.ProductName = "ITAG-PDF";
                            obj.ProdPic = "";
                            obj.PIProdPic = Resources.D_ITAG3Pro;
                            obj.deviceType = DeviceType.ITAGPDF;
                            obj.BatteryEnable = false;
                            // Half the PIMemory used by the 0101 to 0104 entries, which all set
                            // 7200.
                            obj.PIMemory = 3600;
                            obj.isNewDeviceStatus = false;
                            obj.DeviceNameType = 0;
                            obj.PiPdfEnalbe = false;
                            obj.IsRepeatStart = false;
                            obj.IsRunMode = false;
                            obj.IsStartConditionTemp = false;
                            obj.IsCalibration = false;
                            obj.IsDisableButtonStop = false;
                            break;
                        #endregion
                        #region ITAG3
                        // Like 0100 but with the D_ITAG3 picture and PIMemory 7200. It still uses
                        // the older status table and keeps PDF disabled.
                        case "0101":
                            obj.DeviceID = (int)DeviceType.ITAG3;
                            obj.ProductName = "ITAG3";
                            obj.ProdPic = "";
                            obj.PIProdPic = Resources.D_ITAG3;
                            obj.deviceType = DeviceType.ITAG3;
                            obj.BatteryEnable = false;
                            obj.PIMemory = 7200;
                            obj.isNewDeviceStatus = false;
                            obj.DeviceNameType = 0;
                            obj.PiPdfEnalbe = false;
                            obj.IsRepeatStart = false;
                            obj.IsRunMode = false;
                            obj.IsStartConditionTemp = false;
                            obj.IsCalibration = false;
                            obj.IsDisableButtonStop = false;
                            break;
                        // DeviceID is ITAG3Pro while deviceType is ITAG3. GetDeviceInstance maps
                        // both ITAG3 and ITAG3Pro to the ITAGPDF class, so either value yields the
                        // same object type there. Compared with 0101, only the ID, name, picture
                        // and PiPdfEnalbe differ.
                        case "0102":
                            obj.DeviceID = (int)DeviceType.ITAG3Pro;
                            obj.ProductName = "ITAG3 Pro";
                            obj.ProdPic = "";
                            obj.PIProdPic = Resources.D_ITAG3Pro;
                            obj.deviceType = DeviceType.ITAG3;
                            obj.BatteryEnable = false;
                            obj.PIMemory = 7200;
                            obj.isNewDeviceStatus = false;
                            obj.DeviceNameType = 0;
                            obj.PiPdfEnalbe = true;
                            obj.IsRepeatStart = false;
                            obj.IsRunMode = false;
                            obj.IsStartConditionTemp = false;
                            obj.IsCalibration = false;
                            obj.IsDisableButtonStop = false;
                            break;
                        // deviceType ITAG3Pro2 makes GetDeviceInstance build an ITAG3Pro object.
                        // Unlike 0102, isNewDeviceStatus is true, which switches to the ten-value
                        // status table below.
                        case "0103":
                            obj.DeviceID = (int)DeviceType.ITAG3Pro2;
                            obj.ProductName = "ITAG3 Pro";
                            obj.ProdPic = "";
                            obj.PIProdPic = Resources.D_ITAG3Pro;
                            obj.deviceType = DeviceType.ITAG3Pro2;
                            obj.BatteryEnable = false;
                            obj.PIMemory = 7200;
                            obj.isNewDeviceStatus = true;
                            obj.DeviceNameType = 0;
                            obj.PiPdfEnalbe = true;
                            obj.IsRepeatStart = false;
                            obj.IsRunMode = false;
                            obj.IsStartConditionTemp = false;
                            obj.IsCalibration = false;
                            obj.IsDisableButtonStop = false;
                            break;
                        // Counterpart of 0101 under the newer status table, with PDF disabled. Its
                        // deviceType is ITAG32, which GetDeviceInstance maps to the ITAG3 class.
                        case "0104":
                            obj.DeviceID = (int)DeviceType.ITAG32;
                            obj.ProductName = "ITAG3";
                            obj.ProdPic = "";
                            obj.PIProdPic = Resources.D_ITAG3;
                            obj.deviceType = DeviceType.ITAG32;
                            obj.BatteryEnable = false;
                            obj.PIMemory = 7200;
                            obj.isNewDeviceStatus = true;
                            obj.DeviceNameType = 0;
                            obj.PiPdfEnalbe = false;
                            obj.IsRepeatStart = false;
                            obj.IsRunMode = false;
                            obj.IsStartConditionTemp = false;
                            obj.IsCalibration = false;
                            obj.IsDisableButtonStop = false;
                            break;
                        #endregion
                        #region ITAG4
                        // First case that sets PdfLanguages, IsSetLanguage and IsSetPDFReportTitle
                        // and fills the delay, interval and temperature-limit fields.
                        // IsDisableButtonStop is true and MutiAlarmEnable is false.
                        case "0105":
                            obj.DeviceID = (int)DeviceType.ITAG4;
                            obj.ProductName = "ITAG4";
                            obj.ProdPic = "";
                            // A new two-element array is created on each call, so changing it in
                            // one result does not affect later results.
                            obj.PdfLanguages = new string[] { "00", "01" };
                            obj.PIProdPic = Resources.ITAG4;
                            obj.deviceType = DeviceType.ITAG4;
                            obj.BatteryEnable = false;
                            obj.PIMemory = 7200;
                            obj.isNewDeviceStatus = true;
                            obj.DeviceNameType = 1;
                            obj.PiPdfEnalbe = true;
                            obj.IsHumidity = false;
                            obj.IsSetLanguage = true;
                            obj.IsSetPDFReportTitle = true;
                            obj.MaxAlarmDelay = 86400;
                            obj.MaxStartDelay = 14400;
                            // PiAlarmInterval is -1 here and in every case with an 86400
                            // MaxAlarmDelay, while every case with 36000 uses 900.
                            obj.PiAlarmInterval = -1;
                            obj.PiMaxInterval = 7200;
                            obj.PiMixInterval = 60;
                            obj.PITemperatureMaxMeasurement = 70;
                            obj.PITemperatureMinMeasurement = -30;
                            obj.MutiAlarmEnable = false;
                            obj.IsDisableButtonStop = true;
                            obj.IsRepeatStart = false;
                            obj.IsRunMode = false;
                            obj.IsStartConditionTemp = false;
                            obj.IsCalibration = false;
                            break;
                        // The only ITAG4-family entry with IsHumidity true. It also sets humidity
                        // limits of 0 to 100 and PIMemory 14400; the other limits match 0105.
                        case "0106":
                            obj.DeviceID = (int)DeviceType.ITAG4TH;
                            obj.ProductName = "ITAG4 TH";
                            obj.ProdPic = "";
                            obj.PdfLanguages = new string[] { "00", "01" };
                            obj.PIProdPic = Resources.ITAG4TH;
                            obj.deviceType = DeviceType.ITAG4TH;
                            obj.BatteryEnable = false;
                            obj.PIMemory = 14400;
                            obj.isNewDeviceStatus = true;
                            obj.DeviceNameType = 1;
                            obj.PiPdfEnalbe = true;
                            obj.IsHumidity = true;
                            obj.IsSetLanguage = true;
                            obj.IsSetPDFReportTitle = true;
                            obj.MaxAlarmDelay = 86400;
                            obj.MaxStartDelay = 14400;
                            obj.PiAlarmInterval = -1;
                            obj.PiMaxInterval = 7200;
                            obj.PiMixInterval = 60;
                            obj.PITemperatureMaxMeasurement = 70;
                            obj.PITemperatureMinMeasurement = -30;
                            obj.PIHumidityMinMeasurement = 0;
                            obj.PIHumidityMaxMeasurement = 100;
                            obj.MutiAlarmEnable = false;
                            obj.IsDisableButtonStop = true;
                            obj.IsRepeatStart = false;
                            obj.IsRunMode = false;
                            obj.IsStartConditionTemp = false;
                            obj.IsCalibration = false;
                            break;
                        // Same settings as 0105 apart from ID, name, picture, PIMemory 14400 and
                        // MutiAlarmEnable true.
                        case "0107":
                            obj.DeviceID = (int)DeviceType.ITAG4BIO;
                            obj.ProductName = "ITAG4 BIO";
                            obj.ProdPic = "";
                            obj.PdfLanguages = new string[] { "00", "01" };
                            obj.PIProdPic = Resources.ITAG4Bio;
                            obj.deviceType = DeviceType.ITAG4BIO;
                            obj.BatteryEnable = false;
                            obj.PIMemory = 14400;
                            obj.isNewDeviceStatus = true;
                            obj.DeviceNameType = 1;
                            obj.PiPdfEnalbe = true;
                            obj.IsHumidity = false;
                            obj.IsSetLanguage = true;
                            obj.IsSetPDFReportTitle = true;
                            obj.MaxAlarmDelay = 86400;
                            obj.MaxStartDelay = 14400;
                            obj.PiAlarmInterval = -1;
                            obj.PiMaxInterval = 7200;
                            obj.PiMixInterval = 60;
                            obj.PITemperatureMaxMeasurement = 70;
                            obj.PITemperatureMinMeasurement = -30;
                            obj.MutiAlarmEnable = true;
                            obj.IsDisableButtonStop = true;
                            obj.IsRepeatStart = false;
                            obj.IsRunMode = false;
                            obj.IsStartConditionTemp = false;
                            obj.IsCalibration = false;
                            break;
                        #endregion
                        #region Tempod M1
                        // Codes 0200 to 0204 share the older status table and the 36000/960/900/10
                        // delay and interval values. This case does not assign IsRepeatStart,
                        // IsRunMode or IsStartConditionTemp, so those keep their defaults, and
                        // PiPdfEnalbe is false.
                        case "0200":
                            obj.DeviceID = (int)DeviceType.TempodM1;
                            obj.ProductName = "Tempod M1";
                            obj.ProdPic = "";
                            obj.deviceType = DeviceType.TempodM1;
                            obj.BatteryEnable = false;
                            obj.isNewDeviceStatus = false;
                            obj.PIMemory = 28800;
                            obj.PIProdPic = Resources.D_Tempod_M1;
                            obj.DeviceNameType = 2;
                            obj.IsHumidity = false;
                            obj.IsSetLanguage = false;
                            obj.IsSetPDFReportTitle = false;
                            obj.MaxAlarmDelay = 36000;
                            obj.MaxStartDelay = 960;
                            obj.PiAlarmInterval = 900;
                            obj.PiMaxInterval = 7200;
                            obj.PiMixInterval = 10;
                            obj.PiPdfEnalbe = false;
                            obj.PITemperatureMaxMeasurement = 70;
                            obj.PITemperatureMinMeasurement = -30;
                            obj.MutiAlarmEnable = false;
                            obj.IsCalibration = false;
                            obj.IsDisableButtonStop = false;
                            break;
                        // The one setting here that depends on the device itself is
                        // IsStartConditionTemp, which follows the firmware version parsed below.
                        // PDF and multiple alarms are enabled, unlike 0200.
                        case "0202":
                            obj.DeviceID = (int)DeviceType.TempodMP;
                            obj.ProductName = "Tempod MP";
                            obj.ProdPic = "";
                            obj.PIProdPic = Resources.D_Tempod_MP;
                            obj.deviceType = DeviceType.TempodMP;
                            obj.BatteryEnable = false;
                            obj.isNewDeviceStatus = false;
                            obj.PIMemory = 28800;
                            obj.DeviceNameType = 2;
                            obj.PiPdfEnalbe = true;
                            obj.IsHumidity = false;
                            obj.IsSetLanguage = false;
                            obj.IsSetPDFReportTitle = false;
                            obj.MaxAlarmDelay = 36000;
                            obj.MaxStartDelay = 960;
                            obj.PiAlarmInterval = 900;
                            obj.PiMaxInterval = 7200;
                            obj.PiMixInterval = 10;
                            obj.PITemperatureMaxMeasurement = 70;
                            obj.PITemperatureMinMeasurement = -30;
                            obj.MutiAlarmEnable = true;
                            obj.IsRepeatStart = false;
                            obj.IsRunMode = false;
                            obj.IsDisableButtonStop = false;
                            // Drops the first character of the formatted version and parses the
                            // rest with the invariant culture, so '.' is the decimal separator. A
                            // remainder of "1.7" gives 1.7, and "1.5" gives 1.5. A null version, a
                            // one-character version or a non-numeric remainder throws, and the
                            // whole method then returns null.
                            versionTag = Convert.ToDouble(obj.FirmwareVersion.Substring(1), CultureInfo.InvariantCulture); ;
                            // With versionTag 1.7 the threshold is met and the temperature start
                            // condition is enabled; with 1.5 it is not. Exactly 1.6 counts as
                            // enabled.
                            if (versionTag >= 1.6)
                            {
                                obj.IsStartConditionTemp = true;
                            }
                            else
                            {
                                obj.IsStartConditionTemp = false;
                            }
                            obj.IsCalibration = false;
                            break;
                        // Same values as 0202 apart from ID, name and picture, including the same
                        // firmware gate on IsStartConditionTemp.
                        case "0203":
                            obj.DeviceID = (int)DeviceType.TempodMP_X;
                            obj.ProductName = "Tempod MP-X";
                            obj.ProdPic = "";
                            obj.deviceType = DeviceType.TempodMP_X;
                            obj.BatteryEnable = false;
                            obj.isNewDeviceStatus = false;
                            obj.PIProdPic = Resources.Tempod_MP_X;
                            obj.PIMemory = 28800;
                            obj.DeviceNameType = 2;
                            obj.PiPdfEnalbe = true;
                            obj.IsHumidity = false;
                            obj.IsSetLanguage = false;
                            obj.IsSetPDFReportTitle = false;
                            obj.MaxAlarmDelay = 36000;
                            obj.MaxStartDelay = 960;
                            obj.PiAlarmInterval = 900;
                            obj.PiMaxInterval = 7200;
                            obj.PiMixInterval = 10;
                            obj.PITemperatureMaxMeasurement = 70;
                            obj.PITemperatureMinMeasurement = -30;
                            obj.MutiAlarmEnable = true;
                            obj.IsRepeatStart = false;
                            obj.IsDisableButtonStop = false;
                            obj.IsRunMode = false;
                            // Same parsing as in 0202. A version string that cannot be parsed
                            // makes this device report null rather than a partial record.
                            versionTag = Convert.ToDouble(obj.FirmwareVersion.Substring(1), CultureInfo.InvariantCulture); ;
                            if (versionTag >= 1.6)
                            {
                                obj.IsStartConditionTemp = true;
                            }
                            else
                            {
                                obj.IsStartConditionTemp = false;
                            }
                            obj.IsCalibration = false;
                            break;
                        // Shares the D_Tempod_MP picture with 0202 but has PDF disabled and
                        // IsStartConditionTemp fixed at false, so no firmware parsing happens for
                        // this code.
                        case "0204":
                            obj.DeviceID = (int)DeviceType.TempodMP_1;
                            obj.ProductName = "Tempod MP-1";
                            obj.ProdPic = "";
                            obj.PIProdPic = Resources.D_Tempod_MP;
                            obj.deviceType = DeviceType.TempodMP_1;
                            obj.BatteryEnable = false;
                            obj.isNewDeviceStatus = false;
                            obj.PIMemory = 28800;
                            obj.DeviceNameType = 2;
                            obj.PiPdfEnalbe = false;
                            obj.IsHumidity = false;
                            obj.IsSetLanguage = false;
                            obj.IsSetPDFReportTitle = false;
                            obj.MaxAlarmDelay = 36000;
                            obj.MaxStartDelay = 960;
                            obj.PiAlarmInterval = 900;
                            obj.PiMaxInterval = 7200;
                            obj.PiMixInterval = 10;
                            obj.PITemperatureMaxMeasurement = 70;
                            obj.PITemperatureMinMeasurement = -30;
                            obj.MutiAlarmEnable = true;
                            obj.IsRepeatStart = false;
                            obj.IsDisableButtonStop = false;
                            obj.IsRunMode = false;
                            obj.IsStartConditionTemp = false;
                            obj.IsCalibration = false;
                            break;
                        // First of the group that also sets IsShowAccessKey, IsShowDatalstIndPdf
                        // and IsShowDateFormat, and the first case with a 43200 MaxStartDelay.
                        // Cases 0206-0208 and 0215-0218 repeat these values and differ only in ID,
                        // name, picture and minimum temperature.
                        case "0205":
                            obj.DeviceID = (int)DeviceType.Tempod20B;
                            obj.ProductName = "Tempod 20B";
                            obj.ProdPic = "";
                            obj.PIProdPic = Resources.Tempod_20B;
                            obj.deviceType = DeviceType.Tempod20B;
                            obj.BatteryEnable = false;
                            obj.isNewDeviceStatus = true;
                            obj.PIMemory = 28800;
                            obj.PdfLanguages = new string[] { "00", "01" };
                            obj.DeviceNameType = 2;
                            obj.PiPdfEnalbe = true;
                            obj.IsHumidity = false;
                            obj.IsSetLanguage = true;
                            obj.IsSetPDFReportTitle = true;
                            obj.MaxAlarmDelay = 86400;
                            obj.MaxStartDelay = 43200;
                            obj.PiAlarmInterval = -1;
                            obj.PiMaxInterval = 7200;
                            obj.PiMixInterval = 60;
                            obj.PITemperatureMaxMeasurement = 70;
                            obj.PITemperatureMinMeasurement = -30;
                            obj.MutiAlarmEnable = true;
                            obj.IsRepeatStart = true;
                            obj.IsDisableButtonStop = true;
                            obj.IsRunMode = false;
                            obj.IsStartConditionTemp = true;
                            obj.IsCalibration = true;
                            // None of the cases before 0205 assigns these three display flags, so
                            // for those devices the flags keep the ConnectedInfo defaults.
                            obj.IsShowAccessKey = true;
                            obj.IsShowDatalstIndPdf = true;
                            obj.IsShowDateFormat = true;
                            break;
                        // Identical to 0205 except for ID, name, picture and a minimum temperature
                        // of -50.
                        case "0206":
                            obj.DeviceID = (int)DeviceType.Tempod50XB;
                            obj.ProductName = "Tempod 50XB";
                            obj.ProdPic = "";
                            obj.PIProdPic = Resources.Tempod_50XB;
                            obj.deviceType = DeviceType.Tempod50XB;
                            obj.BatteryEnable = false;
                            obj.isNewDeviceStatus = true;
                            obj.PIMemory = 28800;
                            obj.PdfLanguages = new string[] { "00", "01" };
                            obj.DeviceNameType = 2;
                            obj.PiPdfEnalbe = true;
                            obj.IsHumidity = false;
                            obj.IsSetLanguage = true;
                            obj.IsSetPDFReportTitle = true;
                            obj.MaxAlarmDelay = 86400;
                            obj.MaxStartDelay = 43200;
                            obj.PiAlarmInterval = -1;
                            obj.PiMaxInterval = 7200;
                            obj.PiMixInterval = 60;
                            obj.PITemperatureMaxMeasurement = 70;
                            obj.PITemperatureMinMeasurement = -50;
                            obj.MutiAlarmEnable = true;
                            obj.IsRepeatStart = true;
                            obj.IsDisableButtonStop = true;
                            obj.IsRunMode = false;
                            obj.IsStartConditionTemp = true;
                            obj.IsCalibration = true;
                            obj.IsShowAccessKey = true;
                            obj.IsShowDatalstIndPdf = true;
                            obj.IsShowDateFormat = true;
                            break;
                        // Its -100 minimum is the only change from 0206 besides ID, name and
                        // picture.
                        case "0207":
                            obj.DeviceID = (int)DeviceType.Tempod100XB;
                            obj.ProductName = "Tempod 100XB";
                            obj.ProdPic = "";
                            obj.PIProdPic = Resources.Tempod_100XB;
                            obj.deviceType = DeviceType.Tempod100XB;
                            obj.BatteryEnable = false;
                            obj.isNewDeviceStatus = true;
                            obj.PIMemory = 28800;
                            obj.PdfLanguages = new string[] { "00", "01" };
                            obj.DeviceNameType = 2;
                            obj.PiPdfEnalbe = true;
                            obj.IsHumidity = false;
                            obj.IsSetLanguage = true;
                            obj.IsSetPDFReportTitle = true;
                            obj.MaxAlarmDelay = 86400;
                            obj.MaxStartDelay = 43200;
                            obj.PiAlarmInterval = -1;
                            obj.PiMaxInterval = 7200;
                            obj.PiMixInterval = 60;
                            obj.PITemperatureMaxMeasurement = 70;
                            obj.PITemperatureMinMeasurement = -100;
                            obj.MutiAlarmEnable = true;
                            obj.IsRepeatStart = true;
                            obj.IsDisableButtonStop = true;
                            obj.IsRunMode = false;
                            obj.IsStartConditionTemp = true;
                            obj.IsCalibration = true;
                            obj.IsShowAccessKey = true;
                            obj.IsShowDatalstIndPdf = true;
                            obj.IsShowDateFormat = true;
                            break;
                        // -200 is the lowest minimum in this group and is shared with 0213 and
                        // 0218.
                        case "0208":
                            obj.DeviceID = (int)DeviceType.Tempod200XB;
                            obj.ProductName = "Tempod 200XB";
                            obj.ProdPic = "";
                            obj.PIProdPic = Resources.Tempod_200XB;
                            obj.deviceType = DeviceType.Tempod200XB;
                            obj.BatteryEnable = false;
                            obj.isNewDeviceStatus = true;
                            obj.PIMemory = 28800;
                            obj.PdfLanguages = new string[] { "00", "01" };
                            obj.DeviceNameType = 2;
                            obj.PiPdfEnalbe = true;
                            obj.IsHumidity = false;
                            obj.IsSetLanguage = true;
                            obj.IsSetPDFReportTitle = true;
                            obj.MaxAlarmDelay = 86400;
                            obj.MaxStartDelay = 43200;
                            obj.PiAlarmInterval = -1;
                            obj.PiMaxInterval = 7200;
                            obj.PiMixInterval = 60;
                            obj.PITemperatureMaxMeasurement = 70;
                            obj.PITemperatureMinMeasurement = -200;
                            obj.MutiAlarmEnable = true;
                            obj.IsRepeatStart = true;
                            obj.IsDisableButtonStop = true;
                            obj.IsRunMode = false;
                            obj.IsStartConditionTemp = true;
                            obj.IsCalibration = true;
                            obj.IsShowAccessKey = true;
                            obj.IsShowDatalstIndPdf = true;
                            obj.IsShowDateFormat = true;
                            break;
                        // Differs from 0208 in DeviceNameType 1 and in turning off IsRepeatStart,
                        // IsStartConditionTemp, IsCalibration and IsShowAccessKey. It is the only
                        // case that assigns IsPasswordRight.
                        case "0213":
                            obj.DeviceID = (int)DeviceType.Tempod90S;
                            obj.ProductName = "Tempod 90S";
                            obj.ProdPic = "";
                            obj.PIProdPic = Resources.Tempod_90S;
                            obj.deviceType = DeviceType.Tempod90S;
                            obj.BatteryEnable = false;
                            obj.isNewDeviceStatus = true;
                            obj.PIMemory = 28800;
                            obj.PdfLanguages = new string[] { "00", "01" };
                            obj.DeviceNameType = 1;
                            obj.PiPdfEnalbe = true;
                            obj.IsHumidity = false;
                            obj.IsSetLanguage = true;
                            obj.IsSetPDFReportTitle = true;
                            obj.MaxAlarmDelay = 86400;
                            obj.MaxStartDelay = 43200;
                            obj.PiAlarmInterval = -1;
                            obj.PiMaxInterval = 7200;
                            obj.PiMixInterval = 60;
                            obj.PITemperatureMaxMeasurement = 70;
                            obj.PITemperatureMinMeasurement = -200;
                            obj.MutiAlarmEnable = true;
                            obj.IsRepeatStart = false;
                            obj.IsDisableButtonStop = true;
                            obj.IsRunMode = false;
                            obj.IsStartConditionTemp = false;
                            obj.IsCalibration = false;
                            obj.IsShowAccessKey = false;
                            obj.IsPasswordRight = false;
                            obj.IsShowDatalstIndPdf = true;
                            obj.IsShowDateFormat = true;
                            break;
                        // Same values as 0205, including the -30 minimum; only ID, name and
                        // picture differ.
                        case "0215":
                            obj.DeviceID = (int)DeviceType.Tempod30;
                            obj.ProductName = "Tempod 30";
                            obj.ProdPic = "";
                            obj.PIProdPic = Resources.Tempod_30;
                            obj.deviceType = DeviceType.Tempod30;
                            obj.BatteryEnable = false;
                            obj.isNewDeviceStatus = true;
                            obj.PIMemory = 28800;
                            obj.PdfLanguages = new string[] { "00", "01" };
                            obj.DeviceNameType = 2;
                            obj.PiPdfEnalbe = true;
                            obj.IsHumidity = false;
                            obj.IsSetLanguage = true;
                            obj.IsSetPDFReportTitle = true;
                            obj.MaxAlarmDelay = 86400;
                            obj.MaxStartDelay = 43200;
                            obj.PiAlarmInterval = -1;
                            obj.PiMaxInterval = 7200;
                            obj.PiMixInterval = 60;
                            obj.PITemperatureMaxMeasurement = 70;
                            obj.PITemperatureMinMeasurement = -30;
                            obj.MutiAlarmEnable = true;
                            obj.IsRepeatStart = true;
                            obj.IsDisableButtonStop = true;
                            obj.IsRunMode = false;
                            obj.IsStartConditionTemp = true;
                            obj.IsCalibration = true;
                            obj.IsShowAccessKey = true;
                            obj.IsShowDatalstIndPdf = true;
                            obj.IsShowDateFormat = true;
                            break;
                        // -50, like 0206; cases 0215 to 0218 mirror 0205 to 0208 step for step.
                        case "0216":
                            obj.DeviceID = (int)DeviceType.Tempod50X;
                            obj.ProductName = "Tempod 50X";
                            obj.ProdPic = "";
                            obj.PIProdPic = Resources.Tempod_50X;
                            obj.deviceType = DeviceType.Tempod50X;
                            obj.BatteryEnable = false;
                            obj.isNewDeviceStatus = true;
                            obj.PIMemory = 28800;
                            obj.PdfLanguages = new string[] { "00", "01" };
                            obj.DeviceNameType = 2;
                            obj.PiPdfEnalbe = true;
                            obj.IsHumidity = false;
                            obj.IsSetLanguage = true;
                            obj.IsSetPDFReportTitle = true;
                            obj.MaxAlarmDelay = 86400;
                            obj.MaxStartDelay = 43200;
                            obj.PiAlarmInterval = -1;
                            obj.PiMaxInterval = 7200;
                            obj.PiMixInterval = 60;
                            obj.PITemperatureMaxMeasurement = 70;
                            obj.PITemperatureMinMeasurement = -50;
                            obj.MutiAlarmEnable = true;
                            obj.IsRepeatStart = true;
                            obj.IsDisableButtonStop = true;
                            obj.IsRunMode = false;
                            obj.IsStartConditionTemp = true;
                            obj.IsCalibration = true;
                            obj.IsShowAccessKey = true;
                            obj.IsShowDatalstIndPdf = true;
                            obj.IsShowDateFormat = true;
                            break;
                        // -100, matching 0207.
                        case "0217":
                            obj.DeviceID = (int)DeviceType.Tempod100X;
                            obj.ProductName = "Tempod 100X";
                            obj.ProdPic = "";
                            obj.PIProdPic = Resources.Tempod_100X;
                            obj.deviceType = DeviceType.Tempod100X;
                            obj.BatteryEnable = false;
                            obj.isNewDeviceStatus = true;
                            obj.PIMemory = 28800;
                            obj.PdfLanguages = new string[] { "00", "01" };
                            obj.DeviceNameType = 2;
                            obj.PiPdfEnalbe = true;
                            obj.IsHumidity = false;
                            obj.IsSetLanguage = true;
                            obj.IsSetPDFReportTitle = true;
                            obj.MaxAlarmDelay = 86400;
                            obj.MaxStartDelay = 43200;
                            obj.PiAlarmInterval = -1;
                            obj.PiMaxInterval = 7200;
                            obj.PiMixInterval = 60;
                            obj.PITemperatureMaxMeasurement = 70;
                            obj.PITemperatureMinMeasurement = -100;
                            obj.MutiAlarmEnable = true;
                            obj.IsRepeatStart = true;
                            obj.IsDisableButtonStop = true;
                            obj.IsRunMode = false;
                            obj.IsStartConditionTemp = true;
                            obj.IsCalibration = true;
                            obj.IsShowAccessKey = true;
                            obj.IsShowDatalstIndPdf = true;
                            obj.IsShowDateFormat = true;
                            break;
                        // -200, matching 0208 and 0213.
                        case "0218":
                            obj.DeviceID = (int)DeviceType.Tempod200X;
                            obj.ProductName = "Tempod 200X";
                            obj.ProdPic = "";
                            obj.PIProdPic = Resources.Tempod_200X;
                            obj.deviceType = DeviceType.Tempod200X;
                            obj.BatteryEnable = false;
                            obj.isNewDeviceStatus = true;
                            obj.PIMemory = 28800;
                            obj.PdfLanguages = new string[] { "00", "01" };
                            obj.DeviceNameType = 2;
                            obj.PiPdfEnalbe = true;
                            obj.IsHumidity = false;
                            obj.IsSetLanguage = true;
                            obj.IsSetPDFReportTitle = true;
                            obj.MaxAlarmDelay = 86400;
                            obj.MaxStartDelay = 43200;
                            obj.PiAlarmInterval = -1;
                            obj.PiMaxInterval = 7200;
                            obj.PiMixInterval = 60;
                            obj.PITemperatureMaxMeasurement = 70;
                            obj.PITemperatureMinMeasurement = -200;
                            obj.MutiAlarmEnable = true;
                            obj.IsRepeatStart = true;
                            obj.IsDisableButtonStop = true;
                            obj.IsRunMode = false;
                            obj.IsStartConditionTemp = true;
                            obj.IsCalibration = true;
                            obj.IsShowAccessKey = true;
                            obj.IsShowDatalstIndPdf = true;
                            obj.IsShowDateFormat = true;
                            break;
                        #endregion
                        #region Tempod S
                        // Uses the older status table with the 36000/960/900/10 values of the 0200
                        // group, but with PIMemory 7200 and DeviceNameType 1. IsRepeatStart,
                        // IsDisableButtonStop, IsRunMode, IsStartConditionTemp and IsCalibration
                        // are all false.
                        case "0210":
                            obj.DeviceID = (int)DeviceType.TempodS;
                            obj.ProductName = "Tempod S1";
                            obj.ProdPic = "";
                            obj.PIProdPic = Resources.D_Tempod_S1;
                            obj.deviceType = DeviceType.TempodS;
                            obj.BatteryEnable = false;
                            obj.isNewDeviceStatus = false;
                            obj.PIMemory = 7200;
                            obj.DeviceNameType = 1;
                            obj.PiPdfEnalbe = false;
                            obj.IsHumidity = false;
                            obj.IsSetLanguage = false;
                            obj.IsSetPDFReportTitle = false;
                            obj.MaxAlarmDelay = 36000;
                            obj.MaxStartDelay = 960;
                            obj.PiAlarmInterval = 900;
                            obj.PiMaxInterval = 7200;
                            obj.PiMixInterval = 10;
                            obj.PITemperatureMaxMeasurement = 70;
                            obj.PITemperatureMinMeasurement = -30;
                            obj.MutiAlarmEnable = false;
                            obj.IsRepeatStart = false;
                            obj.IsDisableButtonStop = false;
                            obj.IsRunMode = false;
                            obj.IsStartConditionTemp = false;
                            obj.IsCalibration = false;
                            break;
                        // DeviceID is TempodSP2 while deviceType is TempodS, so GetDeviceInstance
                        // would build a TempodS object for this code. Apart from ID, name, picture
                        // and PDF being enabled, it matches 0210.
                        case "0211":
                            obj.DeviceID = (int)DeviceType.TempodSP2;
                            obj.ProductName = "Tempod SP";
                            obj.ProdPic = "";
                            obj.PIProdPic = Resources.D_Tempod_SP;
                            obj.deviceType = DeviceType.TempodS;
                            obj.BatteryEnable = false;
                            obj.isNewDeviceStatus = false;
                            obj.PIMemory = 7200;
                            obj.DeviceNameType = 1;
                            obj.PiPdfEnalbe = true;
                            obj.IsHumidity = false;
                            obj.IsSetLanguage = false;
                            obj.IsSetPDFReportTitle = false;
                            obj.MaxAlarmDelay = 36000;
                            obj.MaxStartDelay = 960;
                            obj.PiAlarmInterval = 900;
                            obj.PiMaxInterval = 7200;
                            obj.PiMixInterval = 10;
                            obj.PITemperatureMaxMeasurement = 70;
                            obj.PITemperatureMinMeasurement = -30;
                            obj.MutiAlarmEnable = false;
                            obj.IsRepeatStart = false;
                            obj.IsDisableButtonStop = false;
                            obj.IsRunMode = false;
                            obj.IsStartConditionTemp = false;
                            obj.IsCalibration = false;
                            break;
                        // The reverse pairing of 0211: DeviceID is TempodSP and deviceType is
                        // TempodSP2, which GetDeviceInstance maps to the TempodSP class. It uses
                        // the newer status table and the 86400/14400/-1/60 values of the ITAG4
                        // cases.
                        case "0212":
                            obj.DeviceID = (int)DeviceType.TempodSP;
                            obj.ProductName = "Tempod SP";
                            obj.PdfLanguages = new string[] { "00", "01" };
                            obj.ProdPic = "";
                            obj.PIProdPic = Resources.D_Tempod_SP;
                            obj.deviceType = DeviceType.TempodSP2;
                            obj.BatteryEnable = false;
                            obj.PIMemory = 7200;
                            obj.isNewDeviceStatus = true;
                            obj.DeviceNameType = 1;
                            obj.PiPdfEnalbe = true;
                            obj.IsHumidity = false;
                            obj.IsSetLanguage = true;
                            obj.IsSetPDFReportTitle = true;
                            obj.MaxAlarmDelay = 86400;
                            obj.MaxStartDelay = 14400;
                            obj.PiAlarmInterval = -1;
                            obj.PiMaxInterval = 7200;
                            obj.PiMixInterval = 60;
                            obj.PITemperatureMaxMeasurement = 70;
                            obj.PITemperatureMinMeasurement = -30;
                            obj.MutiAlarmEnable = false;
                            obj.IsDisableButtonStop = false;
                            obj.IsRepeatStart = false;
                            obj.IsRunMode = false;
                            obj.IsStartConditionTemp = false;  
                            obj.IsCalibration = false;
                            break;
                        // Listed in this region but reports DeviceType.ITAG4SP, which
                        // GetDeviceInstance maps to the ITAG4SP class. Its settings match 0212
                        // except for PIMemory 10080, ID, name and picture.
                        case "0108":
                            obj.DeviceID = (int)DeviceType.ITAG4SP;
                            obj.ProductName = "ITAG4 SP";
                            obj.PdfLanguages = new string[] { "00", "01" };
                            obj.ProdPic = "";
                            obj.PIProdPic = Resources.ITAG4_SP;
                            obj.deviceType = DeviceType.ITAG4SP;
                            obj.BatteryEnable = false;
                            obj.PIMemory = 10080;
                            obj.isNewDeviceStatus = true;
                            obj.DeviceNameType = 1;
                            obj.PiPdfEnalbe = true;
                            obj.IsHumidity = false;
                            obj.IsSetLanguage = true;
                            obj.IsSetPDFReportTitle = true;
                            obj.MaxAlarmDelay = 86400;
                            obj.MaxStartDelay = 14400;
                            obj.PiAlarmInterval = -1;
                            obj.PiMaxInterval = 7200;
                            obj.PiMixInterval = 60;
                            obj.PITemperatureMaxMeasurement = 70;
                            obj.PITemperatureMinMeasurement = -30;
                            obj.MutiAlarmEnable = false;
                            obj.IsDisableButtonStop = false;
                            obj.IsRepeatStart = false;
                            obj.IsRunMode = false;
                            obj.IsStartConditionTemp = false;
                            obj.IsCalibration = false;
                            break;
                        #endregion
                        #region ELog T
                        // Reuses the D_Tempod_SP picture and has the same settings as 0210,
                        // differing only in ID, name and picture.
                        case "0301":
                            obj.DeviceID = (int)DeviceType.ELogTI;
                            obj.ProductName = "Elog TI";
                            obj.ProdPic = "";
                            obj.PIProdPic = Resources.D_Tempod_SP;
                            obj.deviceType = DeviceType.ELogTI;
                            obj.BatteryEnable = false;
                            obj.isNewDeviceStatus = false;
                            obj.PIMemory = 7200;
                            obj.DeviceNameType = 1;
                            obj.PiPdfEnalbe = false;
                            obj.IsHumidity = false;
                            obj.IsSetLanguage = false;
                            obj.IsSetPDFReportTitle = false;
                            obj.MaxAlarmDelay = 36000;
                            obj.MaxStartDelay = 960;
                            obj.PiAlarmInterval = 900;
                            obj.PiMaxInterval = 7200;
                            obj.PiMixInterval = 10;
                            obj.PITemperatureMaxMeasurement = 70;
                            obj.PITemperatureMinMeasurement = -30;
                            obj.MutiAlarmEnable = false;
                            obj.IsRepeatStart = false;
                            obj.IsDisableButtonStop = false;
                            obj.IsRunMode = false;
                            obj.IsStartConditionTemp = false;
                            obj.IsCalibration = false;
                            break;
                        // DeviceID is ELogTk while deviceType is ELogTI; GetDeviceInstance sends
                        // both values to the ELogTI class. All other settings equal 0301.
                        case "0300":
                            obj.DeviceID = (int)DeviceType.ELogTk;
                            obj.ProductName = "Elog TE";
                            obj.ProdPic = "";
                            obj.PIProdPic = Resources.D_Tempod_SP;
                            obj.deviceType = DeviceType.ELogTI;
                            obj.BatteryEnable = false;
                            obj.isNewDeviceStatus = false;
                            obj.PIMemory = 7200;
                            obj.DeviceNameType = 1;
                            obj.PiPdfEnalbe = false;
                            obj.IsHumidity = false;
                            obj.IsSetLanguage = false;
                            obj.IsSetPDFReportTitle = false;
                            obj.MaxAlarmDelay = 36000;
                            obj.MaxStartDelay = 960;
                            obj.PiAlarmInterval = 900;
                            obj.PiMaxInterval = 7200;
                            obj.PiMixInterval = 10;
                            obj.PITemperatureMaxMeasurement = 70;
                            obj.PITemperatureMinMeasurement = -30;
                            obj.MutiAlarmEnable = false;
                            obj.IsRepeatStart = false;
                            obj.IsDisableButtonStop = false;
                            obj.IsRunMode = false;
                            obj.IsStartConditionTemp = false;
                            obj.IsCalibration = false;
                            break;
                        #endregion
                        #region alpha
                        // First case with BatteryEnable true; every later case through 030A also
                        // sets it. The minimum temperature is -80, IsRepeatStart is true and run
                        // mode is off.
                        case "0305":
                            obj.DeviceID = (int)DeviceType.AlphaTD80;
                            obj.ProductName = "Alpha TD80";
                            obj.ProdPic = "";
                            obj.PIProdPic = Resources.Alpha_TD80;
                            obj.deviceType = DeviceType.AlphaTD80;
                            obj.BatteryEnable = true;
                            obj.PIMemory = 14400;
                            obj.isNewDeviceStatus = true;
                            obj.DeviceNameType = 2;
                            obj.PiPdfEnalbe = true;
                            obj.IsHumidity = false;
                            obj.IsSetLanguage = true;
                            obj.IsSetPDFReportTitle = true;
                            obj.MaxAlarmDelay = 86400;
                            obj.MaxStartDelay = 14400;
                            obj.PiAlarmInterval = -1;
                            obj.PiMaxInterval = 7200;
                            obj.PiMixInterval = 60;
                            obj.PITemperatureMaxMeasurement = 70;
                            obj.PITemperatureMinMeasurement = -80;
                            obj.MutiAlarmEnable = true;
                            obj.IsDisableButtonStop = true;
                            obj.IsRepeatStart = true;
                            obj.IsRunMode = false;
                            obj.IsStartConditionTemp = false;
                            obj.IsCalibration = false;
                            break;
                        // The only case in this region with IsHumidity true. IsRunMode is true,
                        // but unlike 0306 both the temperature start condition and multiple alarms
                        // are off, and MaxStartDelay is 43200.
                        case "0307":
                            obj.DeviceID = (int)DeviceType.AlphaTH30;
                            obj.ProductName = "Alpha TH30";
                            obj.ProdPic = "";
                            obj.PIProdPic = Resources.Alpha_TH30;
                            obj.deviceType = DeviceType.AlphaTH30;
                            obj.BatteryEnable = true;
                            obj.PIMemory = 14400;
                            obj.isNewDeviceStatus = true;
                            obj.DeviceNameType = 2;
                            obj.PiPdfEnalbe = true;
                            obj.IsHumidity = true;
                            obj.IsSetLanguage = true;
                            obj.IsSetPDFReportTitle = true;
                            obj.MaxAlarmDelay = 86400;
                            obj.MaxStartDelay = 43200;
                            obj.PiAlarmInterval = -1;
                            obj.PiMaxInterval = 7200;
                            obj.PiMixInterval = 60;
                            obj.PITemperatureMaxMeasurement = 70;
                            obj.PITemperatureMinMeasurement = -30;
                            obj.PIHumidityMinMeasurement = 0;
                            obj.PIHumidityMaxMeasurement = 100;
                            obj.MutiAlarmEnable = false;
                            obj.IsRepeatStart = true;
                            obj.IsDisableButtonStop = true;
                            obj.IsRunMode = true;
                            obj.IsStartConditionTemp = false;
                            obj.IsCalibration = true;  
                            break;
                        // Turns on run mode, the temperature start condition, calibration and
                        // repeat start together, with PIMemory 28800. Cases 0308 and 0309 keep the
                        // same flags and change only the temperature limits besides ID, name and
                        // picture.
                        case "0306":
                            obj.DeviceID = (int)DeviceType.AlphaT30;
                            obj.ProductName = "Alpha T30";
                            obj.ProdPic = "";
                            obj.PIProdPic = Resources.Alpha_T30;
                            obj.deviceType = DeviceType.AlphaT30;
                            obj.BatteryEnable = true;
                            obj.PIMemory = 28800;
                            obj.isNewDeviceStatus = true;
                            obj.DeviceNameType = 2;
                            obj.PiPdfEnalbe = true;
                            obj.IsHumidity = false;
                            obj.IsSetLanguage = true;
                            obj.IsSetPDFReportTitle = true;
                            obj.MaxAlarmDelay = 86400;
                            obj.MaxStartDelay = 43200;
                            obj.PiAlarmInterval = -1;
                            obj.PiMaxInterval = 7200;
                            obj.PiMixInterval = 60;
                            obj.PITemperatureMaxMeasurement = 70;
                            obj.PITemperatureMinMeasurement = -30;
                            obj.PIHumidityMinMeasurement = 0;
                            obj.PIHumidityMaxMeasurement = 100;
                            obj.MutiAlarmEnable = true;
                            obj.IsRepeatStart = true;
                            obj.IsDisableButtonStop = true;
                            obj.IsRunMode = true;
                            obj.IsStartConditionTemp = true;
                            obj.IsCalibration = true;
                            break;
                        // Same as 0306 except for the -50 minimum.
                        case "0308":
                            obj.DeviceID = (int)DeviceType.AlphaT50X;
                            obj.ProductName = "Alpha T50X";
                            obj.ProdPic = "";
                            obj.PIProdPic = Resources.Alpha_T50X;
                            obj.deviceType = DeviceType.AlphaT50X;
                            obj.BatteryEnable = true;
                            obj.PIMemory = 28800;
                            obj.isNewDeviceStatus = true;
                            obj.DeviceNameType = 2;
                            obj.PiPdfEnalbe = true;
                            obj.IsHumidity = false;
                            obj.IsSetLanguage = true;
                            obj.IsSetPDFReportTitle = true;
                            obj.MaxAlarmDelay = 86400;
                            obj.MaxStartDelay = 43200;
                            obj.PiAlarmInterval = -1;
                            obj.PiMaxInterval = 7200;
                            obj.PiMixInterval = 60;
                            obj.PITemperatureMaxMeasurement = 70;
                            obj.PITemperatureMinMeasurement = -50;
                            obj.PIHumidityMinMeasurement = 0;
                            obj.PIHumidityMaxMeasurement = 100;
                            obj.MutiAlarmEnable = true;
                            obj.IsRepeatStart = true;
                            obj.IsDisableButtonStop = true;
                            obj.IsRunMode = true;
                            obj.IsStartConditionTemp = true;
                            obj.IsCalibration = true;
                            break;
                        // The only case whose maximum differs from 70, giving a range from 250
                        // down to -200.
                        case "0309":
                            obj.DeviceID = (int)DeviceType.AlphaTUX;
                            obj.ProductName = "Alpha TUX";
                            obj.ProdPic = "";
                            obj.PIProdPic = Resources.Alpha_TUX;
                            obj.deviceType = DeviceType.AlphaTUX;
                            obj.BatteryEnable = true;
                            obj.PIMemory = 28800;
                            obj.isNewDeviceStatus = true;
                            obj.DeviceNameType = 2;
                            obj.PiPdfEnalbe = true;
                            obj.IsHumidity = false;
                            obj.IsSetLanguage = true;
                            obj.IsSetPDFReportTitle = true;
                            obj.MaxAlarmDelay = 86400;
                            obj.MaxStartDelay = 43200;
                            obj.PiAlarmInterval = -1;
                            obj.PiMaxInterval = 7200;
                            obj.PiMixInterval = 60;
                            obj.PITemperatureMaxMeasurement = 250;
                            obj.PITemperatureMinMeasurement = -200;
                            obj.PIHumidityMinMeasurement = 0;
                            obj.PIHumidityMaxMeasurement = 100;
                            obj.MutiAlarmEnable = true;
                            obj.IsRepeatStart = true;
                            obj.IsDisableButtonStop = true;
                            obj.IsRunMode = true;
                            obj.IsStartConditionTemp = true;
                            obj.IsCalibration = true;
                            break;
                        // Matches 0305 in its limits (a -80 minimum, and 14400 for both memory and
                        // start delay) but uses DeviceNameType 1 and sets IsRepeatStart to false.
                        case "030A":
                            obj.DeviceID = (int)DeviceType.AlphaTD80S;
                            obj.ProductName = "Alpha TD80S";
                            obj.ProdPic = "";
                            obj.PIProdPic =Resources.Alpha_TD80S;
                            obj.deviceType = DeviceType.AlphaTD80S;
                            obj.BatteryEnable = true;
                            obj.PIMemory = 14400;
                            obj.isNewDeviceStatus = true;
                            obj.DeviceNameType = 1;
                            obj.PiPdfEnalbe = true;
                            obj.IsHumidity = false;
                            obj.IsSetLanguage = true;
                            obj.IsSetPDFReportTitle = true;
                            obj.MaxAlarmDelay = 86400;
                            obj.MaxStartDelay = 14400;
                            obj.PiAlarmInterval = -1;
                            obj.PiMaxInterval = 7200;
                            obj.PiMixInterval = 60;
                            obj.PITemperatureMaxMeasurement = 70;
                            obj.PITemperatureMinMeasurement = -80;
                            obj.MutiAlarmEnable = true;
                            obj.IsRepeatStart = false;
                            obj.IsDisableButtonStop = true;
                            obj.IsRunMode = false;
                            obj.IsStartConditionTemp = false;
                            obj.IsCalibration = false;
                            break;
                        #endregion
                    }
                    // Stays empty if RunStatus matches none of the cases in the newer table, so
                    // CurrentStatus becomes an empty string for values outside 0 to 9.
                    string state = "";

                    #region device run status

                    // The flag set by the case picks which numbering RunStatus follows: ten values
                    // in the newer table, or three values plus a catch-all in the older one. For
                    // an unknown QModel, the flag keeps its ConnectedInfo default.
                    if (obj.isNewDeviceStatus)
                    {
                        // For statuses 1 and 9, the returned DataPoints is 0 whatever the device
                        // reported.
                        if (obj.RunStatus == 9 || obj.RunStatus == 1)
                        {
                            obj.DataPoints = 0;
                        }
                        // Each text is looked up by key in the ShowDevice group through
                        // ThemResExt. A lookup that came back null would throw at ToString, and
                        // the method would return null.
                        switch (obj.RunStatus)
                        {
                            // The newer numbering starts with 0 as Uninitialized, a different key
                            // from the older table's Unconfigured for the same value.
                            case 0:
                                state = ThemResExt.GetThemeRes("ShowDevice", "Uninitialized").ToString();
                                break;
                            // Status 1 reads as Initialized, and its DataPoints was already forced
                            // to 0 above.
                            case 1:
                                state = ThemResExt.GetThemeRes("ShowDevice", "Initialized").ToString();
                                break;
                            case 2:
                                state = ThemResExt.GetThemeRes("ShowDevice", "Configured").ToString();
                                break;
                            case 3:
                                state = ThemResExt.GetThemeRes("ShowDevice", "Standby").ToString();
                                break;
                            case 4:
                                state = ThemResExt.GetThemeRes("ShowDevice", "Recording").ToString();
                                break;
                            case 5:
                                state = ThemResExt.GetThemeRes("ShowDevice", "Stopped").ToString();
                                break;
                            // PowerOff is shared by 6 and 8, as Standby is by 3 and 7, so the
                            // displayed text does not distinguish those pairs.
                            case 6:
                                state = ThemResExt.GetThemeRes("ShowDevice", "PowerOff").ToString();
                                break;
                            case 7:
                                state = ThemResExt.GetThemeRes("ShowDevice", "Standby").ToString();
                                break;
                            case 8:
                                state = ThemResExt.GetThemeRes("ShowDevice", "PowerOff").ToString();
                                break;
                            // Status 9 reads as Error and, through the check above, also reports
                            // zero data points.
                            case 9:
                                state = ThemResExt.GetThemeRes("ShowDevice", "Error").ToString();
                                break;
                        }
                        obj.CurrentStatus = state;
                    }
                    else
                    {
                        //  run status
                        switch (obj.RunStatus)
                        {
                            case 0:
                                state = ThemResExt.GetThemeRes("ShowDevice", "Unconfigured").ToString();
                                break;
                            case 1:
                                state = ThemResExt.GetThemeRes("ShowDevice", "Standby").ToString();
                                break;
                            case 2:
                                state = ThemResExt.GetThemeRes("ShowDevice", "Recording").ToString();
                                break;
                            // Every value other than 0, 1 and 2, negative ones included, reads as
                            // Stopped, so this branch never leaves the text empty.
                            default:
                                state = ThemResExt.GetThemeRes("ShowDevice", "Stopped").ToString();
                                break;
                        }
                        obj.CurrentStatus = state;
                    }

                    #endregion 

                    // Checked against the PID argument, not against DeviceNew's type, so the
                    // override applies whenever the caller passes "45063", even when a cached
                    // device was reused.
                    if (pID == "45063")
                    {
                        //  Bootloader status
                        obj.CurrentStatus =
                            ThemResExt.GetThemeRes("ShowDevice", "Bootload").ToString();
                    }

                    // Disconnects only when asked. DeviceNew is cleared only if disconnectDevice
                    // returns true; otherwise the instance stays cached and, while its Data is
                    // non-null, the next call reads it again without reconnecting.
                    if(isdisconnect)
                       if (DeviceNew.disconnectDevice())
                        DeviceNew = null;
                }
                // Also reached with a defaults-only object when flag was false; null comes only
                // from the catch.
                return obj;
            }
            catch (Exception e) { return null; }
        }

        /// <summary>
        /// Convenience overload: GetPIDVID waits for a device, then the stored VID and PID drive
        /// the lookup.
        /// </summary>
        public static ConnectedInfo GetConnectedInfoFromDevice(bool isdisconnect)
        {
            // Blocks until a device is found and normally overwrites PID and VID. If it swallowed
            // an exception, the earlier values are used instead.
            GetPIDVID();
            return GetConnectedInfoFromDevice(VID, PID,isdisconnect);
        }

        

        /// <summary>
        /// Connects if needed, returns the DeviceType for the device's QModel, and then tries to
        /// disconnect. Its VID/PID table is shorter than GetConnectedInfoFromDevice's: under
        /// "1003", only PIDs 773, 775, 774 and 777 pick a class. Any exception, including a connect
        /// on a null DeviceNew, returns the current result, which is ITAGPDF unless the switch had
        /// already set another value.
        /// </summary>
        public static DeviceType GetModelFromDevice(string vID, string pID)
        {
            // ITAGPDF is both the answer for code 0100 and the fallback for unlisted codes, failed
            // connects and exceptions, so the result alone does not show which of these occurred.
            DeviceType result=DeviceType.ITAGPDF;
            try
            {
                // Starts true so that a cached, connected DeviceNew is read without reconnecting.
                bool flag = true;
                // Same rebuild test as in GetConnectedInfoFromDevice: a missing instance, or one
                // whose Data is null, is replaced through class selection.
                if (DeviceNew == null || DeviceNew.Data == null)
                {

                    // PIDs that GetConnectedInfoFromDevice accepts but this table lacks, such as
                    // "778" or "259", leave DeviceNew as it was.
                    if (vID == "1003")
                    {
                        if (pID == "773")
                            DeviceNew = new AlphaTD80Device();
                        else if (pID == "775")
                            DeviceNew = new AlphaTH30Device();
                        else if (pID == "774")
                            DeviceNew = new AlphaT30Device();
                        else if (pID == "777")
                            DeviceNew = new AlphaTUXDevice();
                    }
                        // PDF
                    else if (vID == "1240")
                        DeviceNew = new DevicePDF();
                    // A false result skips both the switch and the disconnect, leaving DeviceNew
                    // cached and returning ITAGPDF.
                    flag = DeviceNew.connectDevice(true);
                }

                if (flag)
                {
                    // Codes absent here (0103, 0104, 0108, 0206-0208, 0213, 0215-0218 and 030A)
                    // fall back to ITAGPDF. Matching is on the exact, case-sensitive string.
                    switch (DeviceNew.QModel)
                    {
                        case "0100":
                            result = DeviceType.ITAGPDF;
                            break;
                        // 0101 and 0102 both give ITAG3.
                        case "0101":
                        case "0102":
                            result = DeviceType.ITAG3;
                            break;
                        case "0105":
                            result = DeviceType.ITAG4;
                            break;
                        case "0106":
                            result = DeviceType.ITAG4TH;
                            break;
                        case "0107":
                            result = DeviceType.ITAG4BIO;
                            break;
                        // Five codes collapse to TempodMP, including 0201, which
                        // GetConnectedInfoFromDevice does not list.
                        case "0200":
                        case "0201":
                        case "0202":
                        case "0203":
                        case "0204":
                            result = DeviceType.TempodMP;
                            break;
                        case "0205":
                            result = DeviceType.Tempod30;
                            break;
                        // 0210 to 0212 all give TempodS, which GetDeviceInstance turns into a
                        // TempodS object.
                        case "0210":
                        case "0211":
                        case "0212":
                            result = DeviceType.TempodS;
                            break;
                        // Both ELog codes give ELogTI.
                        case "0301":
                        case "0300":
                            result = DeviceType.ELogTI;
                            break;
                        case "0305":
                            result = DeviceType.AlphaTD80;
                            break;
                        case "0307":
                            result = DeviceType.AlphaTH30;
                            break;
                        case "0306":
                            result = DeviceType.AlphaT30;
                            break;
                        case "0308":
                            result = DeviceType.AlphaT50X;
                            break;
                        case "0309":
                            result = DeviceType.AlphaTUX;
                            break;
                    }

                    // Runs after every successful read, unlike the optional disconnect in
                    // GetConnectedInfoFromDevice. DeviceNew is cleared only if the disconnect
                    // reports success.
                    if (DeviceNew.disconnectDevice())
                        DeviceNew = null;
                }
                return result;
            }
            catch (Exception e) { return result; }
        }
   
        /// <summary>
        /// Parameterless overload: waits in GetPIDVID for a device, then looks up the model with
        /// the stored VID and PID.
        /// </summary>
        public static DeviceType GetModelFromDevice()
        {
            GetPIDVID();
            return GetModelFromDevice(VID, PID);
        }

        /// <summary>
        /// Builds a new ISuperDevice for the given type, stores it in Tag and returns it. Several
        /// types share a class; for example, TempodM1, TempodMP, TempodMP_X and TempodMP_1 all give
        /// Tempod. Types with no matching class return null and also clear Tag.
        /// </summary>
        public static ISuperDevice GetDeviceInstance(DeviceType deviceType)
        {
            // Cleared first so that an unmatched type, or one of the empty cases below, leaves Tag
            // null instead of keeping the previous object.
            tag = null;
            switch (deviceType)
            {
                // ITAGPDF, ITAG3 and ITAG3Pro all create the ITAGPDF class, while ITAG32 and
                // ITAG3Pro2 further down create ITAG3 and ITAG3Pro.
                case DeviceType.ITAGPDF:
                case DeviceType.ITAG3:
                case DeviceType.ITAG3Pro:
                    tag = new ITAGPDF();
                    break;
                case DeviceType.ITAG4:
                    tag = new ITAG4();
                    break;
                case DeviceType.ITAG4TH:
                    tag = new ITAG4TH();
                    break;
                case DeviceType.ITAG4BIO:
                    tag = new ITAG4BIO();
                    break;
                case DeviceType.ITAG4SP:
                    tag = new ITAG4SP();
                    break;
                case DeviceType.ELogTk:
                case DeviceType.ELogTI:
                    tag = new ELogTI();
                    break;
                // TempodSP2 creates TempodSP, while TempodSP creates TempodS, so here the class
                // chosen is not named after the enum value.
                case DeviceType.TempodSP2:
                    tag = new TempodSP();
                    break;
                case DeviceType.TempodS:
                case DeviceType.TempodSP:
                    tag = new TempodS();
                    break;
                case DeviceType.AlphaTD80:
                    tag = new AlphaTD80();
                    break;
                case DeviceType.AlphaTD80S:
                    tag = new AlphaTD80S();
                    break;
                case DeviceType.AlphaTH30:
                    tag = new AlphaTH30();
                    break;
                case DeviceType.AlphaT30:
                    tag = new AlphaT30();
                    break;
                case DeviceType.AlphaT50X:
                    tag = new AlphaT50X();
                    break;
                case DeviceType.AlphaTUX:
                    tag = new AlphaTUX();
                    break;
                case DeviceType.ITAG32:
                    tag = new ITAG3();
                    break;
                case DeviceType.ITAG3Pro2:
                    tag = new ITAG3Pro();
                    break;
                case DeviceType.TempodM1:
                case DeviceType.TempodMP:
                case DeviceType.TempodMP_X:
                case DeviceType.TempodMP_1:
                    tag = new Tempod();
                    break;
                case DeviceType.Tempod20B:
                    tag = new Tempod20B();
                    break;
                case DeviceType.Tempod50XB:
                    tag = new Tempod50XB();
                    break;
                case DeviceType.Tempod100XB:
                    tag = new Tempod100XB();
                    break;
                case DeviceType.Tempod200XB:
                    tag = new Tempod200XB();
                    break;
                case DeviceType.Tempod30:
                    tag = new Tempod30();
                    break;
                case DeviceType.Tempod50X:
                    tag = new Tempod50X();
                    break;
                case DeviceType.Tempod100X:
                    tag = new Tempod100X();
                    break;
                case DeviceType.Tempod200X:
                    tag = new Tempod200X();
                    break;
                case DeviceType.Tempod90S:
                    tag = new Tempod90S();
                    break;
                #region the function not used
                // Each of these types breaks without creating anything, so it returns null just as
                // an unknown type does.
                case DeviceType.TempodS2:
                    {
                        break;
                    }
                case DeviceType.ELogTE:
                    {
                        break;
                    }
                case DeviceType.TempodSP1:
                    {
                        break;
                    }
                case DeviceType.EE186T:
                    {
                        break;
                    }
                case DeviceType.EE186TA:
                    {
                        break;
                    }
                case DeviceType.EE920:
                    {
                        break;
                    }
                #endregion
            }
            // Returns the same reference now held in Tag, or null.
            return tag;
        }

        /// <summary>
        /// Converts every point's PointTemp to the given unit in place and returns the same list
        /// object, not a copy. A null or empty unit returns the list untouched, and a null list
        /// with a non-empty unit throws.
        /// </summary>
        public static List<PointKeyValue> GetTempListByUnit(List<PointKeyValue> list, string tempunit)
        {
            if (!string.IsNullOrEmpty(tempunit))
                list.ForEach(p => p.PointTemp = Convert.ToDouble(DordaRelHelper.TransferTemp(tempunit, p.PointTemp.ToString())));
            // The argument list itself, returned so the call can be chained.
            return list;
        }

        /// <summary>
        /// Replaces Tag with any instance, or with null, without the type lookup that
        /// GetDeviceInstance performs.
        /// </summary>
        public static void SetDevice(ISuperDevice device)
        {
            tag = device;
        }
        /// <summary>
        /// Calls UpdateFirmware on the cached DeviceNew with the firmware's bins when its
        /// DeviceCode contains "0205", and returns true once that call returns. Any other code
        /// returns false without touching the device.
        /// </summary>
        public static bool DeviceUpdateWrite(FrimwareObject obj)
        {
            // A substring test, so any DeviceCode containing "0205" qualifies, for example "10205"
            // as well as "0205" itself.
            if (obj.firmwareVer.DeviceCode.Contains("0205"))
            {
                // DeviceNew is not checked here, so it must already be set: a null value throws,
                // and nothing in this method catches it.
                DeviceNew.UpdateFirmware(obj.FirmwareBins);
                return true;
            }
            return false;
        }
    }
}
