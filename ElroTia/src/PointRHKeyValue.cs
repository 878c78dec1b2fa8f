/*
 * Converts humidity readings between a 4-byte record form and timestamped point objects, using the
 * same scheme as the temperature points but a different byte layout. ToBinary and FromBinary
 * handle one record. SerializePointKeyValue packs a list, putting each mark's seconds gap to a
 * neighbour into its value bytes. DeserializePointKeyValue decodes the Points buffer of a
 * PointInfo, gives each point a time from a start time and a log interval, and sorts the points by
 * time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;

namespace ElroTia
{
    [Serializable]
    public partial class PointRHKeyValue
    {
        public PointRHKeyValue()
        { }
        #region Model
        protected DateTime _pointTime;
        /// <summary>
        /// Holds humidity for regular points, and a seconds offset for marks decoded by FromBinary.
        /// </summary>
        protected double _pointRH = 0;
        protected bool _IsMark = false;
        /// <summary>
        /// 数据点的时间
        /// </summary>
        public DateTime PointTime
        {
            set { this._pointTime = value; }
            get { return _pointTime; }
        }
        /// <summary>
        /// 数据点的值
        /// </summary>
        public double PointRH
        {
            set { this._pointRH = value; }
            get { return _pointRH; }
        }
        /// <summary>
        /// 是否为截断点，如果为真，则_pointTime.AddSeconds(_pointTemp)为该截断点对应的时间
        /// </summary>
        public bool IsMark
        {
            get { return _IsMark; }
            set { this._IsMark = value; }
        }
        #endregion Model
        #region 二进制序列化,格式 高第一字节，低第一字节，十逻辑字节
        /// <summary>
        /// 通过湿度点对象转成二进制序列
        /// </summary>
        /// <returns></returns>
        public byte[] ToBinary()
        {
            byte[] vb = new byte[4];
            // Rounds to one decimal with invariant culture so the separator to split on is '.' in
            // any locale: 45.6 becomes the whole part 45 and the tenths digit 6.
            string[] strRhValue = _pointRH.ToString("0.0", CultureInfo.InvariantCulture).Split(new char[] { '.' });
            byte[] bt = new byte[2] { (byte)Convert.ToInt32(strRhValue[0]), (byte)Convert.ToInt32(strRhValue[1]) };
            // Unlike PointKeyValue, the mark flag sits in byte 2 and byte 3 is zero; no sign is
            // stored, and whole parts above 255 do not fit byte 0.
            byte ismark = (byte)((this.IsMark == true) ? 1 : 0);
            vb[0] = bt[0];
            vb[1] = bt[1];
            vb[2] = ismark;
            vb[3] = 0;

            return vb;
        }
        /// <summary>
        /// 转换成温度点对象
        /// </summary>
        /// <param name="bs"></param>
        /// <returns></returns>
        public static PointRHKeyValue FromBinary(byte[] bs)
        {
            if (bs.Length != 4) return null;
            PointRHKeyValue p = new PointRHKeyValue();
            // Rebuilds the number as text, so byte 1 is read as the digits after the point: 45 and
            // 6 give "45.6". The invariant parse keeps '.' as the separator in any culture.
            string strRh = bs[0] + "." + bs[1];
            p.PointRH = Convert.ToDouble(strRh, CultureInfo.InvariantCulture);
            p.IsMark = bs[2] > 0;

            if (p.IsMark)
            {
                // For marks, bytes 0–1 are the seconds offset written high byte first by
                // SerializePointKeyValue: 0x01, 0x2C gives 300.
                p.PointRH = (bs[0] * 256) + bs[1];
            }
            return p;
        }
        /// <summary>
        /// 通过字节数组转成温度点对象
        /// </summary>
        /// <param name="b"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public static PointRHKeyValue FromBinary(byte[] b, int index)
        {
            byte[] bs = new byte[4];
            // Throws IndexOutOfRangeException when fewer than four bytes remain from index.
            bs[0] = b[index]; bs[1] = b[index + 1]; bs[2] = b[index + 2]; bs[3] = b[index + 3];
            return FromBinary(bs);
        }
        /// <summary>
        /// 序列化温度点序列
        /// </summary>
        /// <param name="point"></param>
        /// <param name="LogInterval"></param>
        /// <returns></returns>
        public static List<PointRHKeyValue> DeserializePointKeyValue(PointInfo point, int LogInterval)
        {
            List<PointRHKeyValue> list = new List<PointRHKeyValue>();
            int count = 0;
            DateTime startTime = point.StartTime;
            //处理ch2的1024错误的问题 是循环模式时

            if (point.LoopNume == 255 || point.LoopNume == -1)
            {
                // LoopNume values 255 and -1 mean no loop; the reset writes into the caller's
                // PointInfo.
                point.LoopNume = 0;
            }

            //主要解决CH1和CH2数据量相等 而2多一圈数据的BUG
            if (point.LoopNume != 0)
            {
                // Here a nonzero loop count is dropped when CH1DataPoints equals PIMemory, the
                // opposite test to the one in PointKeyValue.DeserializePointKeyValue.
                if (point.CH1DataPoints == point.PIMemory)
                {
                    point.LoopNume = 0;
                }
            }

            // A kept loop count moves the start forward by (PIMemory*LoopNume + CH2DataPoints -
            // PIMemory) log intervals.
            if (point.LoopNume != 0)
                startTime = startTime.AddSeconds((point.PIMemory * point.LoopNume + point.CH2DataPoints - point.PIMemory) * LogInterval);
            if (point != null && point.Points != null)
            {
                int dataSize = point.Points.Length / 4;
                for (int i = 0; i < dataSize; i++)
                {
                    PointRHKeyValue p = PointRHKeyValue.FromBinary(point.Points, i * 4);

                    if (p.IsMark == false)
                    {
                        // Subtracting count, the number of marks seen so far, keeps marks out of
                        // the interval slots, so regular points stay evenly spaced.
                        p.PointTime = startTime.AddSeconds(LogInterval * (i - count));
                        list.Add(p);
                    }
                    else
                    {
                        count++;
                        if (i > 0)
                        {
                            // The mark lands PointRH seconds after the regular point before it; a
                            // leading mark instead goes PointRH seconds before start +
                            // LogInterval.
                            p.PointTime = startTime.AddSeconds(LogInterval * (i - count)).AddSeconds((int)p.PointRH);
                        }
                        else
                            p.PointTime = startTime.AddSeconds(LogInterval).AddSeconds(-1 * (int)p.PointRH);
                        list.Add(p);
                    }
                }
            }
            // Stable ordering by time places marks among the regular points, with equal times kept
            // in buffer order.
            list = (from d in list orderby d.PointTime select d).ToList<PointRHKeyValue>();

            List<PointRHKeyValue> list1 = new List<PointRHKeyValue>();
            int num = 0;
            list.ForEach(p =>
            {
                PointRHKeyValue p1 = new PointRHKeyValue() { PointRH = p.PointRH, IsMark = p.IsMark, PointTime = p.PointTime };

                list1.Add(p1);
                num++;
            });

            // Returns the sorted list itself, so marks still hold their seconds offset in PointRH
            // rather than a humidity value.
            return list;
        }
        /// <summary>
        /// 反序列话，湿度点序列化为byte[]
        /// </summary>
        /// <param name="ps"></param>
        /// <returns></returns>
        public static byte[] SerializePointKeyValue(List<PointRHKeyValue> ps)
        {
            try
            {
                // Offsets are taken from neighbouring entries, so they are only meaningful for a
                // list in time order.
                byte[] data = new byte[ps.Count * 4];
                int len = ps.Count;
                for (int j = 0; j < len; j++)
                {
                    byte[] vb = ps[j].ToBinary();
                    if (ps[j].IsMark)
                    {
                        try
                        {
                            if (j > 0)
                            {
                                // Stores whole seconds since the previous point, high byte first
                                // to match FromBinary; gaps beyond 65535 seconds do not fit the
                                // two bytes.
                                double delt = (ps[j].PointTime - ps[j - 1].PointTime).TotalSeconds;
                                vb[0] = (byte)(delt / 256);
                                vb[1] = (byte)(delt % 256);
                            }
                            else
                            {
                                // A leading mark stores the gap to the next point instead; for a
                                // one-element list the inner catch keeps the ToBinary bytes.
                                double delt = (ps[j + 1].PointTime - ps[j].PointTime).TotalSeconds;
                                vb[0] = (byte)(delt / 256);
                                vb[1] = (byte)(delt % 256);

                            }
                        }
                        catch { }

                    }
                    data[j * 4] = vb[0];
                    data[j * 4 + 1] = vb[1];
                    data[j * 4 + 2] = vb[2];
                    data[j * 4 + 3] = vb[3];
                }
                return data;
            }
            catch (Exception ex)
            {
                // Any other exception, such as a null list, makes the method return null instead
                // of a partly filled buffer.
                return null;
            }
        }
        #endregion
    }
}
