namespace DraveFen.DorveLia.Resources {
    // The generated head of the strongly-typed Resources class (its manager and culture), which the ten Resources*.Designer.cs read.
    internal sealed partial class Resources {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (resourceMan == null) {
                    resourceMan = new ResourceNames("DraveFen.DorveLia.Resources.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }
    }

    /// <summary>
    /// The manager of Resources.resx, whose string entries hold their own names: a name the file lacks
    /// (one read through a hidden key) reads the same way, as the name itself, instead of null; so does
    /// every name of a manager whose base name is hidden (no such resources in the build).
    /// </summary>
    internal sealed class ResourceNames : global::System.Resources.ResourceManager {
        internal ResourceNames(string baseName, global::System.Reflection.Assembly assembly) : base(baseName, assembly) { }
        public override string GetString(string name, global::System.Globalization.CultureInfo culture) {
            try { return base.GetString(name, culture) ?? name; }
            catch (global::System.Resources.MissingManifestResourceException) { return name; }
        }
    }
}
