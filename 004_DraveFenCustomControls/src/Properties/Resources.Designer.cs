namespace DraveFen.CustomControls.Properties {
    // Strongly-typed resource class for the images the dialogs read (Properties/Resources.resx).
    internal class Resources {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (resourceMan == null)
                    resourceMan = new global::System.Resources.ResourceManager("DraveFen.CustomControls.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static global::System.Drawing.Bitmap ButtonOK => (global::System.Drawing.Bitmap)ResourceManager.GetObject("ButtonOK", Culture);
        internal static global::System.Drawing.Bitmap ButtonCancel => (global::System.Drawing.Bitmap)ResourceManager.GetObject("ButtonCancel", Culture);
        internal static global::System.Drawing.Bitmap ButtonHelp => (global::System.Drawing.Bitmap)ResourceManager.GetObject("ButtonHelp", Culture);
        internal static global::System.Drawing.Bitmap MessageInfo => (global::System.Drawing.Bitmap)ResourceManager.GetObject("MessageInfo", Culture);
        internal static global::System.Drawing.Bitmap MessageQuestion => (global::System.Drawing.Bitmap)ResourceManager.GetObject("MessageQuestion", Culture);
        internal static global::System.Drawing.Bitmap MessageWarning => (global::System.Drawing.Bitmap)ResourceManager.GetObject("MessageWarning", Culture);
        internal static global::System.Drawing.Bitmap MessageError => (global::System.Drawing.Bitmap)ResourceManager.GetObject("MessageError", Culture);
    }
}
