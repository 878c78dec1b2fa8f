/*
 * Supplies the localized texts for a searching view. Each property reads its string from the
 * "Searching" theme-resource section on first access and caches it in its field. Setters replace
 * the cached text and raise PropertyChanged under the property's name so bound controls refresh.
 */
namespace TempCentre.DeviceManage.ViewModels
{
    using Microsoft.Practices.Prism.ViewModel;
    using DordaRelCommon.Localization;
    public class SearchingViewModel : NotificationObject
    {
        private string _Searching;
        public string Searching
        {
            get
            {
                // Only null triggers the resource lookup, so setting an empty string keeps it,
                // while setting null makes the next read load the resource text again.
                if (_Searching == null)
                    _Searching = ThemResExt.GetThemeRes("Searching", "Searching").ToString();
                return _Searching;
            }
            set
            {
                _Searching = value;
                RaisePropertyChanged("Searching");
            }
        }
        private string _StrTip1;
        public string StrTip1
        {
            get
            {
                // The resource key matches the property name, and StrTip2 and StrTip3 follow the
                // same lazy pattern.
                if (_StrTip1 == null)
                    _StrTip1 = ThemResExt.GetThemeRes("Searching", "StrTip1").ToString();
                return _StrTip1;
            }
            set
            {
                _StrTip1 = value;
                RaisePropertyChanged("StrTip1");
            }
        }
        private string _StrTip2;
        public string StrTip2
        {
            get
            {
                if (_StrTip2 == null)
                    _StrTip2 = ThemResExt.GetThemeRes("Searching", "StrTip2").ToString();
                return _StrTip2;
            }
            set
            {
                _StrTip2 = value;
                RaisePropertyChanged("StrTip2");
            }
        }

        private string _StrTip3;
        public string StrTip3
        {
            get
            {
                if (_StrTip3 == null)
                    _StrTip3 = ThemResExt.GetThemeRes("Searching", "StrTip3").ToString();

                return _StrTip3;
            }
            set
            {
                _StrTip3 = value;
                RaisePropertyChanged("StrTip3");
            }
        }
    }
}
