/*
 * Holds the handlers behind the alarm configuration screen. Each ICommand is bound to a checkbox
 * or text box and receives a ConfigAlarmsModel as its command parameter, and the handler edits
 * that model's flags, row numbers, visibilities and warning texts in place. The checked and
 * unchecked handlers switch which inputs are enabled and tie the channel checkboxes (CH1, CH2) to
 * their limit checkboxes, undoing an uncheck that would leave nothing selected. The text-changed
 * handler trims every numeric field to one decimal place. Each lost-focus handler checks one field
 * against the device's measurement range and against the order of its sibling limits, then shows
 * or clears that field's warning icon and message. The only state kept here is the four symbol
 * visibilities, which AlarmDelayTimeUI sets from GlobalCommon.ifReplaceGtSymbol at construction
 * and again when the multiple or high-low alarm mode is chosen.
 */
using System;
using System.Linq;
using System.Text;
using Microsoft.Expression.Interactivity.Core;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Practices.Prism.ViewModel;
using System.Windows.Input;
using TempCentre;
using System.Text.RegularExpressions;
using TempCentre.DeviceManage.Models;
using DordaRelCommon;
using DordaRelCommon.Localization;

namespace TempCentre.DeviceManage.ViewModels
{
    /// <summary>
    /// Derives from Prism's NotificationObject so the symbol visibility setters can raise
    /// PropertyChanged. No model is stored in a field; every handler gets the ConfigAlarmsModel it
    /// works on from the command parameter, so one instance can serve any model the view passes.
    /// </summary>
    public class ConfigAlarmsModels : NotificationObject
    {
        private Visibility _GtLtSymbolVisibility = Visibility.Visible;//是否需要更换非大于小于的符号
        private Visibility _GtLtSymbolVisibility2 = Visibility.Visible;//是否需要更换非大于小于的符号
        private Visibility _GtEqSymbolVisibility = Visibility.Visible;//是否需要更换非大于小于的符号
        private Visibility _GtEqSymbolVisibility2 = Visibility.Visible;//是否需要更换非大于小于的符号
        /// <summary>
        /// These three messages are read from the "Config" theme resources once, when the instance
        /// is created, and are not reassigned afterwards, so every validation message this instance
        /// builds uses the text that was current at construction.
        /// </summary>
        private string strAlarmHighLimitInvalid = ThemResExt.GetThemeRes("Config", "AlarmHighLimitInvalid").ToString();//"报警上限设置无效。"
        private string strAlarmLowLimitInvalid = ThemResExt.GetThemeRes("Config", "AlarmLowLimitInvalid").ToString();//"报警下限设置无效。"
        /// <summary>
        /// Appended by each lost-focus check when a lower limit is not strictly below the higher
        /// one. The A-series and L3 checks prefix it with the field name so the user can tell which
        /// limit is wrong.
        /// </summary>
        private string strHighLimitMoreThanLowLimit = ThemResExt.GetThemeRes("Config", "HighLimitMoreThanLowLimit").ToString();//"上限设置值必须大于下限。"

        #region 构造函数
        /// <summary>
        /// Wires every command to its handler. All handlers take the model as their argument, so
        /// the view must pass the ConfigAlarmsModel as CommandParameter on each binding.
        /// </summary>
        public ConfigAlarmsModels()
        {
            // The three alarm-mode commands (plain alarm, high/low alarm, multiple alarm) each
            // switch which panels of the model are visible.
            this.AlarmsCheckedCommand = new ActionCommand(AlarmsChecked);
            this.HighLowAlarmsCheckedCommand = new ActionCommand(HighLowAlarms);
            this.MultipleCheckedCommand = new ActionCommand(MultipleChecked);
            // Channel checkboxes: checking shows the channel's block and selects both of its
            // limits; unchecking hides the block and can be undone when the other channel is also
            // off.
            this.CH1CheckedCommand = new ActionCommand(CH1Checked);
            this.CH2CheckedCommand = new ActionCommand(CH2Checked);
            this.CH1UncheckedCommand = new ActionCommand(CH1Unchecked);
            this.CH2UncheckedCommand = new ActionCommand(CH2Unchecked);

            // Checked handlers for the limit checkboxes only enable the matching input; the
            // unchecked handlers further down also enforce the rule that a selection cannot become
            // empty.
            this.THighCheckedCommand = new ActionCommand(THighChecked);
            this.TLowCheckedCommand = new ActionCommand(TLowChecked);
            this.HHighCheckedCommand = new ActionCommand(HHighChecked);
            this.HLowCheckedCommand = new ActionCommand(HLowChecked);
            this.A1CheckedCommand = new ActionCommand(A1Checked);
            this.A2CheckedCommand = new ActionCommand(A2Checked);
            this.A6CheckedCommand = new ActionCommand(A6Checked);
            this.L3CheckedCommand = new ActionCommand(L3Checked);

            this.THighUncheckedCommand = new ActionCommand(THighUnchecked);
            this.TLowUncheckedCommand = new ActionCommand(TLowUnchecked);
            this.HHighUncheckedCommand = new ActionCommand(HHighUnchecked);
            this.HLowUncheckedCommand = new ActionCommand(HLowUnchecked);
            this.A1UncheckedCommand = new ActionCommand(A1Unchecked);
            this.A2UncheckedCommand = new ActionCommand(A2Unchecked);
            this.A6UncheckedCommand = new ActionCommand(A6Unchecked);
            this.L3UncheckedCommand = new ActionCommand(L3Unchecked);

            // All text-changed commands share one handler, and that handler normalizes every
            // numeric field of the model, not only the box that raised the event.
            this.THighTextChangedCommand = new ActionCommand(TextChanged);
            this.TLowTextChangedCommand = new ActionCommand(TextChanged);
            this.HHighTextChangedCommand = new ActionCommand(TextChanged);
            this.HLowTextChangedCommand = new ActionCommand(TextChanged);
            this.A1TextChangedCommand = new ActionCommand(TextChanged);
            this.A2TextChangedCommand = new ActionCommand(TextChanged);
            this.A3TextChangedCommand = new ActionCommand(TextChanged);
            this.A5TextChangedCommand = new ActionCommand(TextChanged);
            this.A6TextChangedCommand = new ActionCommand(TextChanged);
            this.A6TextChangedCommand = new ActionCommand(TextChanged);
            this.L3TextChangedCommand = new ActionCommand(TextChanged);

            // Each lost-focus command has its own handler because each field is checked against a
            // different set of siblings and writes its own warning icon and message.
            this.THighLostFocusCommand = new ActionCommand(THighLostFocus);
            this.TLowLostFocusCommand = new ActionCommand(TLowLostFocus);
            this.HHighLostFocusCommand = new ActionCommand(HHighLostFocus);
            this.HLowLostFocusCommand = new ActionCommand(HLowLostFocus);
            this.A1LostFocusCommand = new ActionCommand(A1LostFocus);
            this.A2LostFocusCommand = new ActionCommand(A2LostFocus);
            this.A3LostFocusCommand = new ActionCommand(A3LostFocus);
            this.A5LostFocusCommand = new ActionCommand(A5LostFocus);
            this.A6LostFocusCommand = new ActionCommand(A6LostFocus);
            this.L3LostFocusCommand = new ActionCommand(L3LostFocus);

            // Runs last so the symbol visibilities match the current setting from the start; the
            // field initializers make all four Visible, and without this call both symbol sets
            // would show together.
            AlarmDelayTimeUI();
        }

        /// <summary>
        /// 根据设置切换大于小于符号与大于等于符号的可见性
        /// </summary>
        private void AlarmDelayTimeUI()
        {
            // When the setting is on, the strict symbols (< and >) are shown and the "or equal"
            // symbols are hidden; otherwise the opposite. Each setter raises PropertyChanged, so
            // the view follows right away.
            if (GlobalCommon.ifReplaceGtSymbol())
            {
                GtEqSymbolVisibility = Visibility.Collapsed;
                GtEqSymbolVisibility2 = Visibility.Collapsed;
                GtLtSymbolVisibility = Visibility.Visible;
                GtLtSymbolVisibility2 = Visibility.Visible;
            }
            else
            {
                GtLtSymbolVisibility = Visibility.Collapsed;
                GtLtSymbolVisibility2 = Visibility.Collapsed;
                GtEqSymbolVisibility = Visibility.Visible;
                GtEqSymbolVisibility2 = Visibility.Visible;
            }
        }
        #endregion

        #region 文本框内容清除负号
        #region 文本框内容清除负号
        /// <summary>
        /// Part of the text-changed command set; like the others, it is bound to TextChanged in the
        /// constructor.
        /// </summary>
        public ICommand A6TextChangedCommand { get; private set; }
        public ICommand L3TextChangedCommand { get; private set; }
        public ICommand A3TextChangedCommand { get; private set; }
        #endregion

        #region 大于小于等于符号可见性
        /// <summary>
        /// 大于小于等于符号可见性 单个
        /// </summary>
        public Visibility GtLtSymbolVisibility
        {
            // Written by AlarmDelayTimeUI and read by the view; it is the counterpart of
            // GtEqSymbolVisibility, and AlarmDelayTimeUI always makes exactly one of the two
            // Visible.
            get { return _GtLtSymbolVisibility; }
            set
            {
                // The setter raises PropertyChanged on every assignment, even when the value does
                // not change.
                _GtLtSymbolVisibility = value;
                this.RaisePropertyChanged("GtLtSymbolVisibility");
            }
        }
        /// <summary>
        /// 大于小于等于符号可见性 多个
        /// </summary>
        public Visibility GtLtSymbolVisibility2
        {
            // The "2" variant also depends on the humidity block: HighLowAlarms narrows it to
            // Collapsed when VisibilityH is not Visible.
            get { return _GtLtSymbolVisibility2; }
            set
            {
                // Assigned twice in a row during HighLowAlarms (first by AlarmDelayTimeUI, then by
                // JudgeGtLtEq2Visibilty), so bindings may see a brief Visible before the final
                // value.
                _GtLtSymbolVisibility2 = value;
                this.RaisePropertyChanged("GtLtSymbolVisibility2");
            }
        }
        /// <summary>
        /// 大于小于等于符号可见性 单个
        /// </summary>
        public Visibility GtEqSymbolVisibility
        {
            // Shown when GlobalCommon.ifReplaceGtSymbol returns false, alongside the "≦"/"≧"
            // strings that MultipleChecked and HighLowAlarms put into the model.
            get { return _GtEqSymbolVisibility; }
            set
            {
                _GtEqSymbolVisibility = value;
                this.RaisePropertyChanged("GtEqSymbolVisibility");
            }
        }
        /// <summary>
        /// 大于小于等于符号可见性 多个
        /// </summary>
        public Visibility GtEqSymbolVisibility2
        {
            // Like GtLtSymbolVisibility2, this is recomputed in HighLowAlarms from its freshly
            // reset value and the humidity block visibility.
            get { return _GtEqSymbolVisibility2; }
            set
            {
                _GtEqSymbolVisibility2 = value;
                this.RaisePropertyChanged("GtEqSymbolVisibility2");
            }
        }
        #endregion

        /// <summary>
        /// Text-changed commands for the remaining numeric fields; all point at the same
        /// TextChanged method.
        /// </summary>
        public ICommand A5TextChangedCommand { get; private set; }
        public ICommand A2TextChangedCommand { get; private set; }
        public ICommand A1TextChangedCommand { get; private set; }
        public ICommand HLowTextChangedCommand { get; private set; }
        public ICommand HHighTextChangedCommand { get; private set; }
        public ICommand TLowTextChangedCommand { get; private set; }
        public ICommand THighTextChangedCommand { get; private set; }
        /// <summary>
        /// 文本框内容改变，数值格式不正确时保留一位小数
        /// </summary>
        /// <param name="arg"></param>
        public void TextChanged(object arg)
        {
            // The argument must be a ConfigAlarmsModel; with any other object the as-cast yields
            // null and the first member access throws NullReferenceException.
            ConfigAlarmsModel model = arg as ConfigAlarmsModel;
            // Each of the ten nullable fields is handled on its own: null is skipped, a value
            // whose text fits IsMatch is left alone, and any other value is rounded to one decimal
            // place by formatting with "0.0" and parsing back.
            if (model.THighIsValue.HasValue)
            {
                // Decimal keeps its scale in ToString, so 1.50 gives "1.50", which fails IsMatch
                // (two decimals) and becomes 1.5; 12.34 becomes 12.3, while 12 or 12.3 pass
                // unchanged.
                if (!IsMatch(model.THighIsValue.Value.ToString()))
                    model.THighIsValue = Convert.ToDecimal(model.THighIsValue.Value.ToString("0.0"));
            }
            if (model.TLowIsValue.HasValue)
            {
                if (!IsMatch(model.TLowIsValue.Value.ToString()))
                    model.TLowIsValue = Convert.ToDecimal(model.TLowIsValue.Value.ToString("0.0"));
            }
            if (model.HHighValue.HasValue)
            {
                if (!IsMatch(model.HHighValue.Value.ToString()))
                    model.HHighValue = Convert.ToDecimal(model.HHighValue.Value.ToString("0.0"));
            }
            if (model.HLowValue.HasValue)
            {
                if (!IsMatch(model.HLowValue.Value.ToString()))
                    model.HLowValue = Convert.ToDecimal(model.HLowValue.Value.ToString("0.0"));
            }

            // The same one-decimal rule covers the A-series alarm levels and L3 as well as the
            // temperature and humidity limits above.
            if (model.A1Value.HasValue)
            {
                if (!IsMatch(model.A1Value.Value.ToString()))
                    model.A1Value = Convert.ToDecimal(model.A1Value.Value.ToString("0.0"));
            }
            if (model.A2Value.HasValue)
            {
                if (!IsMatch(model.A2Value.Value.ToString()))
                    model.A2Value = Convert.ToDecimal(model.A2Value.Value.ToString("0.0"));
            }
            if (model.A3Value.HasValue)
            {
                if (!IsMatch(model.A3Value.Value.ToString()))
                    model.A3Value = Convert.ToDecimal(model.A3Value.Value.ToString("0.0"));
            }
            if (model.A5Value.HasValue)
            {
                if (!IsMatch(model.A5Value.Value.ToString()))
                    model.A5Value = Convert.ToDecimal(model.A5Value.Value.ToString("0.0"));
            }
            if (model.A6Value.HasValue)
            {
                if (!IsMatch(model.A6Value.Value.ToString()))
                    model.A6Value = Convert.ToDecimal(model.A6Value.Value.ToString("0.0"));
            }
            if (model.L3Value.HasValue)
            {
                // Writing back to the model changes the bound property, which can raise another
                // text change; on that pass the value already has at most one decimal and is left
                // unchanged.
                if (!IsMatch(model.L3Value.Value.ToString()))
                    model.L3Value = Convert.ToDecimal(model.L3Value.Value.ToString("0.0"));
            }
        }

        /// <summary>
        /// 判断输入数据是否正确
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        private bool IsMatch(string text)
        {
            // Optional leading sign, one or more digits, then an optional '.' or '/' and at most
            // one more digit, anchored at both ends. "-12.5", "+7" and "1234.5" match; "12.34",
            // ".5" and "" do not.
            string pattern = "^[-+]?[0-9]+[/.]?[0-9]?$";
            Regex reg = new Regex(pattern);
            // Returns true only when the whole string has this shape, which is why values with two
            // or more decimal places are sent back through the "0.0" rounding in TextChanged.
            return reg.IsMatch(text);
        }
        #endregion

        #region CheckBox取消CH1勾选
        /// <summary>
        /// Bound to the CH1 checkbox's uncheck event.
        /// </summary>
        public ICommand CH1UncheckedCommand { get; private set; }
        /// <summary>
        /// CheckBox取消CH1勾选
        /// </summary>
        /// <param name="arg"></param>
        public void CH1Unchecked(object arg)
        {
            // The temperature block is hidden first and the three row values move to 0, 1 and 2,
            // the same values that CH1Checked sets to 4, 5 and 6.
            ConfigAlarmsModel model = arg as ConfigAlarmsModel;
            model.HUpRow = 0;
            model.LineRow = 1;
            model.HDownRow = 2;
            model.VisibilityT = Visibility.Collapsed;
            model.VisibilityChannelT = Visibility.Collapsed;

            // At least one of CH1 and CH2 must stay checked. When CH2 is also off, the CH1 uncheck
            // is reverted, its rows and block shown again, and the localized message is shown.
            if (!model.CH2IsChecked)//CH1和CH2不全为空
            {
                // Restores exactly what CH1Checked sets for rows and visibility, but
                // THighIsChecked and TLowIsChecked are left as they are.
                model.CH1IsChecked = true;
                model.HUpRow = 4;
                model.LineRow = 5;
                model.HDownRow = 6;
                model.VisibilityT = Visibility.Visible;
                model.VisibilityChannelT = Visibility.Visible;
                // MessageBox.Show blocks until the user closes it, and the checkbox has already
                // been set back to checked by then.
                MessageBox.Show(ThemResExt.GetThemeRes("Config", "CHCheckedMessage").ToString());
            }
        }
        #endregion

        #region CheckBox取消CH2勾选
        /// <summary>
        /// Bound to the CH2 checkbox's uncheck event.
        /// </summary>
        public ICommand CH2UncheckedCommand { get; private set; }
        /// <summary>
        /// CheckBox取消CH2勾选
        /// </summary>
        /// <param name="arg"></param>
        public void CH2Unchecked(object arg)
        {
            ConfigAlarmsModel model = arg as ConfigAlarmsModel;
            // Hides the humidity block; unlike CH1, CH2 has no row values to move.
            model.VisibilityH = Visibility.Collapsed;
            model.VisibilityChannelH = Visibility.Collapsed;
            // Mirror of the CH1 rule: if CH1 is already off, CH2 is forced back on, its block shown
            // again, and the same message is shown.
            if (!model.CH1IsChecked)//CH1和CH2不全为空
            {
                // Forces CH2 back on when CH1 is already off, so unchecking both channels is never
                // kept.
                model.CH2IsChecked = true;
                model.VisibilityH = Visibility.Visible;
                model.VisibilityChannelH = Visibility.Visible;
                MessageBox.Show(ThemResExt.GetThemeRes("Config", "CHCheckedMessage").ToString());
            }
        }
        #endregion

        #region CheckBox取消A6勾选
        /// <summary>
        /// Bound to the A6 checkbox's uncheck event.
        /// </summary>
        public ICommand A6UncheckedCommand { get; private set; }
        /// <summary>
        /// CheckBox取消A6勾选
        /// </summary>
        /// <param name="arg"></param>
        public void A6Unchecked(object arg)
        {
            ConfigAlarmsModel model = arg as ConfigAlarmsModel;
            // Only the A6 input is disabled; its value stays in the model, and A6LostFocus and the
            // other A-series checks skip A6 while A6IsChecked is false (L3LostFocus does not).
            model.A6IsEnabled = false;
        }
        #endregion

        #region CheckBox取消L3勾选
        public ICommand L3UncheckedCommand { get; private set; }
        /// <summary>
        /// CheckBox取消L3勾选
        /// </summary>
        /// <param name="arg"></param>
        public void L3Unchecked(object arg)
        {
            ConfigAlarmsModel model = arg as ConfigAlarmsModel;
            // Disables the L3 input; the stored L3Value is kept.
            model.L3IsEnabled = false;
        }
        #endregion

        #region CheckBox取消A2勾选
        /// <summary>
        /// Bound to the A2 checkbox's uncheck event.
        /// </summary>
        public ICommand A2UncheckedCommand { get; private set; }
        /// <summary>
        /// CheckBox取消A2勾选
        /// </summary>
        /// <param name="arg"></param>
        public void A2Unchecked(object arg)
        {
            ConfigAlarmsModel model = arg as ConfigAlarmsModel;
            // A1 depends on A2: unchecking A2 also clears A1 and disables the A1 checkbox itself,
            // so A1 cannot be selected without A2.
            model.A2IsEnabled = false;
            model.A1IsChecked = false;//set A1 为false
            // A2Checked enables the A1 checkbox again but does not re-check A1; the user has to
            // select it again.
            model.A1CheckedIsEnabled = false;//set A1 CheckedIsEnabled属性
        }
        #endregion

        #region CheckBox取消A1勾选
        /// <summary>
        /// Bound to the A1 checkbox's uncheck event.
        /// </summary>
        public ICommand A1UncheckedCommand { get; private set; }
        /// <summary>
        /// CheckBox取消A1勾选
        /// </summary>
        /// <param name="arg"></param>
        public void A1Unchecked(object arg)
        {
            ConfigAlarmsModel model = arg as ConfigAlarmsModel;
            // Only the A1 input is disabled; A1IsChecked turning false also stops the A2, A3, A5,
            // A6 and L3 lost-focus checks from comparing against A1.
            model.A1IsEnabled = false;
        }
        #endregion

        #region CheckBox取消HLow勾选
        /// <summary>
        /// Bound to the HLow checkbox's uncheck event.
        /// </summary>
        public ICommand HLowUncheckedCommand { get; private set; }
        /// <summary>
        /// CheckBox取消HLow勾选
        /// </summary>
        /// <param name="arg"></param>
        public void HLowUnchecked(object arg)
        {
            ConfigAlarmsModel model = arg as ConfigAlarmsModel;
            // The input is disabled first, then the selection rule is applied.
            model.HLowIsEnabled = false;
            // If HLow was the last of the four limits still checked, it is checked again.
            // Otherwise, if HHigh is also off, no humidity limit remains and CH2 is cleared.
            // Example: THigh checked, HHigh off → CH2IsChecked becomes false. This handler does
            // not look at isHAisle.
            if (!model.HHighIsChecked && !model.TLowIsChecked && !model.THighIsChecked)
            {
                model.HLowIsChecked = true;
            }
            else if (!model.HHighIsChecked)
                model.CH2IsChecked = false;
        }
        #endregion

        #region CheckBox取消HHigh勾选
        /// <summary>
        /// Bound to the HHigh checkbox's uncheck event.
        /// </summary>
        public ICommand HHighUncheckedCommand { get; private set; }
        /// <summary>
        /// CheckBox取消HHigh勾选
        /// </summary>
        /// <param name="arg"></param>
        public void HHighUnchecked(object arg)
        {
            ConfigAlarmsModel model = arg as ConfigAlarmsModel;
            model.HHighIsEnabled = false;
            // Mirror of HLowUnchecked: HHigh is re-checked if every other limit is off, and CH2 is
            // cleared when HLow is also off.
            if (!model.HLowIsChecked && !model.TLowIsChecked && !model.THighIsChecked)
            {
                model.HHighIsChecked = true;
            }
            else if (!model.HLowIsChecked)
                model.CH2IsChecked = false;
        }
        #endregion

        #region CheckBox取消TLow勾选
        /// <summary>
        /// Bound to the TLow checkbox's uncheck event.
        /// </summary>
        public ICommand TLowUncheckedCommand { get; private set; }
        /// <summary>
        /// CheckBox取消TLow勾选
        /// </summary>
        /// <param name="arg"></param>
        public void TLowUnchecked(object arg)
        {
            ConfigAlarmsModel model = arg as ConfigAlarmsModel;
            // TLowIsEnabled is set to false before the rule below runs and is not set back on the
            // re-check path.
            model.TLowIsEnabled = false;
            // With isHAisle true, all four limits count, so TLow is re-checked only when HHigh,
            // HLow and THigh are all off. Without it only the two temperature limits count, and
            // TLow is re-checked whenever THigh is off. Each re-check returns before the channel
            // step.
            if (model.isHAisle)
            {
                if (!model.HHighIsChecked && !model.HLowIsChecked && !model.THighIsChecked)
                {
                    model.TLowIsChecked = true;
                    return;
                }
            }
            else
            {
                if (!model.THighIsChecked)
                {
                    model.TLowIsChecked = true;
                    return;
                }
            }
            // Reached only when another limit stays checked. If THigh is also off, no temperature
            // limit remains, so CH1 is cleared, but only while CH2 is on. Example: isHAisle, HHigh
            // checked, THigh off, CH2 on → CH1IsChecked becomes false.
            if (model.CH2IsChecked && !model.THighIsChecked)
            {
                model.CH1IsChecked = false;
            }
        }
        #endregion

        #region CheckBox取消THigh勾选
        /// <summary>
        /// Bound to the THigh checkbox's uncheck event.
        /// </summary>
        public ICommand THighUncheckedCommand { get; private set; }
        /// <summary>
        /// CheckBox取消THigh勾选
        /// </summary>
        /// <param name="arg"></param>
        public void THighUnchecked(object arg)
        {
            ConfigAlarmsModel model = arg as ConfigAlarmsModel;
            model.THighIsEnabled = false;
            // Same two-mode rule as TLowUnchecked with the roles of THigh and TLow swapped.
            if (model.isHAisle)
            {
                if (!model.HHighIsChecked && !model.HLowIsChecked && !model.TLowIsChecked)
                {
                    model.THighIsChecked = true;
                    return;
                }
            }
            else
            {
                if (!model.TLowIsChecked)
                {
                    model.THighIsChecked = true;
                    return;
                }
            }
            // Clears CH1 when neither temperature limit remains and CH2 still carries a selection,
            // so the channel state follows its limits.
            if (model.CH2IsChecked && !model.TLowIsChecked)
            {
                model.CH1IsChecked = false;
            }
        }
        #endregion

        #region CheckBox勾选CH2
        /// <summary>
        /// Bound to the CH2 checkbox's checked event.
        /// </summary>
        public ICommand CH2CheckedCommand { get; private set; }
        /// <summary>
        /// CheckBox勾选CH2
        /// </summary>
        /// <param name="arg"></param>
        public void CH2Checked(object arg)
        {
            ConfigAlarmsModel model = arg as ConfigAlarmsModel;
            model.VisibilityH = Visibility.Visible;
            model.VisibilityChannelH = Visibility.Visible;
            // Checking the channel selects both humidity limits at once; whether their inputs
            // become enabled depends on the HHigh/HLow checked handlers firing through the
            // bindings.
            model.HHighIsChecked = true;
            model.HLowIsChecked = true;
        }
        #endregion

        #region CheckBox勾选CH1
        /// <summary>
        /// Bound to the CH1 checkbox's checked event.
        /// </summary>
        public ICommand CH1CheckedCommand { get; private set; }
        /// <summary>
        /// CheckBox勾选CH1
        /// </summary>
        /// <param name="arg"></param>
        public void CH1Checked(object arg)
        {
            ConfigAlarmsModel model = arg as ConfigAlarmsModel;
            // Rows 4, 5 and 6 are the values CH1Unchecked moves back to 0, 1 and 2; both handlers
            // must keep the same numbers.
            model.HUpRow = 4;
            model.LineRow = 5;
            model.HDownRow = 6;
            model.VisibilityT = Visibility.Visible;
            model.VisibilityChannelT = Visibility.Visible;
            // Checking CH1 selects both temperature limits, as CH2Checked does for humidity.
            model.THighIsChecked = true;
            model.TLowIsChecked = true;
        }
        #endregion

        #region CheckBox勾选A6
        /// <summary>
        /// Bound to the A6 checkbox's checked event.
        /// </summary>
        public ICommand A6CheckedCommand { get; private set; }
        /// <summary>
        /// CheckBox勾选A6
        /// </summary>
        /// <param name="arg"></param>
        public void A6Checked(object arg)
        {
            ConfigAlarmsModel model = arg as ConfigAlarmsModel;
            // Enables the A6 input again; the value entered earlier is kept.
            model.A6IsEnabled = true;
        }
        #endregion

        #region CheckBox勾选L3
        public ICommand L3CheckedCommand { get; private set; }
        /// <summary>
        /// CheckBox勾选L3
        /// </summary>
        /// <param name="arg"></param>
        public void L3Checked(object arg)
        {
            ConfigAlarmsModel model = arg as ConfigAlarmsModel;
            // Enables the L3 input again.
            model.L3IsEnabled = true;
        }
        #endregion

        #region CheckBox勾选A2
        /// <summary>
        /// Bound to the A2 checkbox's checked event.
        /// </summary>
        public ICommand A2CheckedCommand { get; private set; }
        /// <summary>
        /// CheckBox勾选A2
        /// </summary>
        /// <param name="arg"></param>
        public void A2Checked(object arg)
        {
            ConfigAlarmsModel model = arg as ConfigAlarmsModel;
            model.A2IsEnabled = true;
            // Also enables the A1 checkbox, which A2Unchecked disabled, but leaves A1IsChecked
            // false.
            model.A1CheckedIsEnabled = true;
        }
        #endregion

        #region CheckBox勾选A1
        public ICommand A1CheckedCommand { get; private set; }
        /// <summary>
        /// CheckBox勾选A1
        /// </summary>
        /// <param name="arg"></param>
        public void A1Checked(object arg)
        {
            ConfigAlarmsModel model = arg as ConfigAlarmsModel;
            // Enables the A1 input.
            model.A1IsEnabled = true;
        }
        #endregion

        #region CheckBox勾选HLow
        public ICommand HLowCheckedCommand { get; private set; }
        /// <summary>
        /// CheckBox勾选HLow
        /// </summary>
        /// <param name="arg"></param>
        public void HLowChecked(object arg)
        {
            ConfigAlarmsModel model = arg as ConfigAlarmsModel;
            // Enables the HLow input; the four limit checked handlers only switch their own
            // IsEnabled flag.
            model.HLowIsEnabled = true;
        }
        #endregion

        #region CheckBox勾选HHigh
        public ICommand HHighCheckedCommand { get; private set; }
        /// <summary>
        /// CheckBox勾选HHigh
        /// </summary>
        /// <param name="arg"></param>
        public void HHighChecked(object arg)
        {
            ConfigAlarmsModel model = arg as ConfigAlarmsModel;
            model.HHighIsEnabled = true;
        }
        #endregion

        #region CheckBox勾选TLow
        public ICommand TLowCheckedCommand { get; private set; }
        /// <summary>
        /// CheckBox勾选TLow
        /// </summary>
        /// <param name="arg"></param>
        public void TLowChecked(object arg)
        {
            ConfigAlarmsModel model = arg as ConfigAlarmsModel;
            model.TLowIsEnabled = true;
        }
        #endregion

        #region CheckBox勾选THigh
        public ICommand THighCheckedCommand { get; private set; }
        /// <summary>
        /// CheckBox勾选THigh
        /// </summary>
        /// <param name="arg"></param>
        public void THighChecked(object arg)
        {
            ConfigAlarmsModel model = arg as ConfigAlarmsModel;
            model.THighIsEnabled = true;
        }
        #endregion

        #region CheckBox勾选报警机制中多重报警
        /// <summary>
        /// Bound to the multiple-alarm option.
        /// </summary>
        public ICommand MultipleCheckedCommand { get; private set; }
        /// <summary>
        /// CheckBox勾选报警机制中多重报警
        /// </summary>
        /// <param name="arg"></param>
        public void MultipleChecked(object arg)
        {
            ConfigAlarmsModel model = arg as ConfigAlarmsModel;
            // Multiple mode shows the multiple-alarm panel and the shared checked area and hides
            // the high/low panel, the reverse of HighLowAlarms for those two panels.
            model.VisibilityMultipleAlarms = Visibility.Visible;
            model.VisibilityChecked = Visibility.Visible;
            model.VisibilityHighLowAlarm = Visibility.Collapsed;
            // The symbol strings follow the same setting as AlarmDelayTimeUI: "<" and ">" when it
            // is on, "≦" and "≧" otherwise.
            if (GlobalCommon.ifReplaceGtSymbol())
            {
                model.LtSymbol = "<";
                model.GtSymbol = ">";
            }
            else
            {
                model.LtSymbol = "≦";
                model.GtSymbol = "≧";
            }
            // Resets all four symbol visibilities; in this mode the "2" variants are not narrowed
            // by the humidity block.
            AlarmDelayTimeUI();
        }
        #endregion

        #region CheckBox勾选报警机制中警报
        /// <summary>
        /// Bound to the plain alarm option.
        /// </summary>
        public ICommand AlarmsCheckedCommand { get; private set; }
        /// <summary>
        /// CheckBox勾选报警机制中警报
        /// </summary>
        /// <param name="arg"></param>
        public void AlarmsChecked(object arg)
        {
            ConfigAlarmsModel model = arg as ConfigAlarmsModel;
            // Plain alarm mode hides all three mode panels. It does not touch the symbol strings
            // or the symbol visibilities, so these keep whatever the last mode set.
            model.VisibilityMultipleAlarms = Visibility.Collapsed;
            model.VisibilityChecked = Visibility.Collapsed;
            model.VisibilityHighLowAlarm = Visibility.Collapsed;
        }
        #endregion

        #region CheckBox勾选报警机制中高低报警
        /// <summary>
        /// Bound to the high/low alarm option.
        /// </summary>
        public ICommand HighLowAlarmsCheckedCommand { get; private set; }
        /// <summary>
        /// CheckBox勾选报警机制中高低报警
        /// </summary>
        /// <param name="arg"></param>
        public void HighLowAlarms(object arg)
        {
            ConfigAlarmsModel model = arg as ConfigAlarmsModel;
            // High/low mode shows the checked area and the high/low panel and hides the
            // multiple-alarm panel.
            model.VisibilityMultipleAlarms = Visibility.Collapsed;
            model.VisibilityChecked = Visibility.Visible;
            model.VisibilityHighLowAlarm = Visibility.Visible;
            // The humidity block is shown only when the model's isHAisle flag is set; CH2's own
            // checked state is not looked at here.
            if (model.isHAisle)
            {
                model.VisibilityH = Visibility.Visible;
            }
            else
            {
                model.VisibilityH = Visibility.Collapsed;
            }
            // Same symbol choice as MultipleChecked.
            if (GlobalCommon.ifReplaceGtSymbol())
            {
                model.LtSymbol = "<";
                model.GtSymbol = ">";
            }
            else
            {
                model.LtSymbol = "≦";
                model.GtSymbol = "≧";
            }
            // Must run before the two lines below: it resets the "2" visibilities from the
            // setting, and the next step can only narrow a value to Collapsed, never restore
            // Visible.
            AlarmDelayTimeUI();
            // Example: setting on, isHAisle false → AlarmDelayTimeUI makes GtLtSymbolVisibility2
            // Visible, VisibilityH is Collapsed, so the result is Collapsed; with isHAisle true it
            // stays Visible.
            GtLtSymbolVisibility2 = JudgeGtLtEq2Visibilty(model.VisibilityH, GtLtSymbolVisibility2);
            GtEqSymbolVisibility2 = JudgeGtLtEq2Visibilty(model.VisibilityH, GtEqSymbolVisibility2);
        }

        /// <summary>
        /// 控制界面小于、等于符号是否显示
        /// </summary>
        /// <param name="VisibilityH"></param>
        /// <param name="Visibility2"></param>
        /// <returns></returns>
        private Visibility JudgeGtLtEq2Visibilty(Visibility VisibilityH, Visibility Visibility2)
        {
            // Acts as a logical AND: Visible only when both arguments are Visible. Any other pair,
            // including Hidden, gives Collapsed.
            if (VisibilityH == Visibility.Visible && Visibility2 == Visibility.Visible)
            {
                return Visibility.Visible;
            }
            else
            {
                return Visibility.Collapsed;
            }
        }
        #endregion

        #region 失去焦点检验HLow
        /// <summary>
        /// Bound to the HLow text box's lost-focus event.
        /// </summary>
        public ICommand HLowLostFocusCommand { get; private set; }
        /// <summary>
        /// 失去焦点检验HLow
        /// </summary>
        /// <param name="arg"></param>
        public void HLowLostFocus(object arg)
        {
            // Same model precondition as TextChanged. Warnings are collected in a StringBuilder;
            // AppendLine puts each one on its own line, so several problems show together.
            ConfigAlarmsModel model = arg as ConfigAlarmsModel;
            StringBuilder sb = new StringBuilder();
            // When HLowValue is null nothing is changed, and the icon and message keep the result
            // of the last check.
            if (model.HLowValue.HasValue)
            {
                // Humidity is checked against the device's humidity measurement limits from
                // conInfo without any unit conversion. Code 1 (above maximum) appends the
                // high-limit message, 2 (below minimum) the low-limit message, 0 nothing.
                int n = IsHumidityRange(model.HLowValue.Value, model.conInfo.PIHumidityMaxMeasurement, model.conInfo.PIHumidityMinMeasurement);
                if (n == 1)
                {
                    sb.AppendLine(this.strAlarmHighLimitInvalid);
                }
                else if (n == 2)
                {
                    sb.AppendLine(this.strAlarmLowLimitInvalid);
                }
                // The order check runs only when HHigh has a value and is checked. Example: HLow
                // 60 and HHigh 60 → 60 >= 60, so the message is added, and the two values must
                // differ.
                if (model.HHighValue.HasValue && model.HHighIsChecked)
                {
                    if (model.HLowValue.Value >= model.HHighValue.Value)
                        sb.AppendLine(this.strHighLimitMoreThanLowLimit);
                }
                #region 提示信息
                // Any appended message makes the text non-empty, which shows the icon with the
                // full text; an empty builder clears both.
                if (sb.ToString() != "")
                {
                    model.ImgHLowVisibility = Visibility.Visible;
                    model.StrImgHLow = sb.ToString();
                }
                else
                {
                    model.ImgHLowVisibility = Visibility.Collapsed;
                    // Only the HLow warning is updated. The HHigh warning keeps its last result
                    // until HHigh loses focus again, even when this edit fixes or causes an order
                    // problem.
                    model.StrImgHLow = null;
                }
                #endregion
            }

        }
        #endregion

        #region 失去焦点检验HHigh
        /// <summary>
        /// Bound to the HHigh text box's lost-focus event.
        /// </summary>
        public ICommand HHighLostFocusCommand { get; private set; }
        /// <summary>
        /// 失去焦点检验HHigh
        /// </summary>
        /// <param name="arg"></param>
        public void HHighLostFocus(object arg)
        {
            ConfigAlarmsModel model = arg as ConfigAlarmsModel;
            StringBuilder sb = new StringBuilder();
            if (model.HHighValue.HasValue)
            {
                // Same range check as HLowLostFocus, applied to the high humidity limit.
                int n = IsHumidityRange(model.HHighValue.Value, model.conInfo.PIHumidityMaxMeasurement, model.conInfo.PIHumidityMinMeasurement);
                if (n == 1)
                {
                    sb.AppendLine(this.strAlarmHighLimitInvalid);
                }
                else if (n == 2)
                {
                    sb.AppendLine(this.strAlarmLowLimitInvalid);
                }
                // The comparison is written the same way as in HLowLostFocus (low >= high), so
                // both fields give the same answer for the same pair; here HLow must be both
                // present and checked.
                if (model.HLowValue.HasValue && model.HLowIsChecked)
                {
                    if (model.HLowValue.Value >= model.HHighValue.Value)
                        sb.AppendLine(this.strHighLimitMoreThanLowLimit);
                }
                #region 提示信息
                // Updates only the HHigh icon and text.
                if (sb.ToString() != "")
                {
                    model.ImgHHighVisibility = Visibility.Visible;
                    model.StrImgHHigh = sb.ToString();
                }
                else
                {
                    model.ImgHHighVisibility = Visibility.Collapsed;
                    model.StrImgHHigh = null;
                }
                #endregion
            }

        }
        #endregion

        #region 失去焦点检验TLow
        /// <summary>
        /// Bound to the TLow text box's lost-focus event.
        /// </summary>
        public ICommand TLowLostFocusCommand { get; private set; }
        /// <summary>
        /// 失去焦点检验TLow
        /// </summary>
        /// <param name="arg"></param>
        public void TLowLostFocus(object arg)
        {
            ConfigAlarmsModel model = arg as ConfigAlarmsModel;
            StringBuilder sb = new StringBuilder();
            if (model.TLowIsValue.HasValue)
            {
                // Temperature fields go through IsRange, which may convert the typed value first,
                // depending on the model's StrUnit, before comparing it with the temperature
                // measurement limits.
                int n = IsRange(model.TLowIsValue.Value, model.conInfo.PITemperatureMaxMeasurement, model.conInfo.PITemperatureMinMeasurement, model.StrUnit);
                if (n == 1)
                {
                    sb.AppendLine(this.strAlarmHighLimitInvalid);
                }
                else if (n == 2)
                {
                    sb.AppendLine(this.strAlarmLowLimitInvalid);
                }
                // Order check against THigh, only while THigh has a value and is checked; equal
                // values count as an error.
                if (model.THighIsValue.HasValue && model.THighIsChecked)
                {
                    if (model.TLowIsValue.Value >= model.THighIsValue.Value)
                        sb.AppendLine(this.strHighLimitMoreThanLowLimit);
                }
                #region 提示信息
                // Shows or clears only the TLow warning.
                if (sb.ToString() != "")
                {
                    model.ImgTLowVisibility = Visibility.Visible;
                    model.StrImgTLow = sb.ToString();
                }
                else
                {
                    model.ImgTLowVisibility = Visibility.Collapsed;
                    model.StrImgTLow = null;
                }
                #endregion
            }

        }
        #endregion

        #region 失去焦点检验THigh
        /// <summary>
        /// Bound to the THigh text box's lost-focus event.
        /// </summary>
        public ICommand THighLostFocusCommand { get; private set; }
        /// <summary>
        /// 失去焦点检验THigh
        /// </summary>
        /// <param name="arg"></param>
        public void THighLostFocus(object arg)
        {
            ConfigAlarmsModel model = arg as ConfigAlarmsModel;
            StringBuilder sb = new StringBuilder();
            if (model.THighIsValue.HasValue)
            {
                // Same range rule as TLowLostFocus, applied to the high temperature limit.
                int n = IsRange(model.THighIsValue.Value, model.conInfo.PITemperatureMaxMeasurement, model.conInfo.PITemperatureMinMeasurement, model.StrUnit);
                if (n == 1)
                {
                    sb.AppendLine(this.strAlarmHighLimitInvalid);
                }
                else if (n == 2)
                {
                    sb.AppendLine(this.strAlarmLowLimitInvalid);
                }
                // TLow must be present and checked before the order is compared; the test is the
                // same one TLowLostFocus uses.
                if (model.TLowIsValue.HasValue && model.TLowIsChecked)
                {
                    if (model.TLowIsValue.Value >= model.THighIsValue.Value)
                        sb.AppendLine(this.strHighLimitMoreThanLowLimit);
                }

                #region 提示信息
                if (sb.ToString() != "")
                {
                    model.ImgTHighVisibility = Visibility.Visible;
                    // The built text goes through Replace with a verbatim "\r\n" pattern, which
                    // matches those four literal characters and not the line breaks AppendLine
                    // inserts.
                    model.StrImgTHigh = sb.ToString().Replace(@"\r\n", "");
                }
                else
                {
                    model.ImgTHighVisibility = Visibility.Collapsed;
                    model.StrImgTHigh = null;
                }
                #endregion
            }

        }
        #endregion

        #region 失去焦点检验A1
        /// <summary>
        /// Bound to the A1 text box's lost-focus event.
        /// </summary>
        public ICommand A1LostFocusCommand { get; private set; }
        /// <summary>
        /// 失去焦点检验A1
        /// </summary>
        /// <param name="arg"></param>
        public void A1LostFocus(object arg)
        {
            ConfigAlarmsModel model = arg as ConfigAlarmsModel;
            StringBuilder sb = new StringBuilder();
            if (model.A1Value.HasValue)
            {
                // All A-series levels and L3 use the temperature measurement limits and the
                // model's unit, like the temperature limits.
                int n = IsRange(model.A1Value.Value, model.conInfo.PITemperatureMaxMeasurement, model.conInfo.PITemperatureMinMeasurement, model.StrUnit);
                if (n == 1)
                {
                    sb.AppendLine(this.strAlarmHighLimitInvalid);
                }
                else if (n == 2)
                {
                    sb.AppendLine(this.strAlarmLowLimitInvalid);
                }
                // A1 must be strictly above every other level that takes part. Example: A1 30, A2
                // 30 → 30 >= 30 adds "A1" plus the order message. A2 and A6 take part only while
                // checked; A3 and A5 whenever they have a value.
                if (model.A2Value.HasValue && model.A2IsChecked)
                {
                    if (model.A2Value.Value >= model.A1Value.Value)
                        sb.AppendLine("A1" + this.strHighLimitMoreThanLowLimit);
                }
                // A3 has no checked flag in any of these checks, so a stored A3 value is always
                // compared.
                if (model.A3Value.HasValue)
                {
                    if (model.A3Value.Value >= model.A1Value.Value)
                        sb.AppendLine("A1" + this.strHighLimitMoreThanLowLimit);
                }
                if (model.A5Value.HasValue )
                {
                    if (model.A5Value.Value >= model.A1Value.Value)
                        sb.AppendLine("A1" + this.strHighLimitMoreThanLowLimit);
                }
                // One line is added for each level that breaks the order, so a low A1 can give
                // several identical "A1" lines.
                if (model.A6Value.HasValue && model.A6IsChecked)
                {
                    if (model.A6Value.Value >= model.A1Value.Value)
                        sb.AppendLine("A1" + this.strHighLimitMoreThanLowLimit);
                }
                #region 提示信息
                // Shows or clears only the A1 warning; the other A-series warnings are refreshed
                // only when their own boxes lose focus.
                if (sb.ToString() != "")
                {
                    model.ImgA1Visibility = Visibility.Visible;
                    model.StrImgA1 = sb.ToString();
                }
                else
                {
                    model.ImgA1Visibility = Visibility.Collapsed;
                    model.StrImgA1 = null;
                }
                #endregion
            }

        }
        #endregion

        #region 失去焦点检验A2
        /// <summary>
        /// Bound to the A2 text box's lost-focus event.
        /// </summary>
        public ICommand A2LostFocusCommand { get; private set; }
        /// <summary>
        /// 失去焦点检验A2
        /// </summary>
        /// <param name="arg"></param>
        public void A2LostFocus(object arg)
        {
            ConfigAlarmsModel model = arg as ConfigAlarmsModel;
            StringBuilder sb = new StringBuilder();
            if (model.A2Value.HasValue)
            {
                int n = IsRange(model.A2Value.Value, model.conInfo.PITemperatureMaxMeasurement, model.conInfo.PITemperatureMinMeasurement, model.StrUnit);
                if (n == 1)
                {
                    sb.AppendLine(this.strAlarmHighLimitInvalid);
                }
                else if (n == 2)
                {
                    sb.AppendLine(this.strAlarmLowLimitInvalid);
                }
                // A2 must be strictly below A1 (when A1 is present and checked) and strictly above
                // A3, A5 and a checked A6. Together with the other checks this gives the order A1
                // > A2 > A3 > A5 > A6.
                if (model.A1Value.HasValue && model.A1IsChecked)
                {
                    if (model.A2Value.Value >= model.A1Value.Value)
                        sb.AppendLine("A2" + this.strHighLimitMoreThanLowLimit);
                }
                // Example: A2 20, A3 25 → 25 >= 20 adds "A2" plus the order message.
                if (model.A3Value.HasValue)
                {
                    if (model.A3Value.Value >= model.A2Value.Value)
                        sb.AppendLine("A2" + this.strHighLimitMoreThanLowLimit);
                }
                if (model.A5Value.HasValue)
                {
                    if (model.A5Value.Value >= model.A2Value.Value)
                        sb.AppendLine("A2" + this.strHighLimitMoreThanLowLimit);
                }
                if (model.A6Value.HasValue && model.A6IsChecked)
                {
                    if (model.A6Value.Value >= model.A2Value.Value)
                        sb.AppendLine("A2" + this.strHighLimitMoreThanLowLimit);
                }
                #region 提示信息
                if (sb.ToString() != "")
                {
                    model.ImgA2Visibility = Visibility.Visible;
                    model.StrImgA2 = sb.ToString();
                }
                else
                {
                    model.ImgA2Visibility = Visibility.Collapsed;
                    model.StrImgA2 = null;
                }
                #endregion
            }

        }
        #endregion

        #region 失去焦点检验A3
        /// <summary>
        /// Bound to the A3 text box's lost-focus event.
        /// </summary>
        public ICommand A3LostFocusCommand { get; private set; }
        /// <summary>
        /// 失去焦点检验A3
        /// </summary>
        /// <param name="arg"></param>
        public void A3LostFocus(object arg)
        {
            ConfigAlarmsModel model = arg as ConfigAlarmsModel;
            StringBuilder sb = new StringBuilder();
            if (model.A3Value.HasValue)
            {
                int n = IsRange(model.A3Value.Value, model.conInfo.PITemperatureMaxMeasurement, model.conInfo.PITemperatureMinMeasurement, model.StrUnit);
                if (n == 1)
                {
                    sb.AppendLine(this.strAlarmHighLimitInvalid);
                }
                else if (n == 2)
                {
                    sb.AppendLine(this.strAlarmLowLimitInvalid);
                }
                // A3 must be strictly below a checked A1 and a checked A2, and strictly above A5
                // and a checked A6.
                if (model.A1Value.HasValue && model.A1IsChecked)
                {
                    if (model.A3Value.Value >= model.A1Value.Value)
                        sb.AppendLine("A3" + this.strHighLimitMoreThanLowLimit);
                }
                if (model.A2Value.HasValue && model.A2IsChecked)
                {
                    if (model.A3Value.Value >= model.A2Value.Value)
                        sb.AppendLine("A3" + this.strHighLimitMoreThanLowLimit);
                }
                // A5 is compared whenever it has a value, since no checked flag for it is used
                // here.
                if (model.A5Value.HasValue)
                {
                    if (model.A5Value.Value >= model.A3Value.Value)
                        sb.AppendLine("A3" + this.strHighLimitMoreThanLowLimit);
                }
                if (model.A6Value.HasValue && model.A6IsChecked)
                {
                    if (model.A6Value.Value >= model.A3Value.Value)
                        sb.AppendLine("A3" + this.strHighLimitMoreThanLowLimit);
                }
                #region 提示信息
                if (sb.ToString() != "")
                {
                    model.ImgA3Visibility = Visibility.Visible;
                    model.StrImgA3 = sb.ToString();
                }
                else
                {
                    model.ImgA3Visibility = Visibility.Collapsed;
                    model.StrImgA3 = null;
                }
                #endregion
            }

        }
        #endregion

        #region 失去焦点检验A5
        /// <summary>
        /// Bound to the A5 text box's lost-focus event.
        /// </summary>
        public ICommand A5LostFocusCommand { get; private set; }
        /// <summary>
        /// 失去焦点检验A5
        /// </summary>
        /// <param name="arg"></param>
        public void A5LostFocus(object arg)
        {
            ConfigAlarmsModel model = arg as ConfigAlarmsModel;
            StringBuilder sb = new StringBuilder();
            if (model.A5Value.HasValue)
            {
                int n = IsRange(model.A5Value.Value, model.conInfo.PITemperatureMaxMeasurement, model.conInfo.PITemperatureMinMeasurement, model.StrUnit);
                if (n == 1)
                {
                    sb.AppendLine(this.strAlarmHighLimitInvalid);
                }
                else if (n == 2)
                {
                    sb.AppendLine(this.strAlarmLowLimitInvalid);
                }
                // A5 must be strictly below a checked A1, a checked A2 and any A3 value, and
                // strictly above a checked A6.
                if (model.A1Value.HasValue && model.A1IsChecked)
                {
                    if (model.A5Value.Value >= model.A1Value.Value)
                        sb.AppendLine("A5" + this.strHighLimitMoreThanLowLimit);
                }
                if (model.A2Value.HasValue && model.A2IsChecked)
                {
                    if (model.A5Value.Value >= model.A2Value.Value)
                        sb.AppendLine("A5" + this.strHighLimitMoreThanLowLimit);
                }
                if (model.A3Value.HasValue )
                {
                    if (model.A5Value.Value >= model.A3Value.Value)
                        sb.AppendLine("A5" + this.strHighLimitMoreThanLowLimit);
                }
                // Example: A5 10, A6 10 with A6 checked → 10 >= 10 adds "A5" plus the order
                // message.
                if (model.A6Value.HasValue && model.A6IsChecked)
                {
                    if (model.A6Value.Value >= model.A5Value.Value)
                        sb.AppendLine("A5" + this.strHighLimitMoreThanLowLimit);
                }
                #region 提示信息
                if (sb.ToString() != "")
                {
                    model.ImgA5Visibility = Visibility.Visible;
                    model.StrImgA5 = sb.ToString();
                }
                else
                {
                    model.ImgA5Visibility = Visibility.Collapsed;
                    model.StrImgA5 = null;
                }
                #endregion
            }

        }
        #endregion

        #region 失去焦点检验A6
        /// <summary>
        /// Bound to the A6 text box's lost-focus event.
        /// </summary>
        public ICommand A6LostFocusCommand { get; private set; }
        /// <summary>
        /// 失去焦点检验A6
        /// </summary>
        /// <param name="arg"></param>
        public void A6LostFocus(object arg)
        {
            ConfigAlarmsModel model = arg as ConfigAlarmsModel;
            StringBuilder sb = new StringBuilder();
            // This check runs whenever A6 has a value, whether or not A6 is checked.
            if (model.A6Value.HasValue)
            {
                int n = IsRange(model.A6Value.Value, model.conInfo.PITemperatureMaxMeasurement, model.conInfo.PITemperatureMinMeasurement, model.StrUnit);
                if (n == 1)
                {
                    sb.AppendLine(this.strAlarmHighLimitInvalid);
                }
                else if (n == 2)
                {
                    sb.AppendLine(this.strAlarmLowLimitInvalid);
                }
                // A6 is the lowest of the A-series: it must be strictly below a checked A1, a
                // checked A2, and any A3 or A5 value.
                if (model.A1Value.HasValue && model.A1IsChecked)
                {
                    if (model.A6Value.Value >= model.A1Value.Value)
                        sb.AppendLine("A6" + this.strHighLimitMoreThanLowLimit);
                }
                if (model.A2Value.HasValue && model.A2IsChecked)
                {
                    if (model.A6Value.Value >= model.A2Value.Value)
                        sb.AppendLine("A6" + this.strHighLimitMoreThanLowLimit);
                }
                // A3 and A5 are compared on HasValue alone, as in the other A-series checks.
                if (model.A3Value.HasValue )
                {
                    if (model.A6Value.Value >= model.A3Value.Value)
                        sb.AppendLine("A6" + this.strHighLimitMoreThanLowLimit);
                }
                if (model.A5Value.HasValue)
                {
                    if (model.A6Value.Value >= model.A5Value.Value)
                        sb.AppendLine("A6" + this.strHighLimitMoreThanLowLimit);
                }
                #region 提示信息
                if (sb.ToString() != "")
                {
                    model.ImgA6Visibility = Visibility.Visible;
                    model.StrImgA6 = sb.ToString();
                }
                else
                {
                    model.ImgA6Visibility = Visibility.Collapsed;
                    model.StrImgA6 = null;
                }
                #endregion
            }

        }
        #endregion

        #region 失去焦点检验L3
        /// <summary>
        /// Bound to the L3 text box's lost-focus event.
        /// </summary>
        public ICommand L3LostFocusCommand { get; private set; }
        /// <summary>
        /// 失去焦点检验L3
        /// </summary>
        /// <param name="arg"></param>
        public void L3LostFocus(object arg)
        {
            ConfigAlarmsModel model = arg as ConfigAlarmsModel;
            StringBuilder sb = new StringBuilder();
            if (model.L3Value.HasValue)
            {
                // L3 uses the same temperature range and unit handling as the A-series.
                int n = IsRange(model.L3Value.Value, model.conInfo.PITemperatureMaxMeasurement, model.conInfo.PITemperatureMinMeasurement, model.StrUnit);
                if (n == 1)
                {
                    sb.AppendLine(this.strAlarmHighLimitInvalid);
                }
                else if (n == 2)
                {
                    sb.AppendLine(this.strAlarmLowLimitInvalid);
                }
                // L3 must be strictly below every level present: A1 and A2 only while checked, A3,
                // A5 and A6 whenever they hold a value. Example: A6 5, L3 5 → "L3" plus the order
                // message.
                if (model.A1Value.HasValue && model.A1IsChecked)
                {
                    if (model.L3Value.Value >= model.A1Value.Value)
                        sb.AppendLine("L3" + this.strHighLimitMoreThanLowLimit);
                }
                if (model.A2Value.HasValue && model.A2IsChecked)
                {
                    if (model.L3Value.Value >= model.A2Value.Value)
                        sb.AppendLine("L3" + this.strHighLimitMoreThanLowLimit);
                }
                if (model.A3Value.HasValue)
                {
                    if (model.L3Value.Value >= model.A3Value.Value)
                        sb.AppendLine("L3" + this.strHighLimitMoreThanLowLimit);
                }
                if (model.A5Value.HasValue)
                {
                    if (model.L3Value.Value >= model.A5Value.Value)
                        sb.AppendLine("L3" + this.strHighLimitMoreThanLowLimit);
                }
                // Here A6 is compared on HasValue alone, unlike the A-series checks, which also
                // require A6IsChecked.
                if (model.A6Value.HasValue)
                {
                    if (model.L3Value.Value >= model.A6Value.Value)
                        sb.AppendLine("L3" + this.strHighLimitMoreThanLowLimit);
                }
                #region 提示信息
                // Shows or clears only the L3 warning.
                if (sb.ToString() != "")
                {
                    model.ImgL3Visibility = Visibility.Visible;
                    model.StrImgL3 = sb.ToString();
                }
                else
                {
                    model.ImgL3Visibility = Visibility.Collapsed;
                    model.StrImgL3 = null;
                }
                #endregion
            }
            else
            {
                // Unlike the other lost-focus handlers, an empty L3 also clears its icon and
                // message, so an earlier warning does not outlive a cleared box.
                model.ImgL3Visibility = Visibility.Collapsed;
                model.StrImgL3 = null;
            }

        }
        #endregion

        /// <summary>
        /// 湿度范围
        /// </summary>
        /// <param name="dVale"></param>
        /// <param name="MaxVale"></param>
        /// <param name="minVale"></param>
        /// <returns>0：范围正确；1：大于上限；2：小于下限</returns>
        private int IsHumidityRange(decimal dVale, decimal MaxVale, decimal minVale)
        {
            // Range check for humidity values, with bounds inclusive: a value equal to the maximum
            // or minimum returns 0.
            int n = 0;

            // Example: max 100, min 0 → 101 gives 1, -1 gives 2, 50 gives 0.
            if (dVale > MaxVale)
                n = 1;
            // Runs after the maximum test and overwrites it, so if the bounds were passed in
            // reverse (min above max) a value outside both returns 2.
            if (dVale < minVale)
                n = 2;
            return n;
        }

        /// <summary>
        /// Same result codes as IsHumidityRange (0 in range, 1 above maximum, 2 below minimum),
        /// with a unit step first. strUnit must not be null, since Contains is called on it.
        /// </summary>
        private int IsRange(decimal dVale, decimal MaxVale, decimal minVale, string strUnit)
        {
            int n = 0;

            // Any unit text containing the letter F triggers the step, so the match is on a
            // substring and is case-sensitive.
            if (strUnit.Contains("F"))
            {
                // The typed value is passed through DordaRelHelper.TransferTemp with "F" as a
                // string and parsed back with Convert.ToDecimal; the result, not the typed value,
                // is compared, and the bounds are used as given.
                dVale = Convert.ToDecimal(DordaRelHelper.TransferTemp("F", dVale.ToString()));
            }

            // Both bounds are inclusive, and as in IsHumidityRange the minimum test runs second
            // and wins if both hold.
            if (dVale > MaxVale)
                n = 1;
            if (dVale < minVale)
                n = 2;

            return n;
        }

    }
}
