using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;

namespace DordaRelCommon
{
    /// <summary>
    /// 通用工具
    /// </summary>
    public class Utils
    {
        private static Encoding gb2312;

        /// <summary>
        /// 用户密码的MD5 (32 lower-case hex digits of the UTF-8 bytes)
        /// </summary>
        public static string UserMd5(string str)
        {
            using (MD5 md5 = MD5.Create())
            {
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(str ?? string.Empty));
                StringBuilder sb = new StringBuilder();
                foreach (byte b in hash)
                    sb.Append(b.ToString("x2"));
                return sb.ToString();
            }
        }

        #region 消息框
        /// <summary>
        /// 消息框 with an OK button and the program's name as caption.
        /// </summary>
        public static DialogResult ShowMessageBox(string message, MessageBoxIcon icon)
        {
            return ShowMessageBox(message, icon, false, MessageBoxButtons.OK);
        }

        /// <summary>
        /// 消息框 with an OK button; isPro: the 21 CFR Part 11 (Pro) edition, named in the caption.
        /// </summary>
        public static DialogResult ShowMessageBox(string message, MessageBoxIcon icon, bool isPro)
        {
            return ShowMessageBox(message, icon, isPro, MessageBoxButtons.OK);
        }

        /// <summary>
        /// 消息框 with the given buttons; the button the user pressed.
        /// </summary>
        public static DialogResult ShowMessageBox(string message, MessageBoxIcon icon, bool isPro, MessageBoxButtons buttons)
        {
            string caption = isPro ? "TempCentre Pro" : "TempCentre";
            return MessageBox.Show(message, caption, buttons, icon);
        }

        /// <summary>
        /// 打印预览窗口, centred, anti-aliased; the caller sets the document and the size.
        /// </summary>
        public static PrintPreviewDialog GetPrintPreviewDialogue()
        {
            PrintPreviewDialog dialog = new PrintPreviewDialog();
            dialog.StartPosition = FormStartPosition.CenterScreen;
            dialog.UseAntiAlias = true;
            dialog.ShowIcon = false;
            return dialog;
        }
        #endregion

        #region 二进制序列化 (.tps files)
        /// <summary>
        /// 二进制序列化 of a [Serializable] object (BinaryFormatter, as the .tps files hold it).
        /// </summary>
        public static byte[] SerializeToBinary<T>(T obj)
        {
            if (obj == null)
                throw new ArgumentNullException("obj");
            using (MemoryStream stream = new MemoryStream())
            {
                new BinaryFormatter().Serialize(stream, obj);
                return stream.ToArray();
            }
        }

        /// <summary>
        /// 二进制反序列化: the object SerializeToBinary wrote; default(T) when it is not of the expected type
        /// (type, which may be an interface such as ISuperDevice). Damaged data, a type that no longer
        /// exists, or a type that is not the program's own nor a plain value or list of them, throws
        /// (SerializationException; its message names the assembly) before anything is made.
        /// </summary>
        public static T DeserializeFromBinary<T>(byte[] data, Type type)
        {
            if (data == null || data.Length == 0)
                return default(T);
            object obj;
            using (MemoryStream stream = new MemoryStream(data))
                obj = new BinaryFormatter() { Binder = new OwnTypesBinder() }.Deserialize(stream);
            if (obj is T && (type == null || type.IsInstanceOfType(obj)))
                return (T)obj;
            return default(T);
        }

        /// <summary>
        /// Lets BinaryFormatter make only the program's own types (ElroTia, DordaRelCommon, TempCentre.*)
        /// and the plain values, rectangles (marks), arrays, lists and nullables they hold.
        /// </summary>
        private class OwnTypesBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                Type type = Type.GetType(typeName + ", " + assemblyName);
                if (type == null || !IsAllowed(type))
                    throw new SerializationException(string.Format("The data holds the type {0}, {1}, which cannot be read.", typeName, assemblyName));
                return type;
            }

            private static bool IsAllowed(Type type)
            {
                if (type.IsArray)
                    return IsAllowed(type.GetElementType());
                if (type.IsGenericType && !type.IsGenericTypeDefinition)
                    return IsAllowed(type.GetGenericTypeDefinition()) && Array.TrueForAll(type.GetGenericArguments(), IsAllowed);
                string name = type.Assembly.GetName().Name;
                return name == "ElroTia" || name == "DordaRelCommon" || name.StartsWith("TempCentre")
                    || type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime)
                    || type == typeof(TimeSpan) || type == typeof(Guid) || type == typeof(RectangleF) || type == typeof(List<>) || type == typeof(Nullable<>);
            }
        }

        /// <summary>
        /// 保存文件: writes the bytes to path, making its folder when missing; an existing file is replaced.
        /// </summary>
        public static void SaveTheFile(byte[] data, string path)
        {
            string folder = Path.GetDirectoryName(Path.GetFullPath(path));
            if (!string.IsNullOrEmpty(folder))
                Directory.CreateDirectory(folder);
            File.WriteAllBytes(path, data ?? new byte[0]);
        }

        /// <summary>
        /// 读取文件: all the bytes of the file.
        /// </summary>
        public static byte[] ReadFromFile(string path)
        {
            return File.ReadAllBytes(path);
        }
        #endregion

        #region 图片 / 编码
        /// <summary>
        /// 图片转二进制: the image as PNG bytes (the logo kept in the user profile, icons for the PDF); null
        /// for no image.
        /// </summary>
        public static byte[] CopyToBinary(Image image)
        {
            if (image == null)
                return null;
            using (MemoryStream stream = new MemoryStream())
            {
                image.Save(stream, ImageFormat.Png);
                return stream.ToArray();
            }
        }

        /// <summary>
        /// 字节转十六进制: two upper-case hex digits a byte, no separators ("0A1B").
        /// </summary>
        public static string ToHexString(byte[] bytes)
        {
            return bytes == null ? string.Empty : Convert.ToHexString(bytes);
        }

        /// <summary>
        /// 字符串转十六进制: the text's UTF-8 bytes as ToHexString writes them, so it can be searched for in
        /// the hex of a file ("endobj" is "656E646F626A", "&lt;SN&gt;" is "3C534E3E").
        /// </summary>
        public static string ValueStringToHex(string value)
        {
            return ToHexString(Encoding.UTF8.GetBytes(value ?? string.Empty));
        }

        /// <summary>
        /// 是否全部为半角字符: true when every character is single-byte (Latin-1, U+0000 to U+00FF), i.e. the
        /// text has no full-width or CJK character. Empty text is true.
        /// </summary>
        public static bool IsAllDBC(string text)
        {
            if (text == null)
                return true;
            foreach (char c in text)
            {
                if (c > '\u00FF')
                    return false;
            }
            return true;
        }

        /// <summary>
        /// GB2312 编码: the text's bytes in GB2312 (the encoding the loggers keep a Chinese PDF title in);
        /// characters GB2312 lacks become '?'.
        /// </summary>
        public static byte[] StringGB2312DecodeToByte(string text)
        {
            if (gb2312 == null)
            {
                Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
                gb2312 = Encoding.GetEncoding("GB2312");
            }
            return gb2312.GetBytes(text ?? string.Empty);
        }
        #endregion
    }
}

namespace TempSenCommon
{
    /// <summary>
    /// The same helpers under the TempSenCommon name.
    /// </summary>
    public class Utils : DordaRelCommon.Utils
    {
    }
}
