using System.Drawing;

namespace DraveFen.DorveLia.Properties
{
    // The program's own resources (Properties.Resources, not in the first commit) with the entries its files read:
    // a text is its own name, an image the blank placeholder.
    internal static class Resources
    {
        private static Image Blank => new Bitmap(1, 1);

        internal static string Com_Com => "Com_Com";
        internal static string Slash => "Slash";
        internal static string FileExtensionDraveFenFileB => "FileExtensionDraveFenFileB";
        internal static string FileExtensionDraveFenFileC => "FileExtensionDraveFenFileC";
        internal static string FileExtensionDraveFenFileD => "FileExtensionDraveFenFileD";
        internal static string FileExtensionDraveFenFileZ => "FileExtensionDraveFenFileZ";
        internal static string FileExtensionPDF => "FileExtensionPDF";
        internal static Icon La_base_icon1 => Icon.FromHandle(new Bitmap(16, 16).GetHicon());
        internal static string Com_UnConfigTitle => "Com_UnConfigTitle";
        internal static string Com_UnknownProduct => "Com_UnknownProduct";
        internal static string DocFAQTitle => "DocFAQTitle";
        internal static string Interface_Str => "Interface_Str";
        internal static string OCCTDL_Step => "OCCTDL_Step";
        internal static string SPR59 => "SPR59";
        internal static string strDayA1Time => "strDayA1Time";
        internal static string strDayA1Trigger => "strDayA1Trigger";
        internal static string strDayA2Time => "strDayA2Time";
        internal static string strDayA2Trigger => "strDayA2Trigger";
        internal static string strDayA3Time => "strDayA3Time";
        internal static string strDayA3Trigger => "strDayA3Trigger";
        internal static string strDayA4Time => "strDayA4Time";
        internal static string strDayA4Trigger => "strDayA4Trigger";
        internal static string strDayMax => "strDayMax";
        internal static string strDayMin => "strDayMin";
        internal static string strDayStartOffset => "strDayStartOffset";
        internal static Image Cancel => Blank;
        internal static Image MarkerImage => Blank;
        internal static Image MarkerImageCircle => Blank;
        internal static Image MarkerImageDiamond => Blank;
        internal static Image MarkerImageCross => Blank;
        internal static Image MarkerImageRectangle => Blank;
        internal static Image MarkerImageWidthCircle => Blank;
        internal static Image MarkerImageHeightCircle => Blank;
        internal static Image MarkerImageTriangle => Blank;
        internal static Image MarkerImageSquare => Blank;
        internal static Image alarm_unknown => Blank;
        internal static Image ChartCursor => Blank;
        internal static Image MiniGraph => new Bitmap(43, 20);
        internal static Image LightAlarm => Blank;
        internal static Image MovementAlarm => Blank;
        internal static Image Configure => Blank;
        internal static Image Error => Blank;
        internal static Image FuncPaste1Image => Blank;
        internal static Image Help => Blank;
        internal static Image Help_Tsmall => Blank;
        internal static Image Information => Blank;
        internal static Image LTOOffline => Blank;
        internal static Image LTOOnline => Blank;
        internal static Image Landscape => Blank;
        internal static Image Logout => Blank;
        internal static Image Next => Blank;
        internal static Image OK => Blank;
        internal static Image Portrait => Blank;
        internal static Image Previous => Blank;
        internal static Image Question => Blank;
        internal static Image Save => Blank;
        internal static Image SaveProfile => Blank;
        internal static Image TeamSelected => Blank;
        internal static Image UserLogoff => Blank;
        internal static Image UserLogon => Blank;
        internal static Image Warning => Blank;
        internal static Image cancel => Blank;
        internal static Image disabled => Blank;
        internal static Image download => Blank;
        internal static Image email_sending48 => Blank;
        internal static Image ems_logo => Blank;
        internal static Image help => Blank;
        internal static Image insert => Blank;
        internal static Image ok => Blank;
        internal static Image x27 => Blank;
        internal static Image help28 => Blank;
        internal static Image install => Blank;
        internal static Image lock_ico => Blank;
        internal static Image lock_open_ico => Blank;
        internal static Image logo => Blank;
        internal static Image nav_arrow_left => Blank;
        internal static Image nav_arrow_right => Blank;
        internal static Image radioButtonChecked_Blue_16 => Blank;
        internal static Image radioButtonUnchecked_Grey_16 => Blank;
        internal static Image usbbatterycheck => Blank;
        internal static Image usbdateimage => Blank;
        internal static Image usberror => Blank;
        internal static Image usbfinish => Blank;
        internal static Image usbinterfaceactive => Blank;
        internal static Image usbinterfaceinactive => Blank;
        internal static Image usblockimage => Blank;
        internal static Image usbnotapplied => Blank;
        internal static Image usbpassword => Blank;
        internal static Image valdenor_logo => Blank;
    }
}
