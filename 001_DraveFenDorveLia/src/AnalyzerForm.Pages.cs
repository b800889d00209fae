/*
 * Picks font family names by operating system and builds Font objects from a name and size. On
 * Windows and Unix the default notes font is the one entry GetFontsList returns, and on other
 * platforms the list has twelve names starting with Arial.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Management;
using System.Security.Cryptography.X509Certificates;


using Telerik.WinControls.UI;
using DraveFen.DorveLia;
using System.ComponentModel.Design;
using System.Data.SqlTypes;

namespace DraveFen.DorveLia
{
    internal static class Fonts
    {


        /// <summary>
        /// Each call creates a new Font, which the caller must dispose. The integer size is read as
        /// points.
        /// </summary>
        internal static Font GetFont(string FontName, int FontSize)
        {
            return new Font(FontName, FontSize);
        }
        internal static Font GetFont(string FontName, int FontSize, FontStyle Style)
        {
            return new Font(FontName, FontSize, Style);
        }


        internal static string GetDefaultNotesFont()
        {
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                return "Candara";
            }

            // Mac OS X or similar Unix OS.
            if (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                return "Arial Rounded MT Bold";
            }

            // Runs only when the platform is neither Win32NT nor Unix. The culture name must match
            // this string exactly, including case.
            if (System.Globalization.CultureInfo.CurrentUICulture.Name == "Xamarin.")
            {
                return "Arial Rounded MT Bold";
            }
            return "Arial";
        }

        internal static string[] GetFontsList()
        {
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                string[] ws = { "Candara" };
                return ws;
            }

            // Mac OS X or similar Unix OS
            if (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                string[] ms = { "Arial Rounded MT Bold" };
                return ms;
            }

            // Split does not trim, so spaces beside the commas would become part of the names. A
            // new array is built on every call.
            return "Arial,Arial Narrow,Bookman Old Style,Century Gothic,Comic Sans MS,Segoe UI,Courier New,Franklin Gothic Medium,Gill Sans MT,Microsoft Sans Serif,Modern No. 20,Tempus Sans ITC".Split(',');

        }
    }
}
