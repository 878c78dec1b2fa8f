namespace ElroTia
{
    /// <summary>
    /// Holds the recording report fields as display text. Every property is a string, so values are
    /// formatted before they are stored, and nothing here parses or checks them. A field that is
    /// never set stays null.
    /// </summary>
    public class PDFDataMode
    {
        /// <summary>
        /// Channel 1 and channel 2 settings and results are kept in parallel C1 and C2 properties.
        /// Code that fills one channel's field needs to fill its pair for the other channel.
        /// </summary>
        public string DvsMdl { get; set; }   //设备模块
        public string SN { get; set; }   //序列号
        public string FW { get; set; }    //固件版本
        public string LogInt { get; set; } //当前记录时间间隔

        public string LogCyc { get; set; } //数据记录周期

        public string StrMod { get; set; } //启动模式

        public string StrDly { get; set; } //启动延迟时间

        public string AutoStrTm { get; set; } //指定到达"自动启动时间"

        public string LogMod { get; set; } //数据记录模式

        public string RptStr { get; set; } //报告开始时间

        public string C1AlmMod { get; set; } //通道1告警模式

        public string C2AlmMod { get; set; } //通道2告警模式

        public string C1AlmTyp { get; set; } //通道1告警类型

        public string C2AlmTyp { get; set; } //通道2告警类型

        public string C1AlmLmt { get; set; } //通道1告警阀值

        public string C2AlmLmt { get; set; } //通道2告警阀值

        public string C1AlmDly { get; set; } //通道1告警延时

        public string C2AlmDly { get; set; } //通道2告警延时

        public string WrtTm { get; set; } //是否启动后写入设备时间

        public string TempUnit { get; set; } //温度单位

        public string DST { get; set; } //时区格式

        public string TmZ { get; set; } //时区

        public string Lang { get; set; } //设备语言

        public string TrpNo { get; set; } //跟踪器编号

        public string Desc { get; set; } //描述

        public string RptTitle { get; set; } //报告标题

        public string RunStat { get; set; } //运行状态

        public string C1AlmStat { get; set; } //通道1告警状态

        public string C2AlmStat { get; set; } //通道2告警状态

        /// <summary>
        /// Only channel 1 has a data point count here. There is no C2 counterpart.
        /// </summary>
        public string C1DataPts { get; set; } //通道1数据点

        public string StpTyp { get; set; } //停止类型

        public string Bat { get; set; } //电池供电

        public string Err { get; set; } //启动错误

        public string StrTm { get; set; } //启动日期

        public string Loop { get; set; } //循环位置

        public string CurTm { get; set; } //当前温度

        public string C1MaxTm { get; set; } //通道1最大温度

        public string C2MaxTm { get; set; } //通道2最大温度

        public string C1MinTm { get; set; } //通道1最小温度

        public string C2MinTm { get; set; } //通道2最小温度

        public string C1Avg { get; set; } //通道1平均温度

        public string C2Avg { get; set; } //通道2平均温度

        public string C1SpVal { get; set; } //通道1标准值

        public string C1VioTms { get; set; } //通道1违规次数

        public string C1VioEvnts { get; set; } //通道1违规时长

        public string C1AlmStats { get; set; } //通道1报警状态

        public string C1FAlmTm { get; set; } //通道1初次报警时间

        public string C2VioTms { get; set; } //通道2违规次数

        public string C2VioEvnts { get; set; } //通道2违规时长

        public string C2AlmStats { get; set; } //通道2报警状态

        public string C2FAlmTm { get; set; } //通道2初次报警时间

        public string MrkPts { get; set; } //标记点数

        public string Mrk { get; set; } //开始标记

        public string CretTm { get; set; } //报告期间产生

        public string C1Data { get; set; } //通道1报告数据

        public string C2Data { get; set; } //通道2报告数据

        public string RptFlag { get; set; } //报告标识
        /// <summary>
        /// 达到高温温区
        /// </summary>
        public string OverT { get; set; }
        /// <summary>
        /// 达到低温温区
        /// </summary>
        public string UnderT { get; set; }
        /// <summary>
        /// 启动时温度（标记时的温度）
        /// </summary>
        public string StrTemp { get; set; }
        /// <summary>
        /// 停止温度
        /// </summary>
        public string ButStop { get; set; }
        /// <summary>
        /// 启动时的状态
        /// </summary>
        public string ConditionTemp { get; set; }
    }
}
