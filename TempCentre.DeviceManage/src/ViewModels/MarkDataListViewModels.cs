using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.ViewModel;
using ElroTia;
using MarkList = TempCentre.Model.MarkList;

namespace TempCentre.DeviceManage.ViewModels
{
    /// <summary>
    /// View model of Page/MarkDataList, the list of a record's marks where their names are edited.
    /// OK stores the changed names (BLL.MarkList.UpdateList, which logs each change as EditMark)
    /// and closes the dialog with true; Cancel closes it with false.
    /// </summary>
    public class MarkDataListViewModels : NotificationObject
    {
        private List<MarkList> _MarkListCollection = new List<MarkList>();

        /// <summary>
        /// The record the marks belong to.
        /// </summary>
        public ISuperDevice Device { get; set; }

        /// <summary>
        /// The record's marks, as the grid shows and edits them.
        /// </summary>
        public List<MarkList> MarkListCollection
        {
            get { return _MarkListCollection; }
            set { _MarkListCollection = value; RaisePropertyChanged("MarkListCollection"); }
        }

        private ICommand _OKCommand;
        public ICommand OKCommand
        {
            get
            {
                if (_OKCommand == null)
                {
                    _OKCommand = new DelegateCommand<Window>((Window W) =>
                    {
                        TempCentre.BLL.MarkList bll = new TempCentre.BLL.MarkList();
                        if (bll.UpdateList(GlobalCommon.User, Device.SerialNumber + "_" + Device.TripNumber, MarkListCollection))
                        {
                            W.DialogResult = true;
                            W.Close();
                        }
                    });
                }
                return _OKCommand;
            }
        }

        private ICommand _CancelCommand;
        public ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                {
                    _CancelCommand = new DelegateCommand<Window>((Window W) =>
                    {
                        W.DialogResult = false;
                        W.Close();
                    });
                }
                return _CancelCommand;
            }
        }
    }
}
