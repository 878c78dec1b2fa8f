/*
 * Drives a two-step signature dialog. OnLoadedCommand must run first with the dialog window. It
 * stores that window, makes Enter in the password box start verification, prefills the user name,
 * and loads the meanings assigned to the current global user. VerificationUser, reached through
 * ConfirmCommand or Enter, checks the account and password, then swaps the login panel for the
 * signer panel, resizes the window, reloads the meanings for the verified user and stores that
 * user in LoginUser. SignatureConfirmCommand closes the dialog with true only when exactly one
 * meaning is checked, and CancelCommand closes it with false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using System.Windows;
using System.Windows.Controls;
using System.Collections.ObjectModel;

namespace TempCentre.DeviceManage.ViewModels
{
    using Microsoft.Practices.Prism.Commands;
    using Microsoft.Practices.Prism.ViewModel;

    using System.Windows.Forms;
    using DordaRelCommon;
    using TempCentre.BLL;
    using TempCentre.Model;
    using DordaRelCommon.Localization;
    using GlobalCommon = TempCentre.DeviceManage.GlobalCommon;
    public class SignatureDataViewModel : NotificationObject
    {
        /// <summary>
        /// Null until VerificationUser succeeds, then holds the verified account's model.
        /// </summary>
        public TempCentre.Model.UserInfo LoginUser = null;
        private string _strTitle = "";
        public string strTitle
        {
            get
            {
                return
                   _strTitle = ThemResExt.GetThemeRes("SignatureData", "strTitle").ToString();
            }
            set
            {
                _strTitle = value;
                RaisePropertyChanged("strTitle");
            }
        }
        private string _UserNameValue = "";
        public string UserNameValue
        {
            get
            {
                return _UserNameValue;
            }
            set
            {
                _UserNameValue = value;
                RaisePropertyChanged("UserNameValue");
            }
        }
        private string _PasswordValue = "";
        public string PasswordValue
        {
            get
            {
                return _PasswordValue;
            }
            set
            {
                _PasswordValue = value;
                RaisePropertyChanged("PasswordValue");
            }
        }

        private string _StrUserName = "";
        public string StrUserName
        {
            get
            {
                return _StrUserName;
            }
            set
            {
                _StrUserName = value;
                RaisePropertyChanged("StrUserName");
            }
        }
        /// <summary>
        /// The login panel starts visible and the signer panel collapsed; a successful verification
        /// swaps both.
        /// </summary>
        private Visibility _LoginVisibility = Visibility.Visible;
        public Visibility LoginVisibility
        {
            get
            {
                return _LoginVisibility;
            }
            set
            {
                _LoginVisibility = value;
                RaisePropertyChanged("LoginVisibility");
            }
        }
        private Visibility _SignerVisibility = Visibility.Collapsed;
        public Visibility SignerVisibility
        {
            get
            {
                return _SignerVisibility;
            }
            set
            {
                _SignerVisibility = value;
                RaisePropertyChanged("SignerVisibility");
            }
        }

        /// <summary>
        /// VerificationUser and OnLoadedCommand clear and refill this collection in place, so the
        /// instance bound to the view stays the same.
        /// </summary>
        private ObservableCollection<TempCentre.Model.Meanings> _MeaningsList = new ObservableCollection<TempCentre.Model.Meanings>();
        public ObservableCollection<TempCentre.Model.Meanings> MeaningsList
        {
            get
            {
                return _MeaningsList;
            }
            set
            {
                _MeaningsList = value;
                RaisePropertyChanged("MeaningsList");
            }
        }
        private ICommand _CheckedCommand;
        public ICommand CheckedCommand
        {
            get
            {
                if (_CheckedCommand == null)
                {
                    _CheckedCommand = new DelegateCommand<string>(
                        (string id) =>
                        {
                            var M = MeaningsList.Where(q => q.MeaningsID == id).FirstOrDefault();
                            if (M != null)
                            {
                                foreach (var v in MeaningsList)
                                {
                                    if (v.MeaningsID != M.MeaningsID)
                                    {
                                    }
                                }
                                RaisePropertyChanged("MeaningsList");
                            }
                        }
                    );
                }
                return _CheckedCommand;
            }
        }
        /// <summary>
        /// Set by OnLoadedCommand; VerificationUser resizes it on success, so verification before
        /// the load command has run would dereference null.
        /// </summary>
        System.Windows.Window w;
        private ICommand _OnLoadedCommand;
        public ICommand OnLoadedCommand
        {
            get
            {
                if (_OnLoadedCommand == null)
                {
                    _OnLoadedCommand = new DelegateCommand<Window>(
                        (Window W) =>
                        {
                            w = W;
                            // The window must contain a PasswordBox named "txtPassword". If it
                            // does not, the as-cast gives null and the KeyDown subscription
                            // throws.
                            System.Windows.Controls.PasswordBox Password = W.FindName("txtPassword") as System.Windows.Controls.PasswordBox;
                            Password.KeyDown += (object sender, System.Windows.Input.KeyEventArgs e) =>
                            {
                                if (e.Key == System.Windows.Input.Key.Return)
                                    VerificationUser();
                            };
                            // Prefilled from the globally logged-in user, but the user may type a
                            // different account before verifying.
                            UserNameValue = GlobalCommon.User.Account;
                            TempCentre.BLL.Meanings _mean = new BLL.Meanings();
                            MeaningsList.Clear();
                            // Selects the meanings whose ID appears in UserMeanRelation rows whose
                            // userName equals the user's Userid. Single quotes in that id are
                            // doubled inside the SQL literal.
                            List<TempCentre.Model.Meanings> models = _mean.GetModelList(string.Format("MeaningsID in\r\n(select meaningID from UserMeanRelation where userName='{0}')", Convert.ToString(GlobalCommon.User.Userid).Replace("'", "''"))); //获取允许的含义
                            models.ForEach(

                                (TempCentre.Model.Meanings M) =>
                                {
                                    MeaningsList.Add(M);
                                }
                            );



                        }

                    );
                }
                return _OnLoadedCommand;
            }
        }

        private ICommand _ConfirmCommand;
        public ICommand ConfirmCommand
        {
            get
            {
                if (_ConfirmCommand == null)
                {
                    _ConfirmCommand = new DelegateCommand(
                        () =>
                        {
                            VerificationUser();
                        }
                    );
                }
                return _ConfirmCommand;
            }
        }
        private ICommand _SignatureConfirmCommand;
        public ICommand SignatureConfirmCommand
        {
            get
            {
                if (_SignatureConfirmCommand == null)
                {
                    _SignatureConfirmCommand = new DelegateCommand<Window>(
                        (Window W) =>
                        {
                            // Counts the checked meanings. None checked returns silently, more
                            // than one shows the NoChecked message and keeps the dialog open, and
                            // exactly one closes it.
                            int Cheched = MeaningsList.Where(P => P.Checked == true).ToList().Count();
                            if (Cheched <= 0)
                            {
                                return;
                            }
                            else if (Cheched > 1)
                            {
                                Utils.ShowMessageBox(ThemResExt.GetThemeRes("SignatureData", "NoChecked").ToString(), MessageBoxIcon.Asterisk, GlobalCommon.isPro);
                            }
                            else
                            {
                                // In WPF, DialogResult can only be set on a window opened with
                                // ShowDialog; the true value is what the opener receives.
                                W.DialogResult = true;
                                W.Close();
                            }
                        }
                    );
                }
                return _SignatureConfirmCommand;
            }
        }






        private ICommand _CancelCommand;
        public ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                {
                    _CancelCommand = new DelegateCommand<Window>(
                        (Window W) =>
                        {
                            // Closing with false tells the opener that no signature was given.
                            W.DialogResult = false;
                            W.Close();
                        }
                    );
                }
                return _CancelCommand;
            }
        }
        private void VerificationUser()
        {


            // Checks run in order: an empty user name, then an empty password, then an unknown
            // account. Each shows its own message and stops.
            if (string.IsNullOrWhiteSpace(UserNameValue))
            {
                Utils.ShowMessageBox(ThemResExt.GetThemeRes("VerificationUser", "StrUesrnameRequired").ToString(), MessageBoxIcon.Asterisk, GlobalCommon.isPro);
                return;
            }
            int iLength = UserNameValue.Length;
            if (string.IsNullOrWhiteSpace(PasswordValue))
            {
                Utils.ShowMessageBox(ThemResExt.GetThemeRes("VerificationUser", "StrPwdRequired").ToString(), MessageBoxIcon.Asterisk, GlobalCommon.isPro);
                return;
            }

            TempCentre.BLL.UserInfo _user = new TempCentre.BLL.UserInfo();
            var _userinfo = _user.GetModelByAccount(UserNameValue);
            // An unknown account and a wrong password show the same StrLoginError message.
            if (_userinfo == null)
            {
                Utils.ShowMessageBox(ThemResExt.GetThemeRes("VerificationUser", "StrLoginError").ToString(), MessageBoxIcon.Asterisk, GlobalCommon.isPro);
                return;
            }
            // The stored Pwd is compared, case-sensitively, with Utils.UserMd5 of the typed
            // password.
            if (_userinfo.Pwd.Equals(Utils.UserMd5(PasswordValue)))
            {
                SignerVisibility = Visibility.Visible;
                LoginVisibility = Visibility.Collapsed;
                // The window gets a fixed height of 348 when the signer panel replaces the login
                // panel.
                w.Height = 348;
                // Shown as "account(full name)", for example "jdoe(J Doe)".
                StrUserName = string.Format("{0}({1})", UserNameValue, _userinfo.FullName);
                TempCentre.BLL.Meanings _mean = new BLL.Meanings();
                MeaningsList.Clear();
                // Reloads the meanings for the verified account, which can differ from the global
                // user whose meanings OnLoadedCommand loaded.
                List<TempCentre.Model.Meanings> models = _mean.GetModelList(string.Format("MeaningsID in\r\n(select meaningID from UserMeanRelation where userName='{0}')", Convert.ToString(_userinfo.Userid).Replace("'", "''"))); //获取允许的含义
                models.ForEach(

                    (TempCentre.Model.Meanings M) =>
                    {
                        MeaningsList.Add(M);
                    }
                );

                // Set last, so LoginUser is assigned only after the panels and the meanings list
                // have been updated.
                LoginUser = _userinfo;

            }
            else
            {
                Utils.ShowMessageBox(ThemResExt.GetThemeRes("VerificationUser", "StrLoginError").ToString(), MessageBoxIcon.Asterisk, GlobalCommon.isPro);
                return;
            }



        }
    }
}
