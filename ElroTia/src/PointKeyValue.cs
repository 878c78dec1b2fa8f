/*
 * Converts temperature readings between a 4-byte record form and timestamped point objects.
 * ToBinary and FromBinary handle one record. SerializePointKeyValue packs a list, replacing each
 * mark's value bytes with the seconds gap to a neighbouring point. DeserializePointKeyValue walks
 * the Ps buffer of a PointInfo, gives each point a time from a start time and a log interval,
 * sorts by time and then fills each mark's value from the points around it. Marks take no interval
 * slot, so regular points stay evenly spaced and marks sit between them at their stored offset.
 */
using System;
using System.Collections.Generic;
using System.Linq;
namespace ElroTia
{
    /// <summary>
    /// PointKeyValue:实体类
    /// </summary>
    [Serializable]
    public partial class PointKeyValue
    {
        public PointKeyValue()
        { }
        #region Model
        protected  DateTime _pointTime;
        /// <summary>
        /// Holds the temperature for regular points, but for marks decoded by FromBinary it holds a
        /// seconds offset instead.
        /// </summary>
        protected  double _pointTemp=0;
        protected bool _IsMark=false;
        /// <summary>
        /// 数据点的时间
        /// </summary>
        public  DateTime PointTime
        {
            set { this._pointTime = value; }
            get { return _pointTime; }
        }
        /// <summary>
        /// 数据点的值
        /// </summary>
        public  double PointTemp
        {
            set { this._pointTemp = value; }
            get { return _pointTemp; }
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
        /// 通过温度点对象转成二进制序列
        /// </summary>
        /// <returns></returns>
        public  byte[] ToBinary()
        {
            // Layout: bytes 0–1 hold the whole degrees as an Int16 in BitConverter's platform byte
            // order, byte 2 the tenths digit with bit 0x80 set for negative values, and byte 3 the
            // mark flag; SerializePointKeyValue later overwrites bytes 0–1 of marks.
            byte[] vb = new byte[4];
            Int16 intValue = (Int16)(this._pointTemp);
            // The tenths come from the absolute value so they stay 0–9, and the separate sign bit
            // lets values between -1 and 0 keep their sign although their Int16 part is 0: -0.5
            // gives Int16 0 and byte 2 = 0x85.
            byte lsb = (byte)((int)(Math.Abs(this._pointTemp) * 10) % 10);
            if (this._pointTemp < 0) lsb |= 0x80;

            byte ismark = (byte)((this.IsMark == true) ? 1 : 0);
            byte[] intBs = BitConverter.GetBytes(intValue);
            vb[0] = intBs[0];
            vb[1] = intBs[1];
            vb[2] = lsb;
            vb[3] = ismark;
            return vb;
        }
        /// <summary>
        /// 转换成温度点对象
        /// </summary>
        /// <param name="bs"></param>
        /// <returns></returns>
        public static PointKeyValue FromBinary(byte[] bs)
        {
            // Returns null for any length other than 4.
            if (bs.Length != 4) return null;
            PointKeyValue p = new PointKeyValue();
            p.PointTemp = BitConverter.ToInt16(bs, 0);

            // The tenths are added away from zero to match ToBinary: Int16 -3 with byte 2 = 0x87
            // gives -3.7.
            if (p.PointTemp > 0) p.PointTemp += (0.1*((bs[2]&0x7f) % 10));
            else if (p.PointTemp < 0) p.PointTemp -= (0.1 * ((bs[2] & 0x7f) % 10));
            else
            {
                // With a zero whole part, the sign can only come from bit 0x80 of byte 2.
                if ((bs[2] & 0x80) > 0)                 
                {
                    p.PointTemp = -0.1 * (bs[2] & 0x7f);
                }
                else
                {
                    //当整数位为0时，需要判断bs[2]的最高位是否为0
                    p.PointTemp = 0.1*(bs[2] & 0x7f);
                }
            }
            p.IsMark = bs[3] > 0;

            if (p.IsMark)
            {
                // A mark's bytes 0–1 hold the seconds offset written by SerializePointKeyValue,
                // high byte first, so they are reread in that order instead of as an Int16: 0x01,
                // 0x2C gives 300.
                p.PointTemp = (bs[0] * 256) + bs[1];
            }
            return p;
        }
        /// <summary>
        /// 通过字节数组转成温度点对象
        /// </summary>
        /// <param name="b"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public static PointKeyValue FromBinary(byte[] b, int index)
        {
            byte[] bs = new byte[4];
            // Throws IndexOutOfRangeException when fewer than four bytes remain from index.
            bs[0] = b[index]; bs[1] = b[index + 1]; bs[2] = b[index + 2]; bs[3] = b[index + 3];
            return  FromBinary(bs);
        }
        /// <summary>
        /// 序列化温度点序列
        /// </summary>
        /// <param name="point"></param>
        /// <param name="LogInterval"></param>
        /// <returns></returns>
        public  static  List<PointKeyValue> DeserializePointKeyValue(PointInfo point, int LogInterval)
        {
            List<PointKeyValue> list = new List<PointKeyValue>();
            int count = 0;
            DateTime startTime = point.StartTime;
            //处理ch2的1024错误的问题 是循环模式时

            if (point.LoopNume == 255 || point.LoopNume == -1)
            {
                // LoopNume values 255 and -1 are treated as no loop; this writes back into the
                // caller's PointInfo.
                point.LoopNume = 0;
            }

            //主要解决CH1和CH2数据量相等 而2多一圈数据的BUG
            if (point.LoopNume != 0)
            {
                // A nonzero loop count is kept only when CH1DataPoints equals PIMemory; otherwise
                // it is reset here, again on the caller's object.
                if (point.CH1DataPoints != point.PIMemory)
                {
                    point.LoopNume = 0;
                }
            }

            // A kept loop count moves the start forward by (PIMemory*LoopNume + CH2DataPoints -
            // PIMemory) intervals: PIMemory 1000, LoopNume 2, CH2DataPoints 400 and interval 60
            // give 1400*60 = 84000 seconds.
            if (point.LoopNume != 0)
                startTime = startTime.AddSeconds((point.PIMemory * (point.LoopNume) + point.CH2DataPoints - point.PIMemory) * LogInterval);
            if (point != null && point.Ps != null)
            {
                // Bytes past the last full 4-byte record are dropped by the integer division.
                int dataSize = point.Ps.Length / 4;
                for (int i = 0; i < dataSize; i++)
                {
                    PointKeyValue p = PointKeyValue.FromBinary(point.Ps, i * 4);

                    if (p.IsMark == false)
                    {
                        // count is the number of marks seen so far, so marks are skipped in the
                        // slot numbering: records regular, mark, regular land at start and start +
                        // LogInterval.
                        p.PointTime = startTime.AddSeconds(LogInterval * (i - count));
                        list.Add(p);
                    }
                    else
                    {
                        // The mark is counted before its time is set, so for i > 0 it lands
                        // PointTemp seconds after the regular point before it; a leading mark goes
                        // PointTemp seconds before start + LogInterval.
                        count++;
                        if (i > 0)
                        {
                            p.PointTime = startTime.AddSeconds(LogInterval * (i - count)).AddSeconds((int)p.PointTemp);
                        }
                        else
                            p.PointTime = startTime.AddSeconds(LogInterval).AddSeconds(-1 * (int)p.PointTemp);
                        list.Add(p);
                    }
                }
            }
            
            // Sorting places marks among the regular points by time; orderby is stable, so equal
            // times keep buffer order.
            list = (from d in list orderby d.PointTime select d).ToList<PointKeyValue>();


            
            List<PointKeyValue> list1 = new List<PointKeyValue>();
            int num = 0;
            list.ForEach(p =>
            {
                // Neighbour values are read from the sorted list, not from the adjusted copies, so
                // a mark next to a mark reads that mark's seconds offset.
                PointKeyValue p1 = new PointKeyValue() { PointTemp = p.PointTemp, IsMark = p.IsMark, PointTime = p.PointTime };

                if (p1.IsMark)
                {
                    // A mark takes the second point's value at the start and the next-to-last
                    // point's value at the end; elsewhere it takes the mean of both neighbours
                    // rounded to one decimal, so 20.2 and 20.6 give 20.4. A lone mark keeps its
                    // offset.
                    if (num == 0 && list.Count > 1)
                        p1.PointTemp = list[1].PointTemp;//修改报告中截点开始点为第二个点的温度值
                    else if (num == list.Count - 1 && num > 0)
                        p1.PointTemp = list[list.Count - 2].PointTemp;//修改报告中截点结束点为倒数第二个点的温度值
                    else if (num > 0)
                        p1.PointTemp = Convert.ToDouble(((list[num - 1].PointTemp + list[num + 1].PointTemp) / 2).ToString("f1"));
                }
                list1.Add(p1);
                num++;
            });
            

            // Marks in the returned list hold a temperature taken from neighbouring points in PointTemp.
            return list1;
        }
        /// <summary>
        /// 反序列话，温度点序列化为byte[]
        /// </summary>
        /// <param name="ps"></param>
        /// <returns></returns>
        public static byte[] SerializePointKeyValue(List<PointKeyValue> ps)
        {
            // Point j fills bytes j*4 to j*4+3 in list order; mark offsets come from adjacent
            // entries, so they are only meaningful for a list in time order.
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
                            // A mark's value bytes are replaced by whole seconds since the
                            // previous point, high byte first to match FromBinary; 300 seconds
                            // becomes 1 and 44, and only gaps of 0–65535 seconds fit.
                            double delt = (ps[j].PointTime - ps[j - 1].PointTime).TotalSeconds;
                            vb[0] = (byte)(delt / 256);
                            vb[1] = (byte)(delt % 256);
                        }
                        else
                        {
                            // A leading mark stores the gap to the next point instead; in a
                            // one-element list ps[j + 1] throws, the empty catch swallows it, and
                            // the temperature bytes from ToBinary stay.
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
        #endregion


	}
}
