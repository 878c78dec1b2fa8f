using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace DordaRelCommon
{
    /// <summary>
    /// 公共方法: the folder the file dialogs open in, logo resizing and the mean kinetic temperature.
    /// </summary>
    public class Common
    {
        /// <summary>The file under the data folder that keeps the last folder the user chose.</summary>
        public const string NearestPathFileName = "NearestPath.txt";

        /// <summary>ΔH/R in kelvin: ΔH = 83.144 kJ/mol, R = 8.3144 J/(mol·K).</summary>
        private const double ActivationEnergyOverGasConstant = 10000.0;

        #region 最近路径
        /// <summary>
        /// 最近使用的文件夹: the folder written by WriteNearestPath under dataPath, when it still exists;
        /// otherwise the user's Documents folder.
        /// </summary>
        public static string GetNearestPath(string dataPath)
        {
            try
            {
                if (!string.IsNullOrEmpty(dataPath))
                {
                    string file = Path.Combine(dataPath, NearestPathFileName);
                    if (File.Exists(file))
                    {
                        string folder = File.ReadAllText(file, Encoding.UTF8).Trim();
                        if (folder.Length > 0 && Directory.Exists(folder))
                            return folder;
                    }
                }
            }
            catch (IOException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }
            return Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
        }

        /// <summary>
        /// 记录最近使用的文件夹 under dataPath (made when missing), for GetNearestPath. Remembering is a
        /// convenience: a folder that can't be written leaves it as it was.
        /// </summary>
        public static void WriteNearestPath(string dataPath, string folder)
        {
            if (string.IsNullOrEmpty(dataPath) || string.IsNullOrWhiteSpace(folder))
                return;
            try
            {
                Directory.CreateDirectory(dataPath);
                File.WriteAllText(Path.Combine(dataPath, NearestPathFileName), folder.Trim(), Encoding.UTF8);
            }
            catch (IOException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }
        }

        /// <summary>
        /// 保存对话框的默认路径: the dialog opens in path when that folder exists. Every kind of file
        /// (fileType) opens in the same remembered folder.
        /// </summary>
        public static void SetDefaultPathForSaveFileDialog(string path, Microsoft.Win32.SaveFileDialog dialog, SavingFileType fileType)
        {
            if (dialog != null && !string.IsNullOrEmpty(path) && Directory.Exists(path))
                dialog.InitialDirectory = path;
        }

        /// <summary>
        /// 文件夹对话框的默认路径 (export of several records into one folder): path is selected when it exists.
        /// </summary>
        public static void SetDefaultPathForSaveFileDialog(string path, System.Windows.Forms.FolderBrowserDialog dialog, SavingFileType fileType)
        {
            if (dialog != null && !string.IsNullOrEmpty(path) && Directory.Exists(path))
                dialog.SelectedPath = path;
        }

        /// <summary>
        /// 打开对话框的默认路径: the dialog opens in path when that folder exists.
        /// </summary>
        public static void SetDefaultPathForOpenFileDialog(string path, Microsoft.Win32.OpenFileDialog dialog, OpenFileType fileType)
        {
            if (dialog != null && !string.IsNullOrEmpty(path) && Directory.Exists(path))
                dialog.InitialDirectory = path;
        }
        #endregion

        #region 图片缩放
        /// <summary>
        /// 缩放图片 to width x height pixels (at least 1 x 1), high-quality bicubic; a new image.
        /// </summary>
        public static Image KiResizeImage(Image image, int width, int height)
        {
            if (image == null)
                throw new ArgumentNullException("image");
            Bitmap result = new Bitmap(Math.Max(1, width), Math.Max(1, height));
            using (Graphics g = Graphics.FromImage(result))
            {
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.SmoothingMode = SmoothingMode.HighQuality;
                g.PixelOffsetMode = PixelOffsetMode.HighQuality;
                g.DrawImage(image, new Rectangle(0, 0, result.Width, result.Height),
                    new Rectangle(0, 0, image.Width, image.Height), GraphicsUnit.Pixel);
            }
            return result;
        }

        /// <summary>
        /// 缩放图片并转为字节: the bitmap resized as KiResizeImage does, as PNG bytes (for
        /// iTextSharp.text.Image.GetInstance).
        /// </summary>
        public static byte[] KiBitmapResizebyte(Bitmap bitmap, int width, int height)
        {
            using (Image resized = KiResizeImage(bitmap, width, height))
            using (MemoryStream stream = new MemoryStream())
            {
                resized.Save(stream, ImageFormat.Png);
                return stream.ToArray();
            }
        }
        #endregion

        /// <summary>
        /// 平均动力学温度 (MKT) of readings given in hundredths of a degree Celsius (23.45 °C is 2345):
        /// MKT = (ΔH/R) / (−ln(Σ e^(−ΔH/(R·Tk)) / n)) − 273.15, ΔH/R = 10000 K, Tk in kelvin. The text has one
        /// decimal in the current culture (as AverageC); "" without readings.
        /// </summary>
        public static string CalcMKT(List<int> hundredths)
        {
            if (hundredths == null || hundredths.Count == 0)
                return string.Empty;
            double sum = hundredths.Sum(v => Math.Exp(-ActivationEnergyOverGasConstant / (v / 100.0 + 273.15)));
            double kelvin = ActivationEnergyOverGasConstant / -Math.Log(sum / hundredths.Count);
            return Math.Round(kelvin - 273.15, 1, MidpointRounding.AwayFromZero).ToString("#0.0", CultureInfo.CurrentCulture);
        }
    }
}

namespace TempSenCommon
{
    /// <summary>
    /// The same helpers under the TempSenCommon name.
    /// </summary>
    public class Common : DordaRelCommon.Common
    {
    }
}
