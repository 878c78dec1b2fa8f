/*
 * A pager control that keeps PageIndex, PageSize and TotalCount as dependency properties and
 * derives PageCount from them. When a button or the go-to box asks for a page, it raises a
 * cancellable PageChanging and then PageChanged. Changing PageSize or TotalCount runs InitData,
 * which recomputes PageCount and clamps PageIndex. Any PageIndex change re-announces
 * CanGoFirstOrPrev and CanGoLastOrNext through INotifyPropertyChanged and rewrites txtPageIndex.
 * The label properties fetch localized text on every read. The defaults are PageIndex 1, PageSize
 * 2 and TotalCount 0.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using DordaRelCommon.Localization;

namespace TempCentre.DeviceManage.Parts.Control
{
    /// <summary>
    /// Paging.xaml 的交互逻辑
    /// </summary>
    public partial class Paging : UserControl, INotifyPropertyChanged
    {
        #region Internationalization
        /// <summary>
        /// Each label getter below reloads its text from the "Paging" theme resources and
        /// overwrites the backing field, so a value given to the setter is replaced on the next
        /// read.
        /// </summary>
        private string _Total;
        public string Total
        {
            get
            {
                _Total = ThemResExt.GetThemeRes("Paging", "Total").ToString();
                return _Total;
            }
            set
            {
                _Total = value;
            }
        }

        private string _Recoreds;
        public string Recoreds
        {
            get
            {
                _Recoreds = ThemResExt.GetThemeRes("Paging", "Recoreds").ToString();
                return _Recoreds;
            }
            set
            {
                _Recoreds = value;
            }
        }

        private string _PerPage;
        public string PerPage
        {
            get
            {
                _PerPage = ThemResExt.GetThemeRes("Paging", "PerPage").ToString();
                return _PerPage;
            }
            set
            {
                _PerPage = value;
            }
        }

        private string _Page;
        public string Page
        {
            get
            {
                _Page = ThemResExt.GetThemeRes("Paging", "Page").ToString();
                return _Page;
            }
            set
            {
                _Page = value;
            }
        }

        private string _Index;
        public string Index
        {
            get
            {
                _Index = ThemResExt.GetThemeRes("Paging", "Index").ToString();
                return _Index;
            }
            set
            {
                _Index = value;
            }
        }

        private string _Prev;
        public string Prev
        {
            get
            {
                _Prev = ThemResExt.GetThemeRes("Paging", "Prev").ToString();
                return _Prev;
            }
            set
            {
                _Prev = value;
            }
        }

        private string _Next;
        public string Next
        {
            get
            {
                _Next = ThemResExt.GetThemeRes("Paging", "Next").ToString();
                return _Next;
            }
            set
            {
                _Next = value;
            }
        }

        private string _End;
        public string End
        {
            get
            {
                _End = ThemResExt.GetThemeRes("Paging", "End").ToString();
                return _End;
            }
            set
            {
                _End = value;
            }
        }

        private string _Goto;
        public string Goto
        {
            get
            {
                _Goto = ThemResExt.GetThemeRes("Paging", "Goto").ToString();
                return _Goto;
            }
            set
            {
                _Goto = value;
            }
        }
        #endregion

        #region Events

        /// <summary>
        /// Raised before PageIndex changes; a handler can set IsCancel on the args to keep the
        /// current page.
        /// </summary>
        public event PageChangingRouteEventHandler PageChanging;

        public event PageChangedRouteEventHandler PageChanged;
        #endregion

        #region DependencyProperty

        /// <summary>
        /// This callback does not clamp the value; it only refreshes button state and the text box,
        /// so out-of-range values set directly stay as set.
        /// </summary>
        public static readonly DependencyProperty PageIndexProperty =
        DependencyProperty.Register("PageIndex", typeof(int), typeof(Paging),
        new UIPropertyMetadata(1, new PropertyChangedCallback
        (
        (sender, e) =>
        {
            Paging page = sender as Paging;
            page.ChangeNavigationButtonState();
        }
        )
        ));

        /// <summary>
        /// A new page size re-derives PageCount and clamps PageIndex, then refreshes button state.
        /// </summary>
        public static readonly DependencyProperty PageSizeProperty =
        DependencyProperty.Register("PageSize", typeof(int), typeof(Paging),
        new UIPropertyMetadata(2, new PropertyChangedCallback
        (
        (sender, e) =>
        {
            Paging page = sender as Paging;
            if (page == null) return;
            page.InitData();
            page.ChangeNavigationButtonState();
        }
        )
        ));

        /// <summary>
        /// A new total re-derives PageCount and clamps PageIndex in the same way as a page-size
        /// change.
        /// </summary>
        public static readonly DependencyProperty TotalCountProperty =
        DependencyProperty.Register("TotalCount", typeof(int), typeof(Paging),
        new UIPropertyMetadata(0, new PropertyChangedCallback
        (
        (sender, e) =>
        {
            Paging page = sender as Paging;
            if (page == null) return;
            page.InitData();
            page.ChangeNavigationButtonState();
        }
        )
        ));

        /// <summary>
        /// PageCount has no callback, and only InitData writes it through the private setter. The
        /// PageSize and TotalCount callbacks refresh button state after InitData, so a change in
        /// PageCount alone does not.
        /// </summary>
        public static readonly DependencyProperty PageCountProperty =
        DependencyProperty.Register("PageCount", typeof(int), typeof(Paging),
        new UIPropertyMetadata(1));

        #endregion

        #region Properties

        public int PageIndex
        {
            get { return (int)GetValue(PageIndexProperty); }
            set
            {
                SetValue(PageIndexProperty, value);
            }
        }

        public int PageSize
        {
            get { return (int)GetValue(PageSizeProperty); }
            set
            {
                SetValue(PageSizeProperty, value);
                // A set from code runs InitData twice: once through the dependency-property
                // callback and again here. Bindings write through SetValue and skip this setter,
                // so for them it runs once.
                InitData();
            }
        }

        public int TotalCount
        {
            get { return (int)GetValue(TotalCountProperty); }
            set
            {
                SetValue(TotalCountProperty, value);
            }
        }

        public int PageCount
        {
            get { return (int)GetValue(PageCountProperty); }
            private set
            {
                SetValue(PageCountProperty, value);
            }
        }

        /// <summary>
        /// True only when the current page is past the first, e.g. PageIndex 1 gives false.
        /// </summary>
        public bool CanGoFirstOrPrev
        {
            get
            {
                if (PageIndex > 1) return true;
                return false;
            }
        }

        /// <summary>
        /// True while PageIndex is below PageCount, e.g. page 3 of 3 gives false.
        /// </summary>
        public bool CanGoLastOrNext
        {
            get
            {
                if (PageIndex < PageCount) return true;
                return false;
            }
        }
        #endregion

        #region Ctor
        public Paging()
        {
            InitializeComponent();
        }
        #endregion

        #region Click

        private void btnFirst_Click(object sender, RoutedEventArgs e)
        {
            OnPageChanging(1);
        }

        private void btnPrev_Click(object sender, RoutedEventArgs e)
        {
            OnPageChanging(PageIndex - 1);
        }

        private void btnNext_Click(object sender, RoutedEventArgs e)
        {
            OnPageChanging(PageIndex + 1);
        }

        private void btnLast_Click(object sender, RoutedEventArgs e)
        {
            OnPageChanging(PageCount);
        }

        private void btnGoTo_Click(object sender, RoutedEventArgs e)
        {
            // Text that is not numeric or overflows int falls back to 1, and the finally block
            // still requests that page, e.g. "abc" goes to page 1.
            int index = 1;
            try
            {
                index = Convert.ToInt32(txtPageIndex.Text);
            }
            catch
            {

            }
            finally
            {
                OnPageChanging(index);
            }
        }

        /// <summary>
        /// Clamps the request to the range 1..PageCount. With PageCount 5, a request for 9 becomes
        /// 5 and a request for 0 becomes 1. The text box is written with the clamped value before
        /// handlers run, so it shows that value even when the change is cancelled.
        /// </summary>
        internal void OnPageChanging(int pageIndex)
        {
            if (pageIndex < 1) pageIndex = 1;
            if (pageIndex > PageCount)
            {
                pageIndex = PageCount;
            }
            txtPageIndex.Text = pageIndex.ToString();

            int oldIndex = PageIndex;
            int newIndex = pageIndex;
            PageChangingEventArgs pageChangingEventArgs = new PageChangingEventArgs()
            {
                OldPageIndex = oldIndex,
                NewPageIndex = newIndex
            };
            if (PageChanging != null)
            {
                PageChanging(this, pageChangingEventArgs);
            }
            // IsCancel starts false, so with no handlers attached the change always goes through.
            if (pageChangingEventArgs.IsCancel == false)
            {
                // Setting PageIndex runs its callback, so the button state refreshes before
                // PageChanged fires. PageChanged still fires when the new index equals the old
                // one, even though no property change happens then.
                PageIndex = newIndex;
                if (PageChanged != null)
                {
                    PageChanged(this, new PageChangedEventArgs()
                    {
                        CurrentPageIndex = PageIndex
                    });
                }
            }
        }

        /// <summary>
        /// The CanGo properties are computed rather than dependency properties, so they need
        /// explicit notifications to refresh bound button states.
        /// </summary>
        private void ChangeNavigationButtonState()
        {
            NotifyPropertyChanged("CanGoFirstOrPrev");
            NotifyPropertyChanged("CanGoLastOrNext");
            txtPageIndex.Text = PageIndex.ToString();
        }
        #endregion

        #region Methods
        /// <summary>
        /// PageCount is the ceiling of TotalCount / PageSize. For example, 45 items with size 20
        /// gives 45 % 20 = 5 &gt; 0, so 2 + 1 = 3, and 40 items gives exactly 2. A zero total or a
        /// size below 1 yields 1.
        /// </summary>
        private void InitData()
        {
            if (TotalCount == 0 || PageSize < 1)
            {
                PageCount = 1;
            }
            else
            {
                PageCount = TotalCount % PageSize > 0 ? TotalCount / PageSize + 1 : TotalCount / PageSize;
            }

            //当前页不能大于总页数
            if (PageIndex < 1)
            {
                // Setting PageIndex here runs its callback, which refreshes the buttons and the
                // text box.
                PageIndex = 1;
            }
            if (PageIndex > PageCount)
            {
                PageIndex = PageCount;
            }

            // The fallback size is applied after PageCount was computed as 1. Setting PageSize
            // fires its callback, which runs InitData again with 20 and recomputes PageCount
            // properly.
            if (PageSize < 1)
            {
                PageSize = 20;
            }
        }
        #endregion

        #region INotifyPropertyChanged 成员
        /// <summary>
        /// Only the computed CanGo properties are announced through this event; the dependency
        /// properties notify through WPF itself.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        public void NotifyPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
    }

    #region Event args

    /// <summary>
    /// Carries the page index after a change has been applied.
    /// </summary>
    public class PageChangedEventArgs : RoutedEventArgs
    {
        #region Properties

        public int CurrentPageIndex { get; set; }

        #endregion
    }

    /// <summary>
    /// Handlers of PageChanging read the old and new index and set IsCancel to true to veto the
    /// move.
    /// </summary>
    public class PageChangingEventArgs : RoutedEventArgs
    {
        #region Properties

        public int OldPageIndex { get; set; }

        public int NewPageIndex { get; set; }

        public bool IsCancel { get; set; }

        #endregion
    }
    #endregion
}
