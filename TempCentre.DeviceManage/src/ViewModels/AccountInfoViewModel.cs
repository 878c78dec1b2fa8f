/*
 * Runs the add-user and edit-user dialog. OnLoadedCommand reads the hosting AccountInfo window's
 * mode flag and records add or edit in _UserOperationType; in edit mode it also copies the chosen
 * user into the named controls. The lost-focus commands check one field at a time and show or hide
 * that field's error image and message through the notifying properties. The save commands
 * re-check every field in a fixed order, stop at the first failure, then call the business-layer
 * UserInfo Add or Edit with the value Utils.UserMd5 returns for the password. Most commands take
 * the dialog window as their parameter because they read controls by name, and OnLoadedCommand
 * must run first, since saving does nothing while the mode is still Empty.
 */
using TempCentre.BLL;
using TempCentre.Model;
using TempCentre.DeviceManage.Parts.Administration;
using System.Windows.Controls;
using System.Windows.Input;
using System;
using System.Windows;
using Microsoft.Practices.Prism.ViewModel;
using Microsoft.Practices.Prism.Commands;
using System.Text.RegularExpressions;
using TempSenCommon;
using TempSenCommon.Localization;
using Microsoft.Win32;

namespace TempCentre.DeviceManage.ViewModels
{
    /// <summary>
    /// View model for the account dialog. It holds the current mode, the user being edited, and
    /// three notifying properties for each field: the text, the error message, and the visibility
    /// of the error image. Each setter raises a change notification under the property's own name.
    /// </summary>
    class AccountInfoViewModel : NotificationObject
    {
        /// <summary>
        /// All state comes from field initialisers. Nothing here is ready for saving until
        /// OnLoadedCommand has set the mode and, for edit, the selected user.
        /// </summary>
        public AccountInfoViewModel() { }

        /// <summary>
        /// Mode of the dialog, which stays Empty until OnLoadedCommand picks AddUser or EditUser.
        /// The save commands act only on the two real modes. The lost-focus checks treat every mode
        /// other than AddUser, Empty included, like an edit.
        /// </summary>
        enum UserOperationType
        { 
            Empty = 0,
            AddUser = 1,
            EditUser = 2,
        }

        /// <summary>
        /// Starts Empty, so a save invoked before the load command finds neither branch true and
        /// returns without checking or saving anything.
        /// </summary>
        UserOperationType _UserOperationType = UserOperationType.Empty;

        // 选择的用户
        TempCentre.Model.UserInfo SelectedUser = null;

        #region Property

        /// <summary>
        /// Dialog caption. OnLoadedCommand sets it from the theme resources to the add or edit
        /// text.
        /// </summary>
        string _FromTitle;

        public string FromTitle
        {
            get { return _FromTitle; }
            set { _FromTitle = value; RaisePropertyChanged("FromTitle"); }
        }

        /// <summary>
        /// Account text read by the account lost-focus check. The save commands read the
        /// txtUserName box directly, not this property.
        /// </summary>
        string _StrAccount = null;

        public string StrAccount
        {
            get { return _StrAccount; }
            set { _StrAccount = value; RaisePropertyChanged("StrAccount"); }
        }

        /// <summary>
        /// Each VisibilityImg field starts Collapsed. A failed check sets it Visible together with
        /// the matching StrInvalid text, and only the lost-focus checks set it back to Collapsed
        /// when their field passes.
        /// </summary>
        System.Windows.Visibility _VisibilityImgAccount = System.Windows.Visibility.Collapsed;

        public System.Windows.Visibility VisibilityImgAccount
        {
            get { return _VisibilityImgAccount; }
            set { _VisibilityImgAccount = value; RaisePropertyChanged("VisibilityImgAccount"); }
        }

        /// <summary>
        /// Message shown beside the account error image. It is not cleared when the image
        /// collapses, so the last message stays until the next failure overwrites it.
        /// </summary>
        string _StrInvalidAccount = null;

        public string StrInvalidAccount
        {
            get { return _StrInvalidAccount; }
            set { _StrInvalidAccount = value; RaisePropertyChanged("StrInvalidAccount"); }
        }

        /// <summary>
        /// Full-name text checked by FullNameLostFocusCommand for emptiness and for a leading or
        /// trailing space.
        /// </summary>
        string _StrFullName = null;

        public string StrFullName
        {
            get { return _StrFullName; }
            set { _StrFullName = value; RaisePropertyChanged("StrFullName"); }
        }

        System.Windows.Visibility _VisibilityImgFullName = System.Windows.Visibility.Collapsed;

        public System.Windows.Visibility VisibilityImgFullName
        {
            get { return _VisibilityImgFullName; }
            set { _VisibilityImgFullName = value; RaisePropertyChanged("VisibilityImgFullName"); }
        }

        string _StrInvalidFullName = null;

        public string StrInvalidFullName
        {
            get { return _StrInvalidFullName; }
            set { _StrInvalidFullName = value; RaisePropertyChanged("StrInvalidFullName"); }
        }

        /// <summary>
        /// Filled only by PasswordLostFocusCommand from the password box. The confirm check
        /// compares against it, so until the password box has lost focus once it is null and any
        /// typed confirmation counts as different.
        /// </summary>
        string _StrPassword = null;

        public string StrPassword
        {
            get { return _StrPassword; }
            set { _StrPassword = value; RaisePropertyChanged("StrPassword"); }
        }

        System.Windows.Visibility _VisibilityImgPassword = System.Windows.Visibility.Collapsed;

        public System.Windows.Visibility VisibilityImgPassword
        {
            get { return _VisibilityImgPassword; }
            set { _VisibilityImgPassword = value; RaisePropertyChanged("VisibilityImgPassword"); }
        }

        string _StrInvalidPassword = null;

        public string StrInvalidPassword
        {
            get { return _StrInvalidPassword; }
            set { _StrInvalidPassword = value; RaisePropertyChanged("StrInvalidPassword"); }
        }

        /// <summary>
        /// Filled only by ConfirmPwdLostFocusCommand from the confirm box. The save commands read
        /// the box itself instead.
        /// </summary>
        string _StrConfirmPassword = null;

        public string StrConfirmPassword
        {
            get { return _StrConfirmPassword; }
            set { _StrConfirmPassword = value; RaisePropertyChanged("StrConfirmPassword"); }
        }

        System.Windows.Visibility _VisibilityImgConfirmPassword = System.Windows.Visibility.Collapsed;

        public System.Windows.Visibility VisibilityImgConfirmPassword
        {
            get { return _VisibilityImgConfirmPassword; }
            set { _VisibilityImgConfirmPassword = value; RaisePropertyChanged("VisibilityImgConfirmPassword"); }
        }

        string _StrInvalidConfirmPassword = null;

        public string StrInvalidConfirmPassword
        {
            get { return _StrInvalidConfirmPassword; }
            set { _StrInvalidConfirmPassword = value; RaisePropertyChanged("StrInvalidConfirmPassword"); }
        }

        /// <summary>
        /// PositionLostFocusCommand replaces a whitespace-only value here with an empty string.
        /// </summary>
        string _StrPosition = null;

        public string StrPosition
        {
            get { return _StrPosition; }
            set { _StrPosition = value; RaisePropertyChanged("StrPosition"); }
        }

        System.Windows.Visibility _VisibilityImgPosition = System.Windows.Visibility.Collapsed;

        public System.Windows.Visibility VisibilityImgPosition
        {
            get { return _VisibilityImgPosition; }
            set { _VisibilityImgPosition = value; RaisePropertyChanged("VisibilityImgPosition"); }
        }


        /// <summary>
        /// Message for the position error image. The position checks fill it with the
        /// FullName_Regular resource text.
        /// </summary>
        string _StrInvalidPosition = null;

        public string StrInvalidPosition
        {
            get { return _StrInvalidPosition; }
            set { _StrInvalidPosition = value; RaisePropertyChanged("StrInvalidPosition"); }
        }


        #endregion

        /// <summary>
        /// Copied from the window's OperateFalg on load. The value 1 means add; any other value, 0
        /// included, means edit.
        /// </summary>
        int OperatMode = 0;
        /// <summary>
        /// Chooses the unit letter sent to Add: "C" while true, "F" when false. It starts true, and
        /// nothing in this class changes it.
        /// </summary>
        bool TUnitC = true;
        #region Command

        ICommand _onLoaded;
        /// <summary>
        /// Expects the dialog window as its parameter and casts it to AccountInfo. A window of
        /// another type makes the cast null, and the OperateFalg read then throws
        /// NullReferenceException.
        /// </summary>
        public ICommand OnLoadedCommand
        {
            get
            {
                if (_onLoaded == null)
                {
                    _onLoaded = new DelegateCommand<System.Windows.Window>(W =>
                        {
                            // Read once per load. Every later branch in this class keys off
                            // _UserOperationType, not this value.
                            OperatMode = (W as AccountInfo).OperateFalg;
                            if (1 == OperatMode)   // 添加用户
                            {
                                // GetThemeRes returns an object, so ToString turns the resource
                                // into the caption text.
                                FromTitle = ThemResExt.GetThemeRes("Administration", "StrAddUser").ToString();

                                _UserOperationType = UserOperationType.AddUser;

                                // Add mode starts with the ordinary-user role selected, so a save
                                // that never touches the radio buttons sends role id 1.
                                RadioButton T = W.FindName("rdUser") as RadioButton;
                                T.IsChecked = true;
                            }
                            else   // 修改用户
                            {
                                FromTitle = ThemResExt.GetThemeRes("Administration", "StrEditUser").ToString();

                                _UserOperationType = UserOperationType.EditUser;

                                // Kept for the edit save, which sends its Userid to Edit. An edit
                                // save therefore depends on this load having run.
                                SelectedUser = (W as AccountInfo).SelectedUser;

                                TextBox UserName = W.FindName("txtUserName") as TextBox;
                                TextBox FullName = W.FindName("txtFullName") as TextBox;
                                TextBox position = W.FindName("txtPosition") as TextBox;
                                PasswordBox ConfirmP = W.FindName("txtConfirmPassword") as PasswordBox;
                                PasswordBox Password = W.FindName("txtPassword") as PasswordBox;

                                // Both password boxes start empty in edit mode. The save commands
                                // read an empty password as "leave the stored password alone".
                                ConfirmP.Password = "";
                                Password.Password = "";
                                RadioButton rdAdmin = W.FindName("rdAdmin") as RadioButton;
                                RadioButton rdUser = W.FindName("rdUser") as RadioButton;


                                // The account cannot be changed while editing, and the edit save
                                // does not send it to Edit.
                                UserName.IsEnabled = false;
                                UserName.Text = SelectedUser.Account;
                                FullName.Text = SelectedUser.FullName;
                                position.Text = SelectedUser.position;

                                // Role ids are 1 for an ordinary user and 0 for an administrator,
                                // matching IntRId in the save commands. Any other id leaves both
                                // buttons as they were.
                                switch (SelectedUser.RoleId)
                                {
                                    case 1:   // 普通用户
                                        rdUser.IsChecked = true;
                                        break;
                                    case 0:   // 管理员
                                        rdAdmin.IsChecked = true;
                                        break;
                                }

                                // Permissions follow the logged-in user, not the user being
                                // edited. A logged-in ordinary user (RoleId 1) gets the
                                // administrator button disabled; any other role id enables both it
                                // and the position box.
                                if (GlobalCommon.User.RoleId == 1)
                                {
                                    // 普通用户不能把自己修改成管理员
                                    rdAdmin.IsEnabled = false;
                                }
                                else
                                {
                                    // 管理员可以编辑别人的职位
                                    position.IsEnabled = true;
                                    rdAdmin.IsEnabled = true;
                                }
                            }

                        });
                }
                // Built once on the first read and cached, so the view always gets the same
                // command instance.
                return _onLoaded;
            }
        }
        /// <summary>
        /// Shared by SaveCommand1 and SaveCommand. Whichever getter is read first builds its lambda
        /// and stores it here, and from then on both getters return that same instance.
        /// </summary>
        ICommand _SaveCommand;

        /// <summary>
        /// Save variant that trims the account, full name and position. It reports account failures
        /// inline through the error image and all other failures in a message box.
        /// </summary>
        public ICommand SaveCommand1
        {
            get
            {
                if (_SaveCommand == null)
                {
                    _SaveCommand = new DelegateCommand<System.Windows.Window>(C=>
                    {

                        #region 参数获取
                        // Controls are looked up by name in the window passed as the parameter. A
                        // name that is not found gives null, and the property reads that follow
                        // throw.
                        TextBox UserName = C.FindName("txtUserName") as TextBox;
                        TextBox FullName = C.FindName("txtFullName") as TextBox;
                        PasswordBox Password = C.FindName("txtPassword") as PasswordBox;
                        PasswordBox ConfirmPassword = C.FindName("txtConfirmPassword") as PasswordBox;
                        TextBox Position = C.FindName("txtPosition") as TextBox;
                        RadioButton rdAdmin=C.FindName("rdAdmin") as RadioButton;
                        RadioButton rdUser = C.FindName("rdUser") as RadioButton;


                        string strUser = UserName.Text.Trim(); // 用户名
                        string strFullname = FullName.Text.Trim(); // 全名
                        string strPassword = Password.Password; // 密码
                        string strConfirmPassword = ConfirmPassword.Password; // 重复密码
                        string strPosition = Position.Text.Trim(); // 职位
                        // Administrator checked maps to role id 0. Anything else, including
                        // neither button checked, maps to 1.
                        int IntRId = rdAdmin.IsChecked == true ? 0 : 1; // 权限标识
                        TempCentre.BLL.UserInfo BLL = new TempCentre.BLL.UserInfo();
                        

                        #endregion

                        if (_UserOperationType == UserOperationType.AddUser) // 添加用户
                        {
                            #region 参数验证

                            // Runs on the trimmed text, so "   " becomes empty and fails here as a
                            // required-field error.
                            if (string.IsNullOrWhiteSpace(strUser)) //为空
                            {
                                StrInvalidAccount = ThemResExt.GetThemeRes("Administration", "UserName_IsRequired").ToString();
                                VisibilityImgAccount = System.Windows.Visibility.Visible;
                                return;
                            }

                            // Allows only ASCII letters and digits, 1 to 30 of them. For example,
                            // "user01" passes, while "user_01" or a name with a space fails.
                            if (!Regex.IsMatch(strUser, @"^[a-zA-Z0-9]{1,30}$")) // 格式错误
                            {
                                StrInvalidAccount = ThemResExt.GetThemeRes("Administration", "UserName_IsSpecialUser").ToString();
                                VisibilityImgAccount = System.Windows.Visibility.Visible;
                                return;
                            }

                            // Reserved names are compared case-insensitively by upper-casing both
                            // sides, so "tempsen" and "SYSTEM" are both rejected.
                            if (strUser.ToUpper() == "TempSen".ToUpper() || strUser.ToUpper() == "System".ToUpper())
                            {
                                StrInvalidAccount = ThemResExt.GetThemeRes("Administration", "UserName_IsSpecialUser").ToString();
                                VisibilityImgAccount = System.Windows.Visibility.Visible;
                                return;
                            }


                            if (string.IsNullOrWhiteSpace(strFullname)) // 为空
                            {
                                MessageBox.Show(ThemResExt.GetThemeRes("Administration", "FullName_IsRequired").ToString());
                                return;
                            }

                            // '.' matches any character except a newline, so after trimming this
                            // caps the name at 50 characters.
                            if (!Regex.IsMatch(strFullname, @"^.{1,50}$")) // 格式错误
                            {
                                MessageBox.Show(ThemResExt.GetThemeRes("Administration", "FullName_Regular").ToString());
                                return;
                            }

                            if (string.IsNullOrWhiteSpace(strPassword)) // 为空
                            {
                                MessageBox.Show(ThemResExt.GetThemeRes("Administration", "Password_IsRequired").ToString());
                                return;
                            }

                            // In this variant the two passwords are compared before the format
                            // check, so a mismatch is reported even when both are too short.
                            if (strPassword != strConfirmPassword) // 不一致
                            {
                                MessageBox.Show(ThemResExt.GetThemeRes("Administration", "ConfirmPassword_IsNotConsistent").ToString());
                                return;
                            }

                            // Allows 6 to 30 characters drawn from letters, digits and ~!@#$%^&*.
                            // — for example, "abc12" (5 characters) fails, "abc12!" passes, and
                            // any space fails.
                            if (!Regex.IsMatch(strPassword, @"^[a-zA-Z0-9~!@#$%^&*.]{6,30}$")) // 格式错误
                            {
                                MessageBox.Show(ThemResExt.GetThemeRes("Administration", "Password_Regular").ToString());
                                return;
                            }
                            // Position is optional when adding. If given, it must be 1 to 50
                            // characters after trimming.
                            if (!string.IsNullOrWhiteSpace(strPosition))
                            {
                                if (!Regex.IsMatch(strPosition, @"^.{1,50}$")) // 职位格式错误
                                {
                                    MessageBox.Show(ThemResExt.GetThemeRes("Administration", "Position_Regular").ToString());
                                    return;
                                }
                            }

                            // The uniqueness lookup goes to the business layer and runs only after
                            // every local check has passed.
                            if (BLL.GetModelByAccount(strUser) != null) // 用户名已存在
                            {
                                MessageBox.Show(ThemResExt.GetThemeRes("Administration", "UserName_AlreadyExists").ToString());
                                return;
                            }

                            #endregion

                            // 添加用户
                            if (BLL.Add(strUser, strFullname, Utils.UserMd5(strPassword), strPosition, IntRId, TUnitC ? "C" : "F", GlobalCommon.User))
                            {
                                // On success the window closes with DialogResult true, which lets
                                // the opener tell a save from a cancel. Setting DialogResult
                                // requires the window to have been shown with ShowDialog.
                                MessageBox.Show(ThemResExt.GetThemeRes("Administration", "AddUser_Success").ToString());  // 添加成功

                                C.DialogResult = true;
                                C.Close();

                            }
                            else
                            {
                                // The dialog stays open after a failed Add, so the user can retry
                                // without retyping.
                                MessageBox.Show(ThemResExt.GetThemeRes("Administration", "AddUser_Failed").ToString());     // 添加失败
                                return;
                            }
                        }
                        else if (_UserOperationType == UserOperationType.EditUser) // 修改用户
                        {
                            #region 参数验证

                            // Editing skips every account check, because the account box is
                            // disabled and the account is not sent to Edit.
                            if (string.IsNullOrWhiteSpace(strFullname)) // 为空
                            {
                                MessageBox.Show(ThemResExt.GetThemeRes("Administration", "FullName_IsRequired").ToString());
                                return;
                            }

                            if (!Regex.IsMatch(strFullname, @"^.{1,50}$")) // 格式错误
                            {
                                MessageBox.Show(ThemResExt.GetThemeRes("Administration", "FullName_Regular").ToString());
                                return;
                            }

                            #region 验证密码

                            // Tracks whether Edit gets a new hash. A blank box sends string.Empty
                            // in place of the hash.
                            bool IsEditPsd = false;

                            // 检测密码
                            if (strPassword.Length == 0)
                            {
                                IsEditPsd = false;
                            }
                            else
                            {
                                IsEditPsd = true;

                                if (strPassword != strConfirmPassword) // 不一致
                                {
                                    MessageBox.Show(ThemResExt.GetThemeRes("Administration", "ConfirmPassword_IsNotConsistent").ToString());
                                    return;
                                }

                                // Only a non-empty password reaches this check, so "   " (length
                                // 3) is checked here and fails because spaces are not allowed.
                                if (!Regex.IsMatch(strPassword, @"^[a-zA-Z0-9~!@#$%^&*.]{6,30}$")) // 密码错误
                                {
                                    MessageBox.Show(ThemResExt.GetThemeRes("Administration", "Password_Regular").ToString());
                                    return;
                                }
                            }

                            #endregion

                            // When editing in this variant, position is required and must be 2 to
                            // 50 characters after trimming. For example, "QA" passes and "Q"
                            // fails, which is stricter than the add branch.
                            if (string.IsNullOrWhiteSpace(strPosition)) // 职位为空
                            {
                                MessageBox.Show(ThemResExt.GetThemeRes("Administration", "Position_IsRequired").ToString());
                                return;
                            }

                            if (!Regex.IsMatch(strPosition, @"^.{2,50}$")) // 职位格式错误
                            {
                                MessageBox.Show(ThemResExt.GetThemeRes("Administration", "Position_Regular").ToString());
                                return;
                            }


                            #endregion

                            // 修改用户
                            if (BLL.Edit(SelectedUser.Userid, strFullname, IsEditPsd ? Utils.UserMd5(strPassword) : string.Empty, strPosition, IntRId, GlobalCommon.User))
                            {
                                // As with Add, success closes the dialog with DialogResult true
                                // and failure leaves it open.
                                MessageBox.Show(ThemResExt.GetThemeRes("Administration", "EditUser_Success").ToString());   // 编辑成功

                                C.DialogResult = true;
                                C.Close();

                            }
                            else
                            {
                                MessageBox.Show(ThemResExt.GetThemeRes("Administration", "EditUser_Failed").ToString());     // 编辑失败

                                return;
                            }
                        }
                    });
                }
                return _SaveCommand;
            }
        }
        /// <summary>
        /// Save variant that reports each failure inline through the StrInvalid and VisibilityImg
        /// pairs. Unlike SaveCommand1, it does not trim the full name or position; it rejects a
        /// leading or trailing space instead.
        /// </summary>
        public ICommand SaveCommand
        {
            get
            {
                if (_SaveCommand == null)
                {
                    _SaveCommand = new DelegateCommand<Window>(C =>
                    {

                        #region 参数获取
                        TextBox UserName = C.FindName("txtUserName") as TextBox;
                        TextBox FullName = C.FindName("txtFullName") as TextBox;
                        PasswordBox Password = C.FindName("txtPassword") as PasswordBox;
                        PasswordBox ConfirmPassword = C.FindName("txtConfirmPassword") as PasswordBox;
                        TextBox Position = C.FindName("txtPosition") as TextBox;
                        RadioButton rdAdmin = C.FindName("rdAdmin") as RadioButton;
                        RadioButton rdUser = C.FindName("rdUser") as RadioButton;


                        string strUser = UserName.Text.Trim(); // 用户名
                        // Left untrimmed so the edge-space check below can see leading and
                        // trailing spaces.
                        string strFullname = FullName.Text; // 全名
                        string strPassword = Password.Password; // 密码
                        string strConfirmPassword = ConfirmPassword.Password; // 重复密码
                        string strPosition = Position.Text; // 职位

                        int IntRId = rdAdmin.IsChecked == true ? 0 : 1; // 权限标识
                        TempCentre.BLL.UserInfo BLL = new TempCentre.BLL.UserInfo();

                        #endregion

                        #region 添加用户
                        // Checks run account, full name, password, confirmation, then position,
                        // and the first failure returns with only that field's image shown.
                        if (_UserOperationType == UserOperationType.AddUser) // 添加用户
                        {
                            #region 参数验证

                            if (string.IsNullOrWhiteSpace(strUser)) //为空
                            {
                                StrInvalidAccount = ThemResExt.GetThemeRes("Administration", "UserName_IsRequired").ToString();
                                VisibilityImgAccount = System.Windows.Visibility.Visible;
                                return;
                            }

                            if (!Regex.IsMatch(strUser, @"^[a-zA-Z0-9]{1,30}$")) // 格式错误
                            {
                                StrInvalidAccount = ThemResExt.GetThemeRes("Administration", "UserName_IsSpecialUser").ToString();
                                VisibilityImgAccount = System.Windows.Visibility.Visible;
                                return;
                            }

                            if (strUser.ToUpper() == "TempSen".ToUpper() || strUser.ToUpper() == "System".ToUpper())
                            {
                                StrInvalidAccount = ThemResExt.GetThemeRes("Administration", "UserName_IsSpecialUser").ToString();
                                VisibilityImgAccount = System.Windows.Visibility.Visible;
                                return;
                            }

                            // In this variant the duplicate lookup runs right after the account
                            // format checks, before the other fields, so a taken name is reported
                            // first.
                            if (BLL.GetModelByAccount(strUser) != null) // 用户名已存在
                            {
                                StrInvalidAccount = ThemResExt.GetThemeRes("Administration", "UserName_AlreadyExists").ToString();
                                VisibilityImgAccount = System.Windows.Visibility.Visible;
                                return;
                            }

                            // The required-name failure uses the UserName_IsRequired resource
                            // text.
                            if (string.IsNullOrWhiteSpace(strFullname)) // 为空
                            {
                                StrInvalidFullName = ThemResExt.GetThemeRes("Administration", "UserName_IsRequired").ToString();
                                VisibilityImgFullName = System.Windows.Visibility.Visible;
                                return;
                            }
                            else
                            {
                                // IsNullOrWhiteSpace has ruled out empty text, so both Substring
                                // calls are in range, and a one-character name is its own first
                                // and last character. Only the space character is tested: " Ann"
                                // and "Ann " fail, "Ann Lee" passes. No length limit applies here.
                                string Fstr = strFullname.Substring(0, 1);
                                string Lstr = strFullname.Substring(strFullname.Length - 1, 1);
                                if (Lstr == " " || Fstr == " ")
                                {
                                    StrInvalidFullName = ThemResExt.GetThemeRes("Administration", "FullName_Regular").ToString();
                                    VisibilityImgFullName = System.Windows.Visibility.Visible;
                                    return;
                                }
                            }

                            if (string.IsNullOrWhiteSpace(strPassword)) // 为空
                            {
                                StrInvalidPassword = ThemResExt.GetThemeRes("Administration", "UserName_IsRequired").ToString();
                                VisibilityImgPassword = System.Windows.Visibility.Visible;
                                return;
                            }
                            // This uses the same character set and 6-to-30 length as SaveCommand1.
                            if (!Regex.IsMatch(strPassword, @"^[a-zA-Z0-9~!@#$%^&*.]{6,30}$")) // 格式错误
                            {
                                StrInvalidPassword = ThemResExt.GetThemeRes("Administration", "Password_Regular").ToString();
                                VisibilityImgPassword = System.Windows.Visibility.Visible;
                                return;
                            }
                            // The confirmation gets its own empty and format checks before the
                            // equality test. A short confirmation therefore shows the format
                            // message rather than the mismatch.
                            if (string.IsNullOrWhiteSpace(strConfirmPassword)) // 为空
                            {
                                StrInvalidConfirmPassword = ThemResExt.GetThemeRes("Administration", "UserName_IsRequired").ToString();
                                VisibilityImgConfirmPassword = System.Windows.Visibility.Visible;
                                return;
                            }
                            if (!Regex.IsMatch(strConfirmPassword, @"^[a-zA-Z0-9~!@#$%^&*.]{6,30}$")) // 格式错误
                            {
                                StrInvalidConfirmPassword = ThemResExt.GetThemeRes("Administration", "Password_Regular").ToString();
                                VisibilityImgConfirmPassword = System.Windows.Visibility.Visible;
                                return;
                            }

                            // By this point both strings have passed the same regex, so this only
                            // catches two valid but different passwords.
                            if (strConfirmPassword != strPassword) // 不一致
                            {
                                StrInvalidConfirmPassword = ThemResExt.GetThemeRes("Administration", "ConfirmPassword_IsNotConsistent").ToString();
                                VisibilityImgConfirmPassword = System.Windows.Visibility.Visible;
                                return;
                            }

                            // Position stays optional with no length check. Whitespace-only text
                            // skips the edge test and is passed to Add exactly as typed.
                            if (!string.IsNullOrWhiteSpace(strPosition))
                            {
                                string tf = strPosition.Substring(0, 1);
                                string tL = strPosition.Substring(strPosition.Length - 1, 1);
                                if (tL == " " || tf == " ")
                                {
                                    StrInvalidPosition = ThemResExt.GetThemeRes("Administration", "FullName_Regular").ToString();
                                    VisibilityImgPosition = System.Windows.Visibility.Visible;
                                    return;
                                }
                            }

                            #endregion
                            // 添加用户
                            if (BLL.Add(strUser, strFullname, Utils.UserMd5(strPassword), strPosition, IntRId, TUnitC ? "C" : "F", GlobalCommon.User))
                            {
                                // Success closes the dialog with DialogResult true. A failed Add
                                // shows a message and leaves every field as typed.
                                MessageBox.Show(ThemResExt.GetThemeRes("Administration", "AddUser_Success").ToString());  // 添加成功

                                C.DialogResult = true;
                                C.Close();
                            }
                            else
                            {
                                MessageBox.Show(ThemResExt.GetThemeRes("Administration", "AddUser_Failed").ToString());     // 添加失败
                                return;
                            }
                        #endregion

                            #region 修改用户
                        }
                        else if (_UserOperationType == UserOperationType.EditUser) // 修改用户
                        {
                            #region 参数验证

                            // Stays false for an empty box, which makes Edit receive string.Empty
                            // instead of a hash.
                            bool IsEditPsd = false;
                            if (string.IsNullOrWhiteSpace(strFullname)) // 为空
                            {
                                StrInvalidFullName = ThemResExt.GetThemeRes("Administration", "UserName_IsRequired").ToString();
                                VisibilityImgFullName = System.Windows.Visibility.Visible;
                                return;
                            }
                            else
                            {
                                // This is the same edge-space rule as in add mode. Non-blank text
                                // guarantees both Substring calls are in range.
                                string Fstr = strFullname.Substring(0, 1);
                                string Lstr = strFullname.Substring(strFullname.Length - 1, 1);
                                if (Lstr == " " || Fstr == " ")
                                {
                                    StrInvalidFullName = ThemResExt.GetThemeRes("Administration", "FullName_Regular").ToString();
                                    VisibilityImgFullName = System.Windows.Visibility.Visible;
                                    return;
                                }
                            }

                            #region 验证密码
                            // 检测密码
                            if (strPassword.Length == 0)
                            {
                                IsEditPsd = false;
                            }
                            else
                            {
                                // Any non-empty text, even "   ", counts as a new password. It
                                // must then pass the format regex, which rejects spaces.
                                IsEditPsd = true;
                                if (!Regex.IsMatch(strPassword, @"^[a-zA-Z0-9~!@#$%^&*.]{6,30}$")) // 格式错误
                                {
                                    StrInvalidPassword = ThemResExt.GetThemeRes("Administration", "Password_Regular").ToString();
                                    VisibilityImgPassword = System.Windows.Visibility.Visible;
                                    return;
                                }
                                // A new password needs a matching confirmation, checked for
                                // presence, then format, then equality.
                                if (string.IsNullOrWhiteSpace(strConfirmPassword)) // 为空
                                {
                                    StrInvalidConfirmPassword = ThemResExt.GetThemeRes("Administration", "UserName_IsRequired").ToString();
                                    VisibilityImgConfirmPassword = System.Windows.Visibility.Visible;
                                    return;
                                }
                                if (!Regex.IsMatch(strConfirmPassword, @"^[a-zA-Z0-9~!@#$%^&*.]{6,30}$")) // 格式错误
                                {
                                    StrInvalidConfirmPassword = ThemResExt.GetThemeRes("Administration", "Password_Regular").ToString();
                                    VisibilityImgConfirmPassword = System.Windows.Visibility.Visible;
                                    return;
                                }

                                if (strConfirmPassword != strPassword) // 不一致
                                {
                                    StrInvalidConfirmPassword = ThemResExt.GetThemeRes("Administration", "ConfirmPassword_IsNotConsistent").ToString();
                                    VisibilityImgConfirmPassword = System.Windows.Visibility.Visible;
                                    return;
                                }
                            }
                            #endregion

                            // Unlike SaveCommand1, editing here leaves position optional and
                            // without a length limit, checking only for edge spaces.
                            if (!string.IsNullOrWhiteSpace(strPosition))
                            {
                                string tf = strPosition.Substring(0, 1);
                                string tL = strPosition.Substring(strPosition.Length - 1, 1);
                                if (tL == " " || tf == " ")
                                {
                                    StrInvalidPosition = ThemResExt.GetThemeRes("Administration", "FullName_Regular").ToString();
                                    VisibilityImgPosition = System.Windows.Visibility.Visible;
                                    return;
                                }
                            }


                            #endregion

                            // 修改用户
                            if (BLL.Edit(SelectedUser.Userid, strFullname, IsEditPsd ? Utils.UserMd5(strPassword) : string.Empty, strPosition, IntRId, GlobalCommon.User))
                            {
                                // Edit is given SelectedUser.Userid from the load step, the
                                // trimmed-free full name and position, and the role from the radio
                                // buttons.
                                MessageBox.Show(ThemResExt.GetThemeRes("Administration", "EditUser_Success").ToString());   // 编辑成功

                                C.DialogResult = true;
                                C.Close();

                            }
                            else
                            {
                                MessageBox.Show(ThemResExt.GetThemeRes("Administration", "EditUser_Failed").ToString());     // 编辑失败

                                return;
                            }
                        }
                            #endregion
                    });
                }
                return _SaveCommand;
            }
        }
        ICommand _CancelCommand;
        /// <summary>
        /// Closes the dialog with DialogResult false and saves nothing. Like the save commands, it
        /// needs the window as its parameter.
        /// </summary>
        public ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                {
                    _CancelCommand = new DelegateCommand<Window>(W =>
                    {
                        W.DialogResult = false;
                        W.Close();
                    });
                }
                return _CancelCommand;
            }
        }


        #region  控件焦点，检测

        /// <summary>
        /// Each lost-focus command is created on first read and cached in its field.
        /// </summary>
        ICommand _AccountLostFocusCommand;
        ICommand _FullNameLostFocusCommand;
        ICommand _PasswordLostFocusCommand;
        ICommand _ConfirmPwdLostFocusCommand;
        ICommand _PositionLostFocusCommand;

        /// <summary>
        /// Runs the account checks on StrAccount rather than the text box, in the same order as the
        /// add save. The image is collapsed only when every check passes.
        /// </summary>
        public ICommand AccountLostFocusCommand
        {
            get
            {
                if (_AccountLostFocusCommand == null)
                {
                    _AccountLostFocusCommand = new DelegateCommand(() =>
                    {
                        // A null StrAccount is caught here, so the Regex and ToUpper calls below
                        // always get text.
                        if (string.IsNullOrWhiteSpace(StrAccount)) //为空
                        {
                            StrInvalidAccount = ThemResExt.GetThemeRes("Administration", "UserName_IsRequired").ToString();
                            VisibilityImgAccount = System.Windows.Visibility.Visible;
                            return;
                        }

                        if (!Regex.IsMatch(StrAccount, @"^[a-zA-Z0-9]{1,30}$")) // 格式错误
                        {
                            StrInvalidAccount = ThemResExt.GetThemeRes("Administration", "UserName_IsSpecialUser").ToString();
                            VisibilityImgAccount = System.Windows.Visibility.Visible;
                            return;
                        }

                        if (StrAccount.ToUpper() == "TempSen".ToUpper() || StrAccount.ToUpper() == "System".ToUpper())
                        {
                            StrInvalidAccount = ThemResExt.GetThemeRes("Administration", "UserName_IsSpecialUser").ToString();
                            VisibilityImgAccount = System.Windows.Visibility.Visible;
                            return;
                        }


                        // The duplicate lookup runs only in add mode, since the account is fixed
                        // while editing and would always find itself.
                        if (_UserOperationType == UserOperationType.AddUser)
                        {
                            TempCentre.BLL.UserInfo BLL = new TempCentre.BLL.UserInfo();
                            if (BLL.GetModelByAccount(StrAccount) != null) // 用户名已存在
                            {
                                StrInvalidAccount = ThemResExt.GetThemeRes("Administration", "UserName_AlreadyExists").ToString();
                                VisibilityImgAccount = System.Windows.Visibility.Visible;
                                return;
                            }
                        }

                        VisibilityImgAccount = System.Windows.Visibility.Collapsed;
                    });
                }
                return _AccountLostFocusCommand;
            }
        }


        /// <summary>
        /// Checks StrFullName on each focus loss: empty shows the required message, an edge space
        /// shows the format message, and anything else hides the image.
        /// </summary>
        public ICommand FullNameLostFocusCommand
        {
            get
            {
                if (_FullNameLostFocusCommand == null)
                {
                    _FullNameLostFocusCommand = new DelegateCommand(() =>
                    {
                        // Uses if/else rather than early returns, so exactly one of the three
                        // outcomes sets the image each time.
                        if (string.IsNullOrWhiteSpace(StrFullName)) // 为空
                        {

                            StrInvalidFullName = ThemResExt.GetThemeRes("Administration", "UserName_IsRequired").ToString();
                            VisibilityImgFullName = System.Windows.Visibility.Visible;
                        }
                        else
                        {
                            // Non-blank text guarantees at least one character, so both Substring
                            // calls are in range.
                            string Fstr = StrFullName.Substring(0, 1);
                            string Lstr = StrFullName.Substring(StrFullName.Length - 1, 1);
                            if (Lstr == " " || Fstr == " ")
                            {
                                StrInvalidFullName = ThemResExt.GetThemeRes("Administration", "FullName_Regular").ToString();
                                VisibilityImgFullName = System.Windows.Visibility.Visible;
                            }
                            else VisibilityImgFullName = System.Windows.Visibility.Collapsed;
                        }
                    });
                }
                return _FullNameLostFocusCommand;
            }
        }

        /// <summary>
        /// Takes the window as parameter because the password has to be read from the control
        /// itself.
        /// </summary>
        public ICommand PasswordLostFocusCommand
        {
            get
            {
                if (_PasswordLostFocusCommand == null)
                {
                    _PasswordLostFocusCommand = new DelegateCommand<Window>(C =>
                    {
                        // PasswordBox.Password is not a dependency property in WPF and cannot be
                        // bound, so the value is copied into StrPassword on every focus loss. The
                        // confirm check relies on that copy.
                        PasswordBox Password = C.FindName("txtPassword") as PasswordBox;
                        StrPassword = Password.Password;

                        // In add mode a password is required and must match the format.
                        if (_UserOperationType == UserOperationType.AddUser)
                        {
                            #region Add

                            if (string.IsNullOrWhiteSpace(StrPassword)) // 为空
                            {
                                StrInvalidPassword = ThemResExt.GetThemeRes("Administration", "UserName_IsRequired").ToString();
                                VisibilityImgPassword = System.Windows.Visibility.Visible;
                                return;
                            }

                            if (!Regex.IsMatch(StrPassword, @"^[a-zA-Z0-9~!@#$%^&*.]{6,30}$")) // 格式错误
                            {
                                StrInvalidPassword = ThemResExt.GetThemeRes("Administration", "Password_Regular").ToString();
                                VisibilityImgPassword = System.Windows.Visibility.Visible;
                                return;
                            }
                            #endregion
                        }
                        else
                        {
                            // Outside add mode a blank box is allowed and means the password stays
                            // as it is. Only non-blank text is format-checked.
                            if (!string.IsNullOrWhiteSpace(StrPassword))
                            {
                                if (!Regex.IsMatch(StrPassword, @"^[a-zA-Z0-9~!@#$%^&*.]{6,30}$")) // 格式错误
                                {
                                    StrInvalidPassword = ThemResExt.GetThemeRes("Administration", "Password_Regular").ToString();
                                    VisibilityImgPassword = System.Windows.Visibility.Visible;
                                    return;
                                }
                            }
                        }
                        // Reached only when no check failed, which hides any error left from an
                        // earlier attempt.
                        VisibilityImgPassword = System.Windows.Visibility.Collapsed;
                    });
                }
                return _PasswordLostFocusCommand;
            }
        }

        /// <summary>
        /// Copies the confirm box into StrConfirmPassword and checks it against the last copied
        /// StrPassword.
        /// </summary>
        public ICommand ConfirmPwdLostFocusCommand
        {
            get
            {
                if (_ConfirmPwdLostFocusCommand == null)
                {
                    _ConfirmPwdLostFocusCommand = new DelegateCommand<Window>(C =>
                    {
                        PasswordBox ConfirmPassword = C.FindName("txtConfirmPassword") as PasswordBox;
                        StrConfirmPassword = ConfirmPassword.Password;

                        if (_UserOperationType == UserOperationType.AddUser)
                        {
                            #region Add
                            // In add mode the confirmation is required, then format-checked, then
                            // compared.
                            if (string.IsNullOrWhiteSpace(StrConfirmPassword)) // 为空
                            {
                                StrInvalidConfirmPassword = ThemResExt.GetThemeRes("Administration", "UserName_IsRequired").ToString();
                                VisibilityImgConfirmPassword = System.Windows.Visibility.Visible;
                                return;
                            }

                            if (!Regex.IsMatch(StrConfirmPassword, @"^[a-zA-Z0-9~!@#$%^&*.]{6,30}$")) // 格式错误
                            {
                                StrInvalidConfirmPassword = ThemResExt.GetThemeRes("Administration", "Password_Regular").ToString();
                                VisibilityImgConfirmPassword = System.Windows.Visibility.Visible;
                                return;
                            }

                            // Compares with StrPassword as last copied by the password check.
                            // Changing the password after confirming is not re-checked until the
                            // confirm box loses focus again.
                            if (StrConfirmPassword != StrPassword) // 不一致
                            {
                                StrInvalidConfirmPassword = ThemResExt.GetThemeRes("Administration", "ConfirmPassword_IsNotConsistent").ToString();
                                VisibilityImgConfirmPassword = System.Windows.Visibility.Visible;
                                return;
                            }
                            #endregion
                        }
                        else
                        {
                            // Outside add mode a blank confirmation passes here; the save commands
                            // still require one whenever a new password is typed.
                            if (!string.IsNullOrWhiteSpace(StrConfirmPassword))
                            {
                                if (!Regex.IsMatch(StrConfirmPassword, @"^[a-zA-Z0-9~!@#$%^&*.]{6,30}$")) // 格式错误
                                {
                                    StrInvalidConfirmPassword = ThemResExt.GetThemeRes("Administration", "Password_Regular").ToString();
                                    VisibilityImgConfirmPassword = System.Windows.Visibility.Visible;
                                    return;
                                }
                                if (StrConfirmPassword != StrPassword) // 不一致
                                {
                                    StrInvalidConfirmPassword = ThemResExt.GetThemeRes("Administration", "ConfirmPassword_IsNotConsistent").ToString();
                                    VisibilityImgConfirmPassword = System.Windows.Visibility.Visible;
                                    return;
                                }
                            }
                        }
                        VisibilityImgConfirmPassword = System.Windows.Visibility.Collapsed;
                    });
                }
                return _ConfirmPwdLostFocusCommand;
            }
        }


        /// <summary>
        /// Checks StrPosition for a leading or trailing space. Empty or blank text is allowed.
        /// </summary>
        public ICommand PositionLostFocusCommand
        {
            get
            {
                if (_PositionLostFocusCommand == null)
                {
                    _PositionLostFocusCommand = new DelegateCommand(() =>
                        {
                            if (!string.IsNullOrWhiteSpace(StrPosition))
                            {
                                // Non-blank text guarantees both Substring calls are in range. For
                                // example, " QA" and "QA " fail while "QA lead" passes.
                                string tf = StrPosition.Substring(0, 1);
                                string tL = StrPosition.Substring(StrPosition.Length - 1, 1);
                                if (tL == " " || tf == " ")
                                {
                                    StrInvalidPosition = ThemResExt.GetThemeRes("Administration", "FullName_Regular").ToString();
                                    VisibilityImgPosition = System.Windows.Visibility.Visible;
                                    return;
                                }
                            }
                            else
                            {
                                // Whitespace-only text is normalised to an empty string, and the
                                // setter raises a change notification for StrPosition.
                                StrPosition = string.Empty;
                            }

                            // Reached for blank or valid text, so the position image is hidden in
                            // both cases.
                            VisibilityImgPosition = System.Windows.Visibility.Collapsed;
                        });
                }
                return _PositionLostFocusCommand;
            }
        }




        #endregion


        #endregion

    }
}
