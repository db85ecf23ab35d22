// The program's art is missing: AppIcon is a blank placeholder icon drawn in code.
namespace PictureBrowser.Properties {
    
    internal class Resources {
        
        private static System.Drawing.Icon appIcon;
        
        internal static System.Drawing.Icon AppIcon {
            get {
                if (appIcon == null) {
                    System.Drawing.Bitmap blank = new System.Drawing.Bitmap(32, 32);
                    appIcon = System.Drawing.Icon.FromHandle(blank.GetHicon());
                }
                return appIcon;
            }
        }
    }
}
