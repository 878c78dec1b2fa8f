using OxyPlot;
using System.Collections.Generic;
using TordeVex.BLL;
namespace TordeVex.DeviceManage.GraphHelper
{
    /// <summary>
    /// Delegate types the chart view uses to push refreshed models, time labels, slider range and
    /// table rows back to the window, so the table columns can be kept lined up with the plotted
    /// curves.
    /// </summary>
    public class GraphDelegate
    {
        /// <summary>
        /// 时间轴代理
        /// </summary>
        public delegate void RefreshDateTime(List<string> items);
        /// <summary>
        /// 缩略图委托
        /// </summary>
        public delegate void RefreshOverViewGraph(PlotModel model);
        /// <summary>
        /// 详细的折线图委托
        /// </summary>
        public delegate void RefreshDetailGraph(PlotModel model);
        /// <summary>
        ///设置表格列宽 委托；用于使表格的显示与折线图的显示重叠
        /// </summary>
        public delegate void SetHeaderWidth(string margin);
        /// <summary>
        /// 刷新底部滑块的范围
        /// </summary>
        public delegate void RefreshRangeSlider(double min, double max);
        /// <summary>
        /// 刷新表格数据
        /// </summary>
        public delegate void RefreshTablur(List<GraphTablur> graphTablurs);
        /// <summary>
        /// 表格控件隐藏的委托
        /// </summary>
        public delegate void SetTablurHidden();
        /// <summary>
        /// 表格控件可见的委托
        /// </summary>
        public delegate void SetTablurVisuable();
    }
}
