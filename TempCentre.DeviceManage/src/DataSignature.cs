using System;
using System.Collections.Generic;

namespace TempCentre.DeviceManage
{
    /// <summary>
    /// The content of a .tps file: a record's logger data (Data, the serialized ISuperDevice) with the
    /// signature SignatureHelper made over it, and the record's digital signatures, report layout and
    /// marks. Only Data is covered by the signature.
    /// </summary>
    [Serializable]
    public class DataSignature
    {
        public byte[] Data { get; set; }
        /// <summary>HMAC-SHA256 of Data (SignatureHelper).</summary>
        public byte[] Signature { get; set; }
        public List<TempCentre.Model.DigitalSignature> List { get; set; }
        public TempCentre.Model.ReportEditor Editor { get; set; }
        public List<TempCentre.Model.MarkList> MarkList { get; set; }
    }
}
