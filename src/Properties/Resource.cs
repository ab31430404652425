namespace SetupGrid.Properties {
    /// <summary>
    /// The images of the Done column, embedded from Resources\*.png (blank placeholders until
    /// the icons are drawn).
    /// </summary>
    internal static class Resource {
        internal static readonly global::System.Drawing.Bitmap Error = Load("Error");
        internal static readonly global::System.Drawing.Bitmap DoneCheck = Load("DoneCheck");
        internal static readonly global::System.Drawing.Bitmap Play = Load("Play");

        static global::System.Drawing.Bitmap Load(string name) {
            return new global::System.Drawing.Bitmap(typeof(Resource).Assembly.GetManifestResourceStream("SetupGrid.Resources." + name + ".png"));
        }
    }
}
