/*
 * Backs the administration window: the constructor loads users, audit meanings, the security
 * policy, the signed-in user's profile and column layout, and the view invokes Prism commands,
 * passing its own Grid, Canvas, ListView or Window as the parameter. Those commands find controls
 * by name, validate input, call the BLL classes and then reassign the bound lists so the bindings
 * refresh. Selection commands record the chosen user for each tab in private fields.
 * SaveAllCommand later reads those fields, together with the edited policy, rights and meaning
 * checks, to persist everything in one pass.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.Prism.ViewModel;
using Microsoft.Practices.Prism.Commands;
using System.Windows.Input;
using System.Windows.Controls;
using TempCentre.DeviceManage;
using TempCentre.DeviceManage.Models;
using TempCentre.Model;
using System.Windows;
using System.Text.RegularExpressions;
using TempSenCommon;
using TempCentre.BLL;
using TempCentre.DeviceManage.Parts.Administration;
using TempSenCommon.Localization;

namespace TempCentre.DeviceManage.ViewModels
{
    /// <summary>
    /// Each property setter raises PropertyChanged with the property name. Most commands are
    /// created on first read and cached in a backing field.
    /// </summary>
    public class AdministrationViewModel : NotificationObject
    {
        /// <summary>
        /// URSelectionChanged sets this false for a user whose RoleId is 0 and true for any other
        /// role.
        /// </summary>
        private bool _DoubleSelectorIsEnabled;
        public bool DoubleSelectorIsEnabled
        {
            get { return _DoubleSelectorIsEnabled; }
            set
            {
                _DoubleSelectorIsEnabled = value;
                this.RaisePropertyChanged("DoubleSelectorIsEnabled");
            }
        }

        #region UserProfile
        /// <summary>
        /// Holds GlobalCommon.GlobalProfile as loaded in the constructor; SaveAllCommand writes the
        /// chosen temperature unit into it and persists it.
        /// </summary>
        private Model.UserProfile _userProfile;
        public Model.UserProfile userProfile
        {
            get { return _userProfile; }
            set { _userProfile = value; this.RaisePropertyChanged("userProfile"); }
        }
        #endregion

        /// <summary>
        /// Column layout row for the signed-in user, loaded in the constructor; its ColumnName is a
        /// comma-separated list of COLUMNS IDs that SaveAllCommand rewrites from SelectedColumns.
        /// </summary>
        private Model.ColumnConfiguration columnConfiguration;
        /// <summary>
        /// Rights row of the user picked on the rights tab, loaded by URSelectionChanged. It is
        /// null until then, or when that user has no row, and SaveAllCommand skips saving rights
        /// while it is null.
        /// </summary>
        private Model.UserRight userRight;
     
        public string StrAdministrationTitle
        {
            get { return ThemResExt.GetThemeRes("Administration", "StrAdministrationTitle").ToString(); }
        }


        /// <summary>
        /// TUnitF and TUnitC back a pair of radio options, and the constructor sets exactly one of
        /// them from the profile. The save paths read only TUnitC, mapping true to "C" and false to
        /// "F".
        /// </summary>
        private bool _TUnitF = false;
        public bool TUnitF
        {
            get { return _TUnitF; }
            set { _TUnitF = value; this.RaisePropertyChanged("TUnitF"); }
        }

        /// <summary>
        /// True when the signed-in user's RoleId is 0; SelectionChanged uses it to decide which
        /// user-list buttons to enable.
        /// </summary>
        private bool _IsAdmin = false;
        public bool IsAdmin
        {
            get { return _IsAdmin; }
            set { _IsAdmin = value; this.RaisePropertyChanged("IsAdmin"); }
        }
        private bool _TUnitC = true;
        public bool TUnitC
        {
            get { return _TUnitC; }
            set { _TUnitC = value; this.RaisePropertyChanged("TUnitC"); }
        }
        /// <summary>
        /// Edited in place by the policy controls; SaveAllCommand compares it with
        /// GlobalCommon.Policy to decide which changes to log.
        /// </summary>
        private Model.Policy _policy;
        public Model.Policy Policy
        {
            get { return _policy; }
            set { _policy = value; this.RaisePropertyChanged("Policy"); }
        }

        /// <summary>
        /// All audit meanings. MSelectionChanged sets each item's Checked flag from the picked
        /// user's links; MeaningDeleteCommand reads it to pick the one item to delete, and
        /// SaveAllCommand reads it to add or remove links.
        /// </summary>
        private List<Model.Meanings> _Meanings = new List<Model.Meanings>();
        public List<Model.Meanings> Meanings
        {
            get { return _Meanings; }
            set { _Meanings = value; RaisePropertyChanged("Meanings"); }
        }


        /// <summary>
        /// Columns still available to add. The constructor assigns the COLUMNS list itself, not a
        /// copy, so removals from Columns also shrink COLUMNS.
        /// </summary>
        private List<ComboBoxSource> _Columns;
        public List<ComboBoxSource> Columns
        {
            get { return _Columns; }
            set { _Columns = value; this.RaisePropertyChanged("Columns"); }
        }

        /// <summary>
        /// Columns chosen for display, in saved order; SaveAllCommand joins their IDs into
        /// columnConfiguration.ColumnName.
        /// </summary>
        private List<ComboBoxSource> _SelectedColumns;
        public List<ComboBoxSource> SelectedColumns
        {
            get { return _SelectedColumns; }
            set { _SelectedColumns = value; this.RaisePropertyChanged("SelectedColumns"); }
        }

        /// <summary>
        /// Rights the rights-tab user does not hold. URSelectionChanged rebuilds it together with
        /// SelectedRights, so the two lists split RIGHTS between them.
        /// </summary>
        private List<ComboBoxSource> _Rights = new List<ComboBoxSource>();
        public List<ComboBoxSource> Rights
        {
            get { return _Rights; }
            set { _Rights = value; this.RaisePropertyChanged("Rights"); }
        }

        /// <summary>
        /// Rights the rights-tab user holds; SaveAllCommand joins their IDs into UserRight.Right.
        /// </summary>
        public List<ComboBoxSource> _SelectedRights = new List<ComboBoxSource>();
        public List<ComboBoxSource> SelectedRights
        {
            get { return _SelectedRights; }
            set { _SelectedRights = value; this.RaisePropertyChanged("SelectedRights"); }
        }

        /// <summary>
        /// Fixed catalogue of list columns. The ID is what gets stored in ColumnName; the name is
        /// the localized caption, resolved once when the view model is created.
        /// </summary>
        private readonly List<ComboBoxSource> COLUMNS = new List<ComboBoxSource>()
        {
            new ComboBoxSource(){ID=0,Name=ThemResExt.GetThemeRes("DataList","StrRecordname").ToString()},
            new ComboBoxSource(){ID=1,Name=ThemResExt.GetThemeRes("DataList","StrRecordID").ToString()},
            new ComboBoxSource(){ID=2,Name=ThemResExt.GetThemeRes("DataList","StrTripDescription").ToString()},
            new ComboBoxSource(){ID=3,Name=ThemResExt.GetThemeRes("DataList","StrStartTime").ToString()},
            new ComboBoxSource(){ID=4,Name=ThemResExt.GetThemeRes("DataList","StrSignatures").ToString()},
            new ComboBoxSource(){ID=5,Name=ThemResExt.GetThemeRes("DataList","StrAlarm").ToString()},
             new ComboBoxSource(){ID=6,Name=ThemResExt.GetThemeRes("DataList","StrCreateTime").ToString()}
        };

        /// <summary>
        /// Fixed catalogue of rights with IDs 0 to 5; the IDs are the tokens stored in the
        /// comma-separated UserRight.Right string.
        /// </summary>
        private List<ComboBoxSource> RIGHTS = new List<ComboBoxSource>()
        {
             new ComboBoxSource(){ID=0,Name=ThemResExt.GetThemeRes("Rights","StrConfiguredevices").ToString()},
            new ComboBoxSource(){ID=1,Name=ThemResExt.GetThemeRes("Rights","StrSignrecords").ToString()},
            new ComboBoxSource(){ID=2,Name=ThemResExt.GetThemeRes("Rights","StrEditrecords").ToString()},
            new ComboBoxSource(){ID=3,Name=ThemResExt.GetThemeRes("Rights","StrChangeoptions").ToString()},
            new ComboBoxSource(){ID=4,Name=ThemResExt.GetThemeRes("Rights","StrDeleterecords").ToString()},
            new ComboBoxSource(){ID=5,Name=ThemResExt.GetThemeRes("Rights","StrViewAuditTrail").ToString()}
        };

        /// <summary>
        /// Users shown in the user list; each add, edit and lock reassigns it from
        /// BLL.UserInfo.GetAll so the list redraws.
        /// </summary>
        private List<Model.UserInfo> _userInfos;
        public List<Model.UserInfo> UserInfos
        {
            get { return _userInfos; }
            set { _userInfos = value; RaisePropertyChanged("UserInfos"); }
        }

        /// <summary>
        /// User picked on the user-management list. SelectionChanged sets it and LockUserCommand
        /// and CancelCommand clear it; EditUserCommand, LockUserCommand and the edit branch of
        /// SaveCommand read it.
        /// </summary>
        Model.UserInfo _selectedUser;

        #region 用户信息
        ICommand _AddUserCommand;
        public ICommand AddUserCommand
        {
            get
            {
                if (_AddUserCommand == null)
                {
                    // The parameter is the Grid holding the "UserList" ListView. The dialog
                    // handles the entry itself, and the list is reloaded only when it returns
                    // true.
                    _AddUserCommand = new DelegateCommand<Grid>(G =>
                    {
                        AccountInfo AccountInfos = new AccountInfo();
                        // OperateFalg 1 opens the dialog for a new user; EditUserCommand passes 2
                        // together with SelectedUser.
                        AccountInfos.OperateFalg = 1;
                        if (AccountInfos.ShowDialog() == true)
                        {
                            BLL.UserInfo userinfobll = new BLL.UserInfo();
                            UserInfos = userinfobll.GetAll();
                        }
                        // Runs whatever the dialog returned, so the list always ends with no
                        // highlighted row; this does not clear _selectedUser itself.
                        ListView ListV = G.FindName("UserList") as ListView;
                        ListV.SelectedIndex = -1;
                    });
                }
                return _AddUserCommand;
            }
        }

        ICommand _EditUserCommand;
        public ICommand EditUserCommand
        {
            get
            {
                if (_EditUserCommand == null)
                {
                    _EditUserCommand = new DelegateCommand<Grid>(G =>
                    {
                        // Editing needs a user chosen through SelectionChanged; without one a
                        // localized prompt is shown and no dialog opens.
                        if (_selectedUser == null)
                        {
                            MessageBox.Show(ThemResExt.GetThemeRes("Administration", "StrChooseUserToEdit").ToString());
                            return;
                        }
                        AccountInfo AccountInfos = new AccountInfo();
                        // The dialog receives the selected user object along with mode 2. The list
                        // is reloaded only on success, and unlike AddUserCommand the list
                        // selection is left as it was.
                        AccountInfos.OperateFalg = 2;
                        AccountInfos.SelectedUser = _selectedUser;
                        if (AccountInfos.ShowDialog() == true)
                        {
                            BLL.UserInfo userinfobll = new BLL.UserInfo();
                            UserInfos = userinfobll.GetAll();
                        }
                    });
                }
                return _EditUserCommand;
            }
        }

        ICommand _LockUserCommand;
        public ICommand LockUserCommand
        {
            get
            {
                if (_LockUserCommand == null)
                {
                    _LockUserCommand = new DelegateCommand(() =>
                    {
                        if (_selectedUser == null)
                        {
                            MessageBox.Show(ThemResExt.GetThemeRes("Administration", "StrChooseUserToEdit").ToString());
                            return;
                        }
                        BLL.UserInfo userinfobll = new BLL.UserInfo();

                        // Toggles the lock flag: a user with Locked 1 is sent 0, and any other
                        // value, including 0, is sent 1.
                        int locked = _selectedUser.Locked == 1 ? 0 : 1;

                        // The signed-in user is passed along with the target id and the new flag;
                        // the message below is picked from the new flag and from whether the call
                        // succeeded.
                        bool result = userinfobll.LockUser(_selectedUser.Userid, locked, GlobalCommon.User);

                        string Message = "";
                        if (locked == 0)
                        {
                            Message = ThemResExt.GetThemeRes("Administration", result ? "LockUser_Success" : "LockUser_Failed").ToString();
                        }
                        else if (locked == 1)
                        {
                            Message = ThemResExt.GetThemeRes("Administration", result ? "UnLockUser_Success" : "UnLockUser_Failed").ToString();
                        }
                        MessageBox.Show(Message);

                        // After reloading, the selection is dropped, so a further lock or edit
                        // requires picking a user again.
                        UserInfos = userinfobll.GetAll();
                        _selectedUser = null;
                    });
                }
                return _LockUserCommand;
            }
        }

        /// <summary>
        /// The parameter is the Canvas with the inline user form. What it does depends on
        /// _UserOperationType; while that is Empty, neither branch runs and nothing is saved.
        /// </summary>
        ICommand _SaveCommand;
        public ICommand SaveCommand
        {
            get
            {
                if (_SaveCommand == null)
                {
                    _SaveCommand = new DelegateCommand<Canvas>(C =>
                    {
                        // Controls are found by name inside the Canvas; if a name is missing, the
                        // as-cast yields null and the first property read on it throws.
                        TextBox txtUserName = C.FindName("txtUserName") as TextBox;
                        TextBox txtFullName = C.FindName("txtFullName") as TextBox;
                        PasswordBox txtPassword = C.FindName("txtPassword") as PasswordBox;
                        PasswordBox txtConfirmPassword = C.FindName("txtConfirmPassword") as PasswordBox;
                        TextBox txtPosition = C.FindName("txtPosition") as TextBox;
                        RadioButton rdAdmin = C.FindName("rdAdmin") as RadioButton;
                        RadioButton rdUser = C.FindName("rdUser") as RadioButton;

                        string account = txtUserName.Text.Trim();//账户
                        string fullname = txtFullName.Text.Trim();//用户全名
                        string password = txtPassword.Password;//密码
                        string confirmpassword = txtConfirmPassword.Password;//确认密码
                        string position = txtPosition.Text.Trim();//职位

                        // Only rdAdmin is read; if it is unchecked the role is 1, whatever rdUser
                        // shows.
                        int role = rdAdmin.IsChecked == true ? 0 : 1;//Role 0 Admin 1 User
                        BLL.UserInfo userinfobll = new BLL.UserInfo();
                        if (_UserOperationType == UserOperationType.AddUser)
                        {
                            // Add checks run in a fixed order and stop at the first failure with
                            // one message. The database lookup for a duplicate account comes last,
                            // after all local checks pass.
                            if (string.IsNullOrWhiteSpace(account))
                            {
                                MessageBox.Show(ThemResExt.GetThemeRes("Administration", "UserName_IsRequired").ToString());
                                return;
                            }
                            else if (!Regex.IsMatch(account, "^[a-zA-Z0-9]{0,30}$"))
                            {
                                // Letters and digits only, at most 30. The blank check above rules
                                // out length 0, so accepted accounts are 1 to 30 characters:
                                // "op01" passes and "op_01" fails.
                                MessageBox.Show(ThemResExt.GetThemeRes("Administration", "UserName_Regular").ToString());
                                return;
                            }
                            else if (account.ToUpper() == "TempSen".ToUpper() || account.ToUpper() == "System".ToUpper())
                            {
                                // The comparison goes through ToUpper, so any casing of the two
                                // reserved account names is refused.
                                MessageBox.Show(ThemResExt.GetThemeRes("Administration", "UserName_IsSpecialUser").ToString());
                                return;
                            }
                            if (string.IsNullOrWhiteSpace(fullname))
                            {
                                MessageBox.Show(ThemResExt.GetThemeRes("Administration", "FullName_IsRequired").ToString());
                                return;
                            }
                            else if (!Regex.IsMatch(fullname, "^.{1,50}$"))
                            {
                                // Any characters except line breaks, 1 to 50 long; the dot does
                                // not match a newline, so a multi-line full name is refused.
                                MessageBox.Show(ThemResExt.GetThemeRes("Administration", "FullName_Regular").ToString());
                                return;
                            }
                            // The confirmation is compared before the character rule, so a
                            // mismatch is reported even when the password would also fail the
                            // pattern.
                            if (string.IsNullOrWhiteSpace(password))
                            {
                                MessageBox.Show(ThemResExt.GetThemeRes("Administration", "Password_IsRequired").ToString());
                                return;
                            }
                            else if (password != confirmpassword)
                            {
                                MessageBox.Show(ThemResExt.GetThemeRes("Administration", "ConfirmPassword_IsNotConsistent").ToString());
                                return;
                            }
                            // Requires 6 to 30 characters drawn only from letters, digits and
                            // ~!@#$%^&*. — "abc12" fails on length and "abc 123" fails on the
                            // space.
                            if (!Regex.IsMatch(password, "^[a-zA-Z0-9~!@#$%^&*.]{6,30}$"))
                            {
                                MessageBox.Show(ThemResExt.GetThemeRes("Administration", "Password_Regular").ToString());
                                return;
                            }
                            // Position is required here even though the pattern below would also
                            // accept an empty string.
                            if (string.IsNullOrWhiteSpace(position))
                            {
                                MessageBox.Show(ThemResExt.GetThemeRes("Administration", "Position_IsRequired").ToString());
                                return;
                            }
                            else if (!Regex.IsMatch(position, "^.{0,50}$"))
                            {
                                MessageBox.Show(ThemResExt.GetThemeRes("Administration", "Position_Regular").ToString());
                                return;
                            }
                            // Account uniqueness is checked only when adding, since the edit
                            // branch never changes the account.
                            if (userinfobll.GetModelByAccount(account) != null)
                            {
                                MessageBox.Show(ThemResExt.GetThemeRes("Administration", "UserName_AlreadyExists").ToString());
                                return;
                            }
                            // The password goes through UserMd5 before being passed to Add. The
                            // new user's temperature unit comes from the current TUnitC choice:
                            // "C" when true, "F" otherwise.
                            bool result = userinfobll.Add(account, fullname, TempSenCommon.Utils.UserMd5(password), position, role, TUnitC ? "C" : "F", GlobalCommon.User);

                            MessageBox.Show(ThemResExt.GetThemeRes("Administration", result ? "AddUser_Success" : "AddUser_Failed").ToString());
                            if (result)
                            {
                                #region 刷新用户表
                                UserInfos = userinfobll.GetAll();
                                #endregion
                            }
                        }
                        else if (_UserOperationType == UserOperationType.EditUser)
                        {
                            // Editing skips the account checks, and a password box left empty
                            // keeps the old password.
                            bool changePassword = false;
                            if (string.IsNullOrWhiteSpace(fullname))
                            {
                                MessageBox.Show(ThemResExt.GetThemeRes("Administration", "FullName_IsRequired").ToString());
                                return;
                            }
                            else if (!Regex.IsMatch(fullname, "^.{1,50}$"))
                            {
                                MessageBox.Show(ThemResExt.GetThemeRes("Administration", "FullName_Regular").ToString());
                                return;
                            }
                            // Tests Length rather than whitespace, so a password of only spaces
                            // counts as a change and must then pass the confirmation and pattern
                            // checks, which a space fails.
                            if (password.Length == 0)
                            {
                                changePassword = false;
                            }
                            else
                            {
                                changePassword = true;
                                if (password != confirmpassword)
                                {
                                    MessageBox.Show(ThemResExt.GetThemeRes("Administration", "ConfirmPassword_IsNotConsistent").ToString());
                                    return;
                                }
                                // Same pattern as when adding, applied only when a new password
                                // was typed.
                                if (!Regex.IsMatch(password, "^[a-zA-Z0-9~!@#$%^&*.]{6,30}$"))
                                {
                                    MessageBox.Show(ThemResExt.GetThemeRes("Administration", "Password_Regular").ToString());
                                    return;
                                }
                            }
                            // Unlike the add branch, the position pattern below requires 1 to 50
                            // characters.
                            if (string.IsNullOrWhiteSpace(position))
                            {
                                MessageBox.Show(ThemResExt.GetThemeRes("Administration", "Position_IsRequired").ToString());
                                return;
                            }
                            else if (!Regex.IsMatch(position, "^.{1,50}$"))
                            {
                                MessageBox.Show(ThemResExt.GetThemeRes("Administration", "Position_Regular").ToString());
                                return;
                            }
                            // string.Empty in the password slot tells Edit to keep the password
                            // unchanged. _selectedUser must not be null here, because its Userid
                            // identifies the row.
                            bool result = userinfobll.Edit(_selectedUser.Userid, fullname, changePassword ? TempSenCommon.Utils.UserMd5(password) : string.Empty, position, role, GlobalCommon.User);
                            MessageBox.Show(ThemResExt.GetThemeRes("Administration", result ? "EditUser_Success" : "EditUser_Failed").ToString());
                            if (result)
                            {
                                #region 刷新用户表
                                UserInfos = userinfobll.GetAll();
                                #endregion
                            }
                        }
                    });
                }
                return _SaveCommand;
            }
        }

        /// <summary>
        /// Resets the inline form: it clears the three text boxes, sets the role radio back to
        /// user, hides the Operate canvas, and clears both the list selection and _selectedUser.
        /// </summary>
        ICommand _CancelCommand;
        public ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                {
                    _CancelCommand = new DelegateCommand<Grid>(G =>
                    {
                        ListView ListV = G.FindName("UserList") as ListView;
                        Canvas C = G.FindName("Operate") as Canvas;
                        TextBox txtUserName = C.FindName("txtUserName") as TextBox;
                        TextBox txtFullName = C.FindName("txtFullName") as TextBox;
                        TextBox txtPosition = C.FindName("txtPosition") as TextBox;
                        RadioButton rdUser = C.FindName("rdUser") as RadioButton;

                        txtUserName.Text = string.Empty;
                        txtFullName.Text = string.Empty;
                        txtPosition.Text = string.Empty;
                        rdUser.IsChecked = true;

                        C.Visibility = Visibility.Hidden;
                        _selectedUser = null;
                        ListV.SelectedIndex = -1;
                    });
                }
                return _CancelCommand;
            }
        }

        ICommand _SelectionChanged;
        public ICommand SelectionChanged
        {
            get
            {
                if (_SelectionChanged == null)
                {
                    // The parameter is the Grid holding UserList and the EditUser and LockUser
                    // buttons.
                    _SelectionChanged = new DelegateCommand<Grid>(G =>
                    {
                        ListView LV = G.FindName("UserList") as ListView;
                        // A negative index means the selection was cleared, e.g. when Add or
                        // Cancel set SelectedIndex to -1; in that case the previous _selectedUser
                        // is kept.
                        if (LV.SelectedIndex < 0) return;
                        _selectedUser = LV.Items[LV.SelectedIndex] as Model.UserInfo;
                        Button btnEditUser = G.FindName("EditUser") as Button;
                        Button btnLockUser = G.FindName("LockUser") as Button;
                        // Admins may edit anyone and may lock anyone except themselves, though the
                        // two reserved account names may also lock their own row. Non-admins may
                        // only edit their own row.
                        if (IsAdmin)
                        {
                            btnEditUser.IsEnabled = true;
                            if (GlobalCommon.User.Account == "TempSen" || GlobalCommon.User.Account == "System" || GlobalCommon.User.Userid != _selectedUser.Userid)
                            {
                                btnLockUser.IsEnabled = true;
                            }
                            else
                            {
                                btnLockUser.IsEnabled = false;
                            }


                        }
                        else
                        {
                            // In this branch the lock button keeps whatever enabled state it
                            // already had, which winLoaded sets to false.
                            btnEditUser.IsEnabled = GlobalCommon.User.Userid == _selectedUser.Userid;
                        }



                        // The caption is updated for admins and non-admins alike, even when the
                        // button stays disabled.
                        btnLockUser.Content = ThemResExt.GetThemeRes("Administration", _selectedUser.Locked == 1 ? "StrLockUser" : "StrUnLockUser").ToString();
                    });
                }
                return _SelectionChanged;
            }
        }

        /// <summary>
        /// User picked on the rights tab, held apart from _selectedUser so each tab keeps its own
        /// selection; SaveAllCommand needs it to save rights.
        /// </summary>
        Model.UserInfo _URSelectedUser;
        ICommand _URSelectionChanged;
        public ICommand URSelectionChanged
        {
            get
            {
                if (_URSelectionChanged == null)
                {
                    _URSelectionChanged = new DelegateCommand<ListView>(LV =>
                    {
                        // SelectedItem is used directly, so an empty selection returns at once and
                        // leaves the previous rights lists untouched.
                        _URSelectedUser = LV.SelectedItem as Model.UserInfo;
                        if (_URSelectedUser == null) return;
                        BLL.UserRight userRightBLL = new BLL.UserRight();
                        userRight = userRightBLL.GetModel(_URSelectedUser.Userid);


                        List<ComboBoxSource> selectedSources = new List<ComboBoxSource>();
                        List<ComboBoxSource> others = new List<ComboBoxSource>();
                        if (userRight != null)
                        {
                            // Rights are stored as comma-separated IDs and matched by whole token.
                            // For a stored "0,3", IDs 0 and 3 show as held and 1, 2, 4 and 5 as
                            // available; a token "10" would not match ID 1.
                            string[] rights = userRight.Right.Split(',');
                            foreach (ComboBoxSource item in RIGHTS)
                            {
                                if (rights.Contains(item.ID.ToString()))
                                {
                                    selectedSources.Add(item);
                                }
                                else
                                {
                                    others.Add(item);
                                }
                            }
                        }
                        // With no rights row both lists end up empty, so nothing can be moved.
                        SelectedRights = selectedSources;
                        Rights = others;
                        DoubleSelectorIsEnabled = _URSelectedUser.RoleId == 0 ? false : true;
                    });
                }
                return _URSelectionChanged;
            }
        }
        #endregion

        #region 审计原因


        /// <summary>
        /// Chooses the branch of SaveCommand; it starts as Empty.
        /// </summary>
        private enum UserOperationType { Empty, AddUser, EditUser }
        private UserOperationType _UserOperationType = UserOperationType.Empty;//默认操作类型是空

        /// <summary>
        /// Mode for MeaningSaveOperate: 1 adds, 2 renames CurrentMeanings, and any other value,
        /// such as the initial -1, only reloads the list.
        /// </summary>
        private int MeaningOperate = -1;
        /// <summary>
        /// Set true by MeaningEditCommand and reset to false at the start of MeaningSaveOperate.
        /// </summary>
        public bool isEditing = false;

        /// <summary>
        /// User picked on the meanings tab; SaveAllCommand uses it to sync that user's meaning
        /// links.
        /// </summary>
        Model.UserInfo _MSelectedUser;
        ICommand _MSelectionChanged;
        public ICommand MSelectionChanged
        {
            get
            {
                if (_MSelectionChanged == null)
                {
                    _MSelectionChanged = new DelegateCommand<Grid>(G =>
                    {
                        ListView LV = G.FindName("UserList") as ListView;
                        _MSelectedUser = LV.SelectedItem as Model.UserInfo;
                        if (_MSelectedUser == null) return;
                        BLL.Meanings bll = new BLL.Meanings();
                        // Each Meanings item is marked Checked if the user has a link to its
                        // MeaningsID and unmarked otherwise, changing the existing objects in
                        // place. The list is then reassigned to raise the change notification.
                        List<Model.Meanings> userMeanRelations = bll.GetListByUserId(_MSelectedUser.Userid);
                        List<Model.Meanings> MS = new List<Model.Meanings>();
                        Meanings.ForEach((M) =>
                        {
                            Model.Meanings relation = userMeanRelations.Find(UMR => UMR.MeaningsID == M.MeaningsID);
                            if (relation != null)
                                M.Checked = true;
                            else
                                M.Checked = false;

                            MS.Add(M);
                        });
                        Meanings = MS;
                    });
                }
                return _MSelectionChanged;
            }
        }

        ICommand _MeaningAddCommand;
        public ICommand MeaningAddCommand
        {
            get
            {
                if (_MeaningAddCommand == null)
                {
                    _MeaningAddCommand = new DelegateCommand<Canvas>(C =>
                    {
                        // Mode 1 tells MeaningSaveOperate to insert. The canvas toggles, so a
                        // second click hides it again without resetting the mode.
                        MeaningOperate = 1;
                        C.Visibility = C.Visibility == Visibility.Visible ? Visibility.Hidden : Visibility.Visible;
                        TextBox txtName = C.FindName("txtName") as TextBox;
                        txtName.Focus();
                    });
                }
                return _MeaningAddCommand;
            }
        }
        ICommand _MeaningEditCommand;
        public ICommand MeaningEditCommand
        {
            get
            {
                if (_MeaningEditCommand == null)
                {
                    _MeaningEditCommand = new DelegateCommand<UserControl>(G =>
                    {
                        TextBox txtName = G.FindName("txtName") as TextBox;
                        // Reads CurrentMeanings, so a row must be selected in the grid before this
                        // runs.
                        txtName.Text = CurrentMeanings.Desc;
                        Canvas C = G.FindName("Operate") as Canvas;
                        // Same toggle as MeaningAddCommand, but here the mode is 2 (rename) and
                        // isEditing is raised.
                        C.Visibility = C.Visibility == Visibility.Visible ? Visibility.Hidden : Visibility.Visible;
                        MeaningOperate = 2;
                        isEditing = true;
                    });
                }
                return _MeaningEditCommand;
            }
        }
        ICommand _MeaningDeleteCommand;
        public ICommand MeaningDeleteCommand
        {
            get
            {
                if (_MeaningDeleteCommand == null)
                {
                    _MeaningDeleteCommand = new DelegateCommand(() =>
                    {
                        // Acts only when exactly one meaning is checked; with none or several,
                        // nothing happens and no message is shown.
                        List<Model.Meanings> fMeanings = Meanings.FindAll(M => M.Checked);
                        if (fMeanings.Count != 1)
                        {
                            return;
                        }

                        BLL.Meanings bll = new BLL.Meanings();
                        bll.Delete(fMeanings[0].MeaningsID, fMeanings[0].Desc, GlobalCommon.User);
                        // After the delete the list is reloaded from the database.
                        Meanings = bll.GetModelList(string.Empty);
                    });
                }
                return _MeaningDeleteCommand;
            }
        }
        ICommand _MeaningSaveOperate;
        public ICommand MeaningSaveOperate
        {
            get
            {
                if (_MeaningSaveOperate == null)
                {
                    _MeaningSaveOperate = new DelegateCommand<Grid>(G =>
                    {
                        TextBox TXT_Name = G.FindName("txtName") as TextBox;
                        Canvas C = G.FindName("Operate") as Canvas;
                        BLL.Meanings bll = new BLL.Meanings();
                        // Reset before validation, so even a failed save leaves editing mode.
                        isEditing = false;
                        // Empty text acts as a cancel: the panel hides and nothing is saved.
                        if (string.IsNullOrEmpty(TXT_Name.Text))
                        {
                            C.Visibility = Visibility.Hidden;
                            return;
                        }
                        // The limit is 64 characters, counted in UTF-16 units by string.Length.
                        if (TXT_Name.Text.Length > 64)
                        {
                            MessageBox.Show(ThemResExt.GetThemeRes("Administration", "StrAddMeaningLengthInfo").ToString());
                            return;
                        }
                        BLL.Meanings bll_C = new BLL.Meanings();
                        // Looks for an existing meaning with exactly the same text, for both add
                        // and rename. Single quotes are doubled because the text sits inside a
                        // quoted filter string, so O'Neil becomes 'O''Neil'.
                        List<Model.Meanings> CheckLst = bll_C.GetModelList(string.Format(" Desc=='{0}'", TXT_Name.Text.Replace("'", "''")));
                        if (CheckLst.Count > 0)
                        {
                            MessageBox.Show(ThemResExt.GetThemeRes("Administration", "StrAddMeaningRepeatInfo").ToString());
                            return;
                        }
                        switch (MeaningOperate)
                        {
                            case 1:
                                Model.Meanings meaning = new Model.Meanings()
                                {
                                    Desc = TXT_Name.Text,
                                    MeaningsID = Guid.NewGuid().ToString("N"),
                                    Remark = string.Empty
                                };
                                bll.Add(meaning, GlobalCommon.User);
                                break;
                            case 2:
                                // Rename works on the item already in Meanings with
                                // CurrentMeanings' ID, changing its Desc before the update call.
                                Model.Meanings meaning2 = Meanings.Find(M => M.MeaningsID == CurrentMeanings.MeaningsID);
                                meaning2.Desc = TXT_Name.Text;
                                bll.Update(meaning2, GlobalCommon.User);
                                break;
                            default:
                                break;
                        }
                        TXT_Name.Text = string.Empty;
                        // After saving, the list is reloaded and the Checked marks from the old
                        // list are copied across by MeaningsID, so ticks made before the save
                        // survive the refresh.
                        List<Model.Meanings> meanings = bll.GetModelList(string.Empty);

                        foreach (var item in (Meanings as List<Model.Meanings>))
                        {
                            if (item.Checked)
                            {
                                var fItem = (from q in meanings
                                             where q.MeaningsID == item.MeaningsID
                                             select q).FirstOrDefault();
                                if (fItem != null)
                                {
                                    fItem.Checked = true;
                                }
                            }
                        }

                        Meanings = meanings;
                        C.Visibility = Visibility.Hidden;
                    });
                }
                return _MeaningSaveOperate;
            }
        }


        private Model.Meanings _CurrentMeanings;
        /// <summary>
        /// Raises no change notification; the commands only read it.
        /// </summary>
        public Model.Meanings CurrentMeanings//datagrid选中的值
        {
            get { return _CurrentMeanings; }
            set { _CurrentMeanings = value; }
        }


        ICommand _MeaningDeleteCmd;
        public ICommand MeaningDeleteCmd//Edit状态下的Delete删除方法
        {
            get
            {
                if (_MeaningDeleteCmd == null)
                {
                    _MeaningDeleteCmd = new DelegateCommand(() =>
                    {
                        BLL.Meanings bll = new BLL.Meanings();
                        // Matches by description rather than ID, and removes only the first match.
                        List<Model.Meanings> fMeanings = Meanings.FindAll(M => M.Desc == CurrentMeanings.Desc);

                        if (fMeanings.Count == 0) return;

                        bll.Delete(fMeanings[0].MeaningsID, fMeanings[0].Desc, GlobalCommon.User);
                        Meanings = bll.GetModelList(string.Empty);
                    });
                }
                return _MeaningDeleteCmd;
            }
        }

        ICommand _MeaningSaveCmd;
        public ICommand MeaningSaveCmd//保存
        {
            get
            {
                if (_MeaningSaveCmd == null)
                {
                    _MeaningSaveCmd = new DelegateCommand<Grid>(G =>
                    {
                        BLL.Meanings bll = new BLL.Meanings();
                        List<Model.Meanings> dbLst;
                        string sql = "";
                        // An empty filter returns every row. Each database row is compared with
                        // the item of the same ID in Meanings, whose Desc the editable grid may
                        // have changed.
                        dbLst = bll.GetModelList(sql);
                        string CheckE = string.Empty;
                        for (int i = 0; i < dbLst.Count; i++)
                        {
                            CheckE = Meanings.Where(q => q.MeaningsID == dbLst[i].MeaningsID).FirstOrDefault().Desc;
                            if (CheckE != dbLst[i].Desc)
                            {
                                // The first changed description that already exists stops the loop
                                // with a message. Rows before it have already been updated, rows
                                // after it have not, and the grid stays editable.
                                if (bll.IfExists(CheckE))
                                {
                                    MessageBox.Show(ThemResExt.GetThemeRes("Administration", "StrAddMeaningRepeatInfo").ToString());
                                    return;
                                }
                                else
                                {
                                    dbLst[i].Desc = CheckE;
                                    bll.Update(dbLst[i], GlobalCommon.User);
                                }
                            }
                        }
                        // Once all rows are saved, the list reloads and the grid goes back to
                        // read-only: the Edit button shows, Save collapses and cell editors stop
                        // appearing.
                        Meanings = bll.GetModelList(string.Empty);
                        Button btn1 = G.FindName("btnEdit") as Button;
                        Button btn2 = G.FindName("btnSave") as Button;
                        Xceed.Wpf.DataGrid.DataGridControl dg1 = G.FindName("_dataGrid") as Xceed.Wpf.DataGrid.DataGridControl;
                        btn1.Visibility = Visibility.Visible;
                        btn2.Visibility = Visibility.Collapsed;
                        dg1.ReadOnly = true;
                        dg1.CellEditorDisplayConditions = Xceed.Wpf.DataGrid.CellEditorDisplayConditions.None;
                    });
                }
                return _MeaningSaveCmd;
            }
        }

        ICommand _SaveAllCommand;
        public ICommand SaveAllCommand
        {
            get
            {
                if (_SaveAllCommand == null)
                {
                    _SaveAllCommand = new DelegateCommand<TabControl>(TC =>
                    {
                        BLL.OperationLog OpLogbll = new BLL.OperationLog();
                        BLL.UserInfo UserInfobll = new BLL.UserInfo();

                        BLL.Policy policylogbll = new BLL.Policy();
                        #region 保存密码策略
                        // Changes are logged only when Update succeeds. Each field is compared
                        // with GlobalCommon.Policy, which still holds the values in force before
                        // this save.
                        if (policylogbll.Update(Policy))
                        {
                            if (GlobalCommon.Policy.InactivityTime != Policy.InactivityTime)
                            {
                                //不活动时间更改
                                string InactivityTimeLog = string.Format("Force logout inactive time: Old “{0} minutes”, new “{1} minutes”", GlobalCommon.Policy.InactivityTime, Policy.InactivityTime);
                                OpLogbll.InsertChangeSecurityPoliciesLog(GlobalCommon.User.Account, InactivityTimeLog);
                            }
                            if (GlobalCommon.Policy.LockedTimes != Policy.LockedTimes)
                            {
                                string LockedTimesLog = string.Format("Failed login attempts restriction: Old “{0}”, new “{1}”", GlobalCommon.Policy.LockedTimes, Policy.LockedTimes);
                                OpLogbll.InsertChangeSecurityPoliciesLog(GlobalCommon.User.Account, LockedTimesLog);
                            }
                            // A change in password validity also resets every user's password
                            // change time, besides writing the log entry.
                            if (GlobalCommon.Policy.PwdExpiredDay != Policy.PwdExpiredDay)
                            {
                                UserInfobll.UpdateUsersPwdChangeTime();
                                string PwdExpiredDayLog = string.Format("Password validity: Old “{0} days”, new “{1} days”", GlobalCommon.Policy.PwdExpiredDay, Policy.PwdExpiredDay);
                                OpLogbll.InsertChangeSecurityPoliciesLog(GlobalCommon.User.Account, PwdExpiredDayLog);
                            }
                        }
                        // Runs whether or not Update succeeded, and must stay after the
                        // comparisons above, which read GlobalCommon.Policy.
                        GlobalCommon.Policy = null;
                        GlobalCommon.AppTimer_Start();
                        #endregion

                        #region 保存配置文件
                        // The unit is written into the shared profile object and saved; a
                        // preference log entry is written on every save, whether the unit changed
                        // or not.
                        BLL.UserProfile config = new BLL.UserProfile();
                        userProfile.TempUnit = TUnitC ? "C" : "F";
                        config.Update(userProfile);
                        OpLogbll.InsertChangeUserPreferenceLog(GlobalCommon.User.Account, userProfile.TempUnit);
                        #endregion

                        #region 保存列表属性配置
                        BLL.ColumnConfiguration UIbll = new BLL.ColumnConfiguration();

                        // SelectedColumns IDs are joined in list order, e.g. items with IDs 0, 3
                        // and 5 give "0,3,5", the format the constructor splits when loading.
                        if (_SelectedColumns != null)
                        {
                            columnConfiguration.ColumnName = string.Join(",", SelectedColumns.Select(q => q.ID));
                            UIbll.Update(columnConfiguration);
                        }
                        #endregion

                        #region 保存用户权限
                        // Rights are saved only after URSelectionChanged has loaded a row. The
                        // Right string is rebuilt from SelectedRights only while a rights-tab user
                        // is set, and the update receives both the signed-in and the target
                        // account names.
                        if (userRight != null)
                        {
                            if (SelectedRights != null && _URSelectedUser != null)
                            {
                                userRight.Right = string.Join(",", SelectedRights.Select(q => q.ID).ToArray());
                                userRight.UserName = _URSelectedUser.Userid;
                            }
                            if (_URSelectedUser != null)
                            {
                                BLL.UserRight userRightbll = new BLL.UserRight();
                                userRightbll.Update(userRight, GlobalCommon.User.Account, _URSelectedUser.Account);
                            }
                        }
                        #endregion

                        #region 保存用户审计原因映乡关系
                        BLL.UserMeanRelation umrbll = new BLL.UserMeanRelation();
                        // Syncs links for the meanings-tab user: a checked meaning without a link
                        // gets one, an unchecked meaning with a link loses it, and the rest are
                        // left alone, so only differences reach the database.
                        if (_MSelectedUser != null)
                        {
                            List<Model.UserMeanRelation> userMeanRelationLst = umrbll.GetListByUserId(_MSelectedUser.Userid);
                            foreach (var item in (Meanings as List<Model.Meanings>))
                            {
                                bool isexist = userMeanRelationLst.Any(q => q.MeaningId == item.MeaningsID);

                                if (item.Checked)
                                {
                                    if (!isexist)
                                    {
                                        umrbll.Add(GlobalCommon.User, _MSelectedUser, item);
                                    }

                                }
                                else
                                {
                                    if (isexist)
                                        umrbll.Delete(GlobalCommon.User, _MSelectedUser, item);
                                }
                            }
                        }
                        #endregion
                        // Shown after all sections run; apart from the policy update, no section's
                        // result is checked.
                        MessageBox.Show(ThemResExt.GetThemeRes("Administration", "StrSaveOK").ToString());
                    });
                }
                return _SaveAllCommand;
            }
        }

        ICommand _CancelAllCommand;
        public ICommand CancelAllCommand
        {
            get
            {
                if (_CancelAllCommand == null)
                {
                    // Closes the window passed in without saving anything.
                    _CancelAllCommand = new DelegateCommand<Window>(W =>
                    {
                        W.Close();
                    });
                }
                return _CancelAllCommand;
            }
        }
        #endregion

        /// <summary>
        /// Creates a new command on every read instead of caching one. It disables Edit and Lock
        /// until SelectionChanged enables them.
        /// </summary>
        public ICommand winLoaded
        {
            get
            {
                return new DelegateCommand<Grid>(G =>
                {
                    Button btnEditUser = G.FindName("EditUser") as Button;
                    Button btnLockUser = G.FindName("LockUser") as Button;
                    btnEditUser.IsEnabled = false;
                    btnLockUser.IsEnabled = false;
                });
            }
        }

        #region 空的构造函数，初始化界面上的数据
        /// <summary>
        /// Loads the data for all tabs. Users, meanings, policy and column layout come from the
        /// BLL, and the profile comes from GlobalCommon; the temperature flags follow from the
        /// profile's TempUnit.
        /// </summary>
        public AdministrationViewModel()
        {
            BLL.UserInfo bll = new BLL.UserInfo();
            BLL.Meanings Mermean = new BLL.Meanings();
            BLL.Policy policyBLL = new BLL.Policy();
            BLL.UserRight userRightBLL = new BLL.UserRight();
            BLL.ColumnConfiguration UIbll = new BLL.ColumnConfiguration();
            if (_userInfos == null)
            {
                List<Model.UserInfo> _userdata = bll.GetModelList("");
                _userInfos = _userdata;
                Meanings = Mermean.GetModelList(string.Empty);
            }
            _policy = policyBLL.GetModel();
            _userProfile = GlobalCommon.GlobalProfile;

            // Only "F" selects Fahrenheit; any other value falls back to Celsius.
            if (GlobalCommon.GlobalProfile.TempUnit.Equals("F"))
            {
                TUnitF = true;
                TUnitC = false;
            }
            else
            {
                TUnitF = false;
                TUnitC = true;
            }
            columnConfiguration = UIbll.GetModel(GlobalCommon.User.Userid);
            if (_SelectedColumns == null) _SelectedColumns = new List<ComboBoxSource>();
            _Columns = COLUMNS;
            #region

            // Moves each stored column ID from the available list to the selected list, keeping
            // the stored order. For example, "0,3" selects IDs 0 and 3 and leaves 1, 2, 4, 5 and 6
            // available; empty tokens are skipped, so "" selects nothing.
            columnConfiguration.ColumnName.Split(',').ToList().ForEach(C =>
            {
                if (string.IsNullOrEmpty(C)) return;
                ComboBoxSource item = COLUMNS.Find(I => I.ID == Convert.ToInt32(C));
                _SelectedColumns.Add(item);
                _Columns.Remove(item);
            });
            #endregion
            // RoleId 0 marks an administrator, matching SaveCommand, where rdAdmin maps to role 0.
            IsAdmin = GlobalCommon.User.RoleId == 0;
        }
        #endregion

    }
}
