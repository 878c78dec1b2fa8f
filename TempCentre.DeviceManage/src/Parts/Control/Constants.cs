/*
 * Holds the error message strings that the six-box entry control uses when it wraps and rethrows
 * exceptions.
 */
namespace TempCentre.DeviceManage.Parts.Control
{
    public static class Constants
    {
        public static string ErrorGeneralMessage = "An Error occured in the control.";
        public static string ErrorInputNotIPTypeMessage = "Input text is not of integer type.";
    }
}
