namespace DraveFen.DorveLia.Resources {
    // The generated head of the strongly-typed Resources class (its manager and culture), which the ten Resources*.Designer.cs read.
    internal sealed partial class Resources {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (resourceMan == null) {
                    resourceMan = new NamedResourceManager("DraveFen.DorveLia.Resources.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        // Every string entry of the project's .resx holds its own name: a name the file lacks answers with itself.
        private sealed class NamedResourceManager : global::System.Resources.ResourceManager {
            internal NamedResourceManager(string baseName, global::System.Reflection.Assembly assembly) : base(baseName, assembly) { }

            public override string GetString(string name, global::System.Globalization.CultureInfo culture) {
                return base.GetString(name, culture) ?? name;
            }
        }
    }
}
