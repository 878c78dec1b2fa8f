/*
 * Loads a firmware file made of a JSON header framed by "@@{" and "}##", followed by raw image
 * bytes. The header is deserialized with Json.NET into a FirmwareVersion, and the remaining bytes
 * go into FirmwareBins. MD5verify chains MD5 hashes over the version fields, the image and a key,
 * then compares the final hex digest with the header's MD5 value. A file must be loaded first,
 * because verification reads both FirmwareBins and firmwareVer.
 */
using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;
using Newtonsoft.Json;
using DordaRelCommon;
using DordarelLibHid;
using System.Windows.Forms;

namespace ElroTia
{
	/// <summary>
	/// frimware包
	/// </summary>
	public class FrimwareObject
	{
		/// <summary>
		/// Last link in the MD5 chain, so a matching digest depends on this key as well as on the
		/// file contents.
		/// </summary>
		readonly Byte[] private_key = new Byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };

		//固件文件中，固件升级包数据部分
		public Byte[] FirmwareBins = null;
		//固件升级包的版本信息
		public FirmwareVersion firmwareVer = null;

		public FrimwareObject()
		{
		}

		/// <summary>
		/// 根据给出的全路径字符串，初始化该固件升级包
		/// </summary>
		/// <param name="path"></param>
		public FrimwareObject(String path)
		{
			firmwareVer = this.GetFirmWareInfo(path);
		}

		public void iniFObjext(String path)
		{
			firmwareVer = this.GetFirmWareInfo(path);
		}

		/// <summary>
        /// 根据全路径文件名字符串，读取文件内容，分析固件版本信息，并且固件升级包数据部分，分别存储到FirmwareBins和FirmwareVer中
		/// </summary>
		/// <param name="path"></param>
		/// <returns>Tempod30版本信息对象</returns>
		public FirmwareVersion GetFirmWareInfo(String path)
		{			
			FirmwareVersion FirmwareVer = new FirmwareVersion();
			//读取文件字节内容
			Byte[] datas = System.IO.File.ReadAllBytes(path);
			String temp = Utils.ToHexString(datas);
			//读取文件字符串
			String fileInfo = System.IO.File.ReadAllText(path);

			// The markers are located in the decoded text, but the image offset is searched again
			// in the raw bytes, because character indices in decoded text need not equal byte
			// offsets.
			String headStr = "@@{";
			String tailStr = "}##";
			Int32 headIndex = -1;
			Int32 tailIndex = -1;
			//分别搜索首尾标志
			headIndex = fileInfo.IndexOf(headStr);
			// A missing marker shows a message and returns null, leaving FirmwareBins unchanged.
			if (headIndex == -1)
			{
                Utils.ShowMessageBox("Can't find the firmware information!", MessageBoxIcon.Information);
				return null;
			}

			tailIndex = fileInfo.IndexOf(tailStr);
			if (tailIndex == -1)
			{
                Utils.ShowMessageBox("Can't find the firmware information!", MessageBoxIcon.Information);
				return null;
			}

			//剩余的尾部即为升级数据
			Int32 dataRemainHeadIndex = IndexOfBytes(datas, Encoding.ASCII.GetBytes(tailStr)) + tailStr.Length;
			Int32 dataLen = datas.Length - dataRemainHeadIndex;

			//初始化固件数据并赋值
			FirmwareBins = new Byte[dataLen];
			Array.Copy(datas, dataRemainHeadIndex, FirmwareBins, 0, dataLen);

		//把verInfo搜索出来
			String verInfo = fileInfo.Substring(headIndex + 2, tailIndex - headIndex - 1);
			//把Json字符串，解析到版本信息对象中
			FirmwareVer = JsonConvert.DeserializeObject<FirmwareVersion>(verInfo);
			return FirmwareVer;
		}

		/// <summary>
		/// Returns the first index where the whole pattern matches in data, or -1; the loop bound
		/// keeps data[i + j] in range, and an empty pattern yields 0.
		/// </summary>
		private static Int32 IndexOfBytes(Byte[] data, Byte[] pattern)
		{
			for (int i = 0; i + pattern.Length <= data.Length; i++)
			{
				int j = 0;
				while (j < pattern.Length && data[i + j] == pattern[j])
					j++;
				if (j == pattern.Length)
					return i;
			}
			return -1;
		}


		/// <summary>
		/// 使用本类初始化的版本Json数据，进行md5校验
		/// </summary>
		/// <returns></returns>
		public Boolean MD5verify()
		{
			// Without a loaded header, verification returns false instead of reading a null
			// object.
			if (this.firmwareVer == null)
				return false;
			else
				return MD5verify(this.firmwareVer);
		}

		/// <summary>
		/// 使用给出的版本Json数据，进行md5校验
		/// </summary>
		/// <param name="ver">Json数据</param>
		/// <returns></returns>
		public Boolean MD5verify(FirmwareVersion ver)
		{
			Boolean result = false;
			//md5累加
			String str,md5Code;
			md5Code = "";
			// Each step hashes the previous hex digest joined with the next value, so both the
			// field order and every value change the final digest.
			md5Code = GetMD5WithString(ver.DeviceCode, "");
			md5Code = GetMD5WithString(ver.Firmware, md5Code);
			md5Code = GetMD5WithString(ver.ReleaseDate, md5Code);
			// The image bytes become text via the default code page and are then re-encoded as
			// UTF-8 for hashing, so the digest depends on that conversion.
			str = Encoding.Default.GetString(FirmwareBins);
			md5Code = GetMD5WithString(str, md5Code);
			str = Encoding.Default.GetString(private_key);
			md5Code = GetMD5WithString(Encoding.Default.GetString(private_key), md5Code);

			//计算获得md5，判断是否相同
			if (md5Code == ver.MD5)
				result = true;

			return result;
		}

		/// <summary>
		/// 计算字符串 LastMd5Result和MD5值字符串
		/// </summary>
		/// <param name="sDataIn">原始数据</param>
		/// <param name="LastMd5Result">md5计算结果</param>
		/// <returns></returns>
		public String GetMD5WithString(String sDataIn, String LastMd5Result)
		{			
			// The previous digest is prepended before hashing; the x2 formatting turns the 16 hash
			// bytes into 32 lowercase hex characters.
			String result = LastMd5Result + sDataIn;
			Byte[] array = Encoding.GetEncoding("utf-8").GetBytes(result);
			result = "";			
			MD5 md5CSP = new MD5CryptoServiceProvider();
			Byte[] outArray = md5CSP.ComputeHash(array);
			for (int i = 0; i < outArray.Length; i++)
			{
				result += outArray[i].ToString("x2");
			}			
			return result;
		}
	}

	/// <summary>
	/// 固件信息
	/// </summary>
	public class FirmwareVersion
	{
		//适用设备的编码
		public String DeviceCode
		{
			get;
			set;
		}

		//适用的设备名称
		public String Devices
		{
			get;
			set;
		}

		//固件版本号
		public String Firmware
		{
			get;
			set;
		}

		//releasedate
		public String ReleaseDate
		{
			get;
			set;
		}

		//字节流md5校验值
		public String MD5
		{
			get;
			set;
		}
	}
}
