using System.Collections.Generic;
using ElroTia;

namespace TempCentre.DeviceManage.Models
{
    /// <summary>
    /// A record as the data view holds it, to hand it on whole: the logger data, its report layout, its
    /// marks and its digital signatures.
    /// </summary>
    public class DeviceModificationMode
    {
        public ISuperDevice Tag { get; set; }
        public TempCentre.Model.ReportEditor Editor { get; set; }
        public List<TempCentre.Model.MarkList> Marklist { get; set; }
        public List<TempCentre.Model.DigitalSignature> DigitalSignatureList { get; set; }
    }
}
