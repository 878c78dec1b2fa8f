/*
 * Backs the PDF options part of the device configuration page: localized labels, date-format,
 * language and time-zone choices, a report-title text box and several enable/visibility flags, all
 * raising change notifications for binding. SetConfigPdfOptionViewModelsValue loads a connected
 * device's capabilities and the saved profile defaults, narrowing the language list before
 * SetPdfLanguage, SetPdfDefaultDateFormat and the time-zone lookup pick the initial selections.
 * While the user edits, PdfReportTitleTextChangedCommand strips a few characters and reverts text
 * that breaks a length rule, restoring the last accepted title. PdfLangSelectedChangedCommand
 * clears the title and the trip description on the parent ConfigViewModel for firmware-updatable
 * models.
 */
using Microsoft.Practices.Prism.Commands;
using System.Linq;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using Microsoft.Practices.Prism.ViewModel;
using System.Windows.Controls;
using TempCentre.DeviceManage.GraphHelper;
using TempCentre.DeviceManage.Models;
using TempCentre.DeviceManage.Parts;
using DordaRelCommon;
using DordaRelCommon.Localization;
using ElroTia;

namespace TempCentre.DeviceManage.ViewModels
{
    public class ConfigPdfOptionViewModels : NotificationObject
    {
        /// <summary>
        /// Label backing fields start null; each getter fills its field once from the "Config"
        /// theme resources and caches it.
        /// </summary>
        private string _StrPdfTimebase;
        private string _StrPdfReportTitle;
        private string _StrTimeZone;
        private string _StrPdfLanguage;
        private string _StrDST;

        private ComboBoxSource _SelectedDateFormat;
        private int _DateFormatSelectedValue;
        private TimeZoneComBoxSource _PdfLanguageSelectedValue;
        private TimeZoneComBoxSource _TimeZoneSelectedValue;
        private ICommand _PdfReportTitleTextChangedCommand;
        private ICommand _PdfLangSelectedChangedCommand;

        #region locale properties

        /// <summary>
        /// The first read looks up the resource key of the same name and caches it; a later set
        /// replaces the cached text, and setting null makes the next read fetch the resource again.
        /// The other label properties below follow the same pattern.
        /// </summary>
        public string StrPdfReportTitle
        {
            get
            {
                if (_StrPdfReportTitle == null)
                    _StrPdfReportTitle = "Config".GetThemeRes("StrPdfReportTitle").ToString();//"Pdf options——PDF Report Title:";
                return _StrPdfReportTitle;
            }
            set
            {
                _StrPdfReportTitle = value;
                RaisePropertyChanged("StrPdfReportTitle");
            }
        }

        public string StrPdfTimebase
        {
            get
            {
                if (_StrPdfTimebase == null)
                    _StrPdfTimebase = "Config".GetThemeRes("StrPdfTimebase").ToString();//"Pdf options——PDF dateformat:";
                return _StrPdfTimebase;
            }
            set
            {
                _StrPdfTimebase = value;
                RaisePropertyChanged("StrPdfTimebase");
            }
        }

        public string StrTimeZone
        {
            get
            {
                if (_StrTimeZone == null)
                    _StrTimeZone = "Config".GetThemeRes("StrTimeZone").ToString();//"Common——TimeZone:";
                return _StrTimeZone;
            }
            set
            {
                _StrTimeZone = value;
                RaisePropertyChanged("StrTimeZone");
            }
        }

        public string StrPdfLanguage
        {
            get
            {
                if (_StrPdfLanguage == null)
                    _StrPdfLanguage = "Config".GetThemeRes("StrPdfLanguage").ToString();//"Pdf options——PDF Language:"
                return _StrPdfLanguage;
            }
            set
            {
                _StrPdfLanguage = value;
                RaisePropertyChanged("StrPdfLanguage");
            }
        }

        public string StrDST
        {
            get
            {
                if (_StrDST == null)
                    _StrDST = "Config".GetThemeRes("StrDST").ToString();//"Common——DST:"
                return _StrDST;
            }
            set
            {
                _StrDST = value;
                RaisePropertyChanged("StrDST");
            }
        }

        #endregion

        #region PDF property

        /// <summary>
        /// Fixed list of three date formats with IDs 0 to 2; SetPdfDefaultDateFormat matches
        /// entries by Name and falls back to the entry at index 1.
        /// </summary>
        private List<ComboBoxSource> _DateFormat = new List<ComboBoxSource>()
        {
            new ComboBoxSource()
            {
                ID = 0,
                Name = "MM/DD/YYYY",
            },
            new ComboBoxSource()
            {
                ID = 1,
                Name = "YYYY/MM/DD",
            },
            new ComboBoxSource()
            {
                ID =2,
                Name = "DD/MM/YYYY",
            },
        };
        public List<ComboBoxSource> DateFormat
        {
            get { return _DateFormat; }
            set
            {
                _DateFormat = value;
                RaisePropertyChanged("DateFormat");
            }
        }
        public ComboBoxSource SelectedDateFormat
        {
            get { return _SelectedDateFormat; }
            set
            {
                _SelectedDateFormat = value;
                RaisePropertyChanged("SelectedDateFormat");
            }
        }
        /// <summary>
        /// Independent of SelectedDateFormat: SetPdfDataFormat writes this integer and nothing here
        /// keeps the two in step.
        /// </summary>
        public int DateFormatSelectedValue
        {
            get { return _DateFormatSelectedValue; }
            set
            {
                _DateFormatSelectedValue = value;
                RaisePropertyChanged("DateFormatSelectedValue");
            }

        }

        private bool _ShowTabularIsChecked = false;
        public bool ShowTabularIsChecked
        {
            get { return _ShowTabularIsChecked; }
            set
            {
                _ShowTabularIsChecked = value;
                RaisePropertyChanged("ShowTabularIsChecked");

            }
        }

        private bool _PdfReportTitleIsEnabled = false;
        public bool PdfReportTitleIsEnabled
        {
            get { return _PdfReportTitleIsEnabled; }
            set
            {
                _PdfReportTitleIsEnabled = value;
                RaisePropertyChanged("PdfReportTitleIsEnabled");
            }
        }

        private string _PdfReportTitleText = "";
        public string PdfReportTitleText
        {
            get { return _PdfReportTitleText; }
            set
            {
                _PdfReportTitleText = value;
                RaisePropertyChanged("PdfReportTitleText");
            }
        }

        private bool _PdfLanguageIsEnabled = false;
        public bool PdfLanguageIsEnabled
        {
            get { return _PdfLanguageIsEnabled; }
            set
            {
                _PdfLanguageIsEnabled = value;
                RaisePropertyChanged("PdfLanguageIsEnabled");
            }
        }
        private Visibility _ShowPdfDataListVisibility = Visibility.Visible;
        public Visibility ShowPdfDataListVisibility
        {
            get { return _ShowPdfDataListVisibility; }
            set
            {
                _ShowPdfDataListVisibility = value;
                RaisePropertyChanged("ShowPdfDataListVisibility");
            }
        }
        private Visibility _PdfDateFormatVisibility = Visibility.Visible;
        public Visibility PdfDateFormatVisibility
        {
            get { return _PdfDateFormatVisibility; }
            set
            {
                _PdfDateFormatVisibility = value;
                RaisePropertyChanged("PdfDateFormatVisibility");
            }
        }




        /// <summary>
        /// Per-instance list, filled with every language at construction and replaced by the
        /// device's filtered list in SetConfigPdfOptionViewModelsValue.
        /// </summary>
        private List<TimeZoneComBoxSource> _PdfLanguageItemsSource = GetPdfLanguageList();
        /// <summary>
        /// Builds a new list of six entries each call, pairing a localized display name from the
        /// theme resources with a two-digit code from "00" to "05"; the title command compares
        /// against "01".
        /// </summary>
        private static List<TimeZoneComBoxSource> GetPdfLanguageList()
        {
            List<TimeZoneComBoxSource> languageSources = new List<TimeZoneComBoxSource>();
            languageSources.Add(new TimeZoneComBoxSource(
                          "Config".GetThemeRes("Language_en_us").ToString(),
                          "00"));
            languageSources.Add(new TimeZoneComBoxSource(
                          "Config".GetThemeRes("Language_zh_cn").ToString(),
                          "01"));
            languageSources.Add(new TimeZoneComBoxSource(
                         "Config".GetThemeRes("Language_de_de").ToString(),
                         "02"));
            languageSources.Add(new TimeZoneComBoxSource(
                          "Config".GetThemeRes("Language_fr_fr").ToString(),
                          "03"));
            languageSources.Add(new TimeZoneComBoxSource(
                          "Config".GetThemeRes("Language_es_es").ToString(),
                          "04"));
            languageSources.Add(new TimeZoneComBoxSource(
                          "Config".GetThemeRes("Language_nl_nl").ToString(),
                          "05"));
            return languageSources;
        }
        public List<TimeZoneComBoxSource> PdfLanguageItemsSource
        {
            get { return _PdfLanguageItemsSource; }
            set
            {
                _PdfLanguageItemsSource = value;
                RaisePropertyChanged("PdfLanguageItemsSource");

            }
        }


        /// <summary>
        /// Mirrors the chosen entry's code into LanguageSelectedValue; a null assignment leaves the
        /// previously mirrored code unchanged.
        /// </summary>
        public TimeZoneComBoxSource PdfLanguageSelectedValue
        {
            get { return _PdfLanguageSelectedValue; }
            set
            {
                _PdfLanguageSelectedValue = value;
                if (value != null)
                    LanguageSelectedValue = value.Value;
                RaisePropertyChanged("PdfLanguageSelectedValue");

            }
        }


        /// <summary>
        /// SetPdfLanguage writes this property, not PdfLanguageSelectedValue, so it does not update
        /// LanguageSelectedValue itself.
        /// </summary>
        private TimeZoneComBoxSource _PdfLanguageSelectedItem = null;
        public TimeZoneComBoxSource PdfLanguageSelectedItem
        {
            get { return _PdfLanguageSelectedItem; }
            set
            {
                _PdfLanguageSelectedItem = value;
                RaisePropertyChanged("PdfLanguageSelectedItem");
            }
        }



        /// <summary>
        /// Plain auto-property that raises no change notification; it only changes through the
        /// PdfLanguageSelectedValue setter.
        /// </summary>
        public string LanguageSelectedValue { get; set; }

        #endregion

        #region Highlights

        private bool _TimeZoneIsEnabled = true;
        public bool TimeZoneIsEnabled
        {
            get { return _TimeZoneIsEnabled; }
            set
            {
                _TimeZoneIsEnabled = value;
                RaisePropertyChanged("TimeZoneIsEnabled");
            }
        }

        /// <summary>
        /// Read once when the instance is created, from whether the local zone is in daylight
        /// saving time at that moment; it is not refreshed later.
        /// </summary>
        private bool _DSTIsChecked = TimeZoneInfo.Local.IsDaylightSavingTime(DateTime.Now);
        public bool DSTIsChecked
        {
            get { return _DSTIsChecked; }
            set
            {
                _DSTIsChecked = value;
                RaisePropertyChanged("DSTIsChecked");
            }
        }

        /// <summary>
        /// Static, so every instance shares one list, built from the system time zones when the
        /// type is first used.
        /// </summary>
        private static List<TimeZoneComBoxSource> _TimeZoneComBoxSource = GetTimeZoneList();

        private static List<TimeZoneComBoxSource> GetTimeZoneList()
        {
            List<TimeZoneComBoxSource> timeZoneSources = new List<TimeZoneComBoxSource>();
            foreach (TimeZoneInfo info in TimeZoneInfo.GetSystemTimeZones())
            {
                TimeZoneComBoxSource timeZoneSource = new TimeZoneComBoxSource();
                timeZoneSource.Key = info.DisplayName;
                // The code comes from BaseUtcOffset only, so zones with the same base offset get
                // the same Value; for example two zones both at UTC+01:00 carry identical codes.
                timeZoneSource.Value = DordaRelHelper.Offset2TimezoneHex(info.BaseUtcOffset);
                timeZoneSources.Add(timeZoneSource);
            }
            return timeZoneSources;
        }

        /// <summary>
        /// The setter replaces the shared static list, so the change is seen by every instance of
        /// this class.
        /// </summary>
        public List<TimeZoneComBoxSource> TimeZoneItemsSource
        {
            get { return _TimeZoneComBoxSource; }
            set
            {
                _TimeZoneComBoxSource = value;
                RaisePropertyChanged("TimeZoneItemsSource");
            }
        }

        /// <summary>
        /// Copies the chosen entry's code into TimeSelectedValue only when the value is not null.
        /// </summary>
        public TimeZoneComBoxSource TimeZoneSelectedValue
        {
            get { return _TimeZoneSelectedValue; }
            set
            {
                _TimeZoneSelectedValue = value;
                if (_TimeZoneSelectedValue != null)
                {
                    TimeSelectedValue = _TimeZoneSelectedValue.Value;
                }
                RaisePropertyChanged("TimeZoneSelectedValue");

            }
        }

        public string TimeSelectedValue { get; set; }

        /// <summary>
        /// Initial selection is the system entry whose display name equals the local zone's;
        /// Take(1) keeps SingleOrDefault from throwing, and it is null when nothing matches.
        /// </summary>
        private TimeZoneComBoxSource _TimeZoneSelectedItem = _TimeZoneComBoxSource.Where(d => d.Key == TimeZoneInfo.Local.DisplayName).Take(1).SingleOrDefault();
        public TimeZoneComBoxSource TimeZoneSelectedItem
        {
            get { return _TimeZoneSelectedItem; }
            set
            {
                _TimeZoneSelectedItem = value;
                RaisePropertyChanged("TimeZoneSelectedItem");
            }
        }

        #endregion

        /// <summary>
        /// 报告名称的文本变更命令
        /// </summary>
        public ICommand PdfReportTitleTextChangedCommand
        {
            get
            {
                if (_PdfReportTitleTextChangedCommand == null)
                {
                    _PdfReportTitleTextChangedCommand =
                        new DelegateCommand(() =>
                        {
                            // Only one kind of character is removed per run, then it returns; for
                            // "a(b)" the first run leaves "ab)", and the ")" goes only when the
                            // command runs again. oldConfigDescription is not updated on these
                            // early returns.
                            if (PdfReportTitleText.IndexOf('\\') > -1)
                            {
                                PdfReportTitleText = PdfReportTitleText.Replace("\\", "");
                                return;
                            }

                            if (PdfReportTitleText.IndexOf('(') > -1)
                            {
                                PdfReportTitleText = PdfReportTitleText.Replace("(", "");
                                return;
                            }

                            if (PdfReportTitleText.IndexOf(')') > -1)
                            {
                                PdfReportTitleText = PdfReportTitleText.Replace(")", "");
                                return;
                            }

                            if (PdfReportTitleText.IndexOf('{') > -1)
                            {
                                PdfReportTitleText = PdfReportTitleText.Replace("{", "");
                                return;
                            }

                            if (PdfReportTitleText.IndexOf('}') > -1)
                            {
                                PdfReportTitleText = PdfReportTitleText.Replace("}", "");
                                return;
                            }

                            // 设置显示标题的宽度
                            int mLimitWidth = 280;
                            //检查文本宽度，如果超了，恢复到oldConfigDescription

                            if (PdfLanguageSelectedValue == null)
                            {
                                // With no language chosen the text is neither checked nor recorded
                                // as accepted.
                                return;
                            }

                            // The checks below depend on the language code, so the same title can
                            // pass under one language and be reverted under another.
                            string languageString = PdfLanguageSelectedValue.Value;

                            //可固件升级的型号且语言为Language_zh_cn(01)时，按GB2312编码，最多80字节
                            if(GlobalCommon.ifUpdateFirmware() && languageString == "01")
                            {
                                byte[] peportTitle = Utils.StringGB2312DecodeToByte(PdfReportTitleText);
                                // Counts encoded bytes, not characters, so a double-byte character
                                // uses more of the limit than an ASCII one.
                                if (peportTitle.Length > 80)
                                {
                                    PdfReportTitleText = oldConfigDescription;
                                    return;
                                }
                            }
                            else
                            {

                                // Text rejected by Utils.IsAllDBC is replaced as a whole by the
                                // last accepted title, not trimmed.
                                if (!Utils.IsAllDBC(PdfReportTitleText))
                                {
                                    PdfReportTitleText = oldConfigDescription;
                                    return;
                                }
                                // Measured width is rounded up before the comparison, so a width
                                // of 280.2 becomes 281 and is rejected against the limit of 280.
                                int length = (int)Math.Ceiling(DordaRelHelper.Measure(PdfReportTitleText));
                                if (length > mLimitWidth)
                                {
                                    PdfReportTitleText = oldConfigDescription;
                                    return;
                                }
                            }
                           
                            // Reached only when every check passed; this becomes the text restored
                            // by the next rejected edit.
                            oldConfigDescription = PdfReportTitleText;
                        });
                }

                return _PdfReportTitleTextChangedCommand;
            }
        }

        /// <summary>
        /// Starts empty, so a rejected edit before any accepted one clears the title.
        /// </summary>
        private string oldConfigDescription = "";


        public ICommand PdfLangSelectedChangedCommand
        {
            get
            {
                if (_PdfLangSelectedChangedCommand == null)
                {
                    _PdfLangSelectedChangedCommand =
                        new DelegateCommand<ComboBox>((cbo) =>
                        {
                            //由于Pdf的语言导致的Tripdesc限制带来影响，现在Pdf语言改变时，也会将Tripdesc清空

                            if (PdfLanguageSelectedValue == null)
                            {
                                return;
                            }

                            Console.WriteLine(PdfLanguageSelectedValue.Value);

                            // Models for which GlobalCommon.ifUpdateFirmware returns false keep
                            // their title and description when the language changes.
                            if (GlobalCommon.ifUpdateFirmware())
                            {
                                //固件升级设备 事件触发后 清空 Pdf title和 title description
                                Config winConfig = cbo.GetParentObject<Config>();
                                // Without an enclosing Config window nothing is cleared, including
                                // the report title.
                                if (winConfig == null)
                                {
                                    return;
                                }
                                ConfigViewModel configContext = winConfig.DataContext as ConfigViewModel;

                                if (!String.IsNullOrWhiteSpace(configContext.StrTripdescValue))
                                {
                                    configContext.StrTripdescValue = "";//清空描述
                                }
                                // oldConfigDescription keeps its earlier value, so a later
                                // rejected edit can restore the title from before the language
                                // change.
                                PdfReportTitleText = "";
                            }
                        });
                }

                return _PdfLangSelectedChangedCommand;
            }
        }

        //Config页面语言列表从SendSetting设备端返回命令获取，下面方法给页面的pdf选项中的语言下拉框初始设置值
        public void SetPdfLanguage(string language)
        {
            // Picks the item whose Value equals the language code. Blank or unknown codes fall
            // back to the first item, or to null when the item list is empty.
            if (!String.IsNullOrWhiteSpace(language))
            {
                // Searches the current items source, so after SetConfigPdfOptionViewModelsValue
                // narrows the list, a code the device does not offer falls back to its first
                // entry.
                TimeZoneComBoxSource q = _PdfLanguageItemsSource.Where(T => T.Value == language).Take(1).FirstOrDefault();

                if (q != null)
                {
                    PdfLanguageSelectedItem = q;
                }
                else
                {
                    PdfLanguageSelectedItem = _PdfLanguageItemsSource.FirstOrDefault();//不满足，指向设备语言列表的第一个项
                }

            }
            else//如果返回的反馈字段为空，将下拉框设置为设备语言列表的第一个项
            {
                PdfLanguageSelectedItem = _PdfLanguageItemsSource.FirstOrDefault();
            }



        }

        //Config页面Pdf默认的时间格式，下面方法给页面的pdf选项中的时间格式下拉框初始设置值
        public void SetPdfDefaultDateFormat(string formatStr)
        {
            if (String.IsNullOrWhiteSpace(formatStr))
            {
                // Blank input selects the entry at index 1, the YYYY/MM/DD format in the list
                // above.
                SelectedDateFormat = _DateFormat[1];//如果返回的反馈字段为空，将下拉框设置为YYYY/MM/DD项
            }
            else
            {
                // The name must match exactly, such as "DD/MM/YYYY"; an unmatched name sets the
                // selection to null instead of keeping the previous one.
                SelectedDateFormat = _DateFormat.Where(T => T.Name == formatStr).Take(1).SingleOrDefault();
            }
        }


        //Config页面PDF是否显示数据，下面方法给Pdf选项的PDF详细信息报告（Stop）TabularData表格数据checkbox初始设置值
        public void SetPdfShowTabularData(bool isShow)
        {
            ShowTabularIsChecked = isShow;
        }

        //读取Config页面Pdf格式（时间格式），下面方法给页面的pdf选项中的时间格式下拉框初始设置值
        public void SetPdfDataFormat(int format)
        {
            // Negative values are ignored and leave the current value; zero and above are stored
            // without checking against the three list IDs.
            if (format < 0)
                return;

            DateFormatSelectedValue = format;
        }

        public void InitPdfDateFormat()
        {
        }

        /// <summary>
        /// 刷新该页面的值，赋初值等等操作，加载时候，Config页面加载时候重置参数
        /// </summary>
        /// <param name="Info"></param>
        public void SetConfigPdfOptionViewModelsValue(ConnectedInfo Info)
        {
            // With no device only the title is cleared; enable flags, lists and selections keep
            // their previous values.
            if (Info == null)
            {
                PdfReportTitleText = "";
                return;
            }
            else
            {
                //设置Pdf的Language of Report

                PdfLanguageIsEnabled = Info.IsSetLanguage;

                //设置Pdf的Report Title

                PdfReportTitleIsEnabled = Info.IsSetPDFReportTitle;

                //设置Pdf的Language Value
                var pdfLanguageInfo = (from A in GetPdfLanguageList() join B in Info.PdfLanguages on A.Value equals B select new TimeZoneComBoxSource { Key = A.Key, Value = A.Value }).ToList();
                // The join keeps the order of GetPdfLanguageList, not of Info.PdfLanguages, so
                // codes ["03","00"] give the "00" entry then the "03" entry; a code listed twice
                // yields two entries. The list must be replaced before SetPdfLanguage below so its
                // lookup searches only the device's languages.
                PdfLanguageItemsSource = pdfLanguageInfo;


                //S4U_配置：该型号支持多种语言，所以如果用户已经修改了语言，则需要记忆用户修改的语言
                SetPdfLanguage(GlobalCommon.GlobalProfile.DefaultLanguage);

                //设置Pdf的日期格式及其可见度
                SetPdfDefaultDateFormat(GlobalCommon.GlobalProfile.DefaultPdfDateFormat);
                // Hidden rather than Collapsed, so the control keeps its layout space while
                // invisible; the data-list flag below works the same way.
                if (Info.IsShowDateFormat)
                    PdfDateFormatVisibility = Visibility.Visible;
                else
                    PdfDateFormatVisibility = Visibility.Hidden;

                if (Info.IsShowDatalstIndPdf)
                    ShowPdfDataListVisibility = Visibility.Visible;
                else
                    ShowPdfDataListVisibility = Visibility.Hidden;

                // A missing or empty saved time zone leaves the current selection and
                // TimeSelectedValue as they are.
                if (GlobalCommon.GlobalProfile.DefaultTimeZone != null && GlobalCommon.GlobalProfile.DefaultTimeZone != "")
                {
                    // Set directly because assigning TimeZoneSelectedItem does not update
                    // TimeSelectedValue.
                    TimeSelectedValue = GlobalCommon.GlobalProfile.DefaultTimeZone;
                    // Matches by offset code, so when several zones share it the first in the
                    // system list is chosen; an unknown code sets the selection to null.
                    TimeZoneSelectedItem = _TimeZoneComBoxSource.Where(T => T.Value == GlobalCommon.GlobalProfile.DefaultTimeZone).Take(1).SingleOrDefault();
                }

            }
        }

    }
}
