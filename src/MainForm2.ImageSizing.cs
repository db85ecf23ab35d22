using System;
using System.Windows.Forms;

namespace App {
    public sealed partial class MainForm2 : System.Windows.Forms.Form {

        /// <summary>
        ///     Scales one size: size, into the specified area: area, using the aspect ratio of the area.
        /// </summary>
        /// <remarks>
        ///     If either the original size (size) or specified area (area) is zero or less, the return value will be Size.Empty.
        /// </remarks>
        /// <param name="size">The original size to scale.</param>
        /// <param name="area">The specified area size for scaling.</param>
        /// <returns>The scaled size.</returns>
        public static System.Drawing.Size FitSizeKeepingAspect(System.Drawing.Size size, System.Drawing.Size area) {
            // < 1 is the safest way to catch -ve and empty checks.
            if (size.Width < 1 || size.Height < 1 || area.Width < 1 || area.Height < 1) {
                return System.Drawing.Size.Empty;
            }

            int width, height;
            // Aspect ratio
            // sizeRatio = width / height
            double sizeRatio = (double) size.Width / (double) size.Height;
            double areaRatio = (double) area.Width / (double) area.Height;

            // The result always takes the area's proportions areaRatio, not the source's, and is capped by
            // the smaller width or height so it fits inside area. For example, size 100x200 in area 400x200
            // gives 100x50.
            if (sizeRatio < areaRatio) {
                width = Math.Min(size.Width, area.Width);
                height = (int) Math.Round(width / areaRatio);
            } else {
                height = Math.Min(size.Height, area.Height);
                width = (int) Math.Round(height * areaRatio);
            }

            return new System.Drawing.Size(width, height);
        }

        /// <summary>
        ///     Calculates the width that matches the given height using the aspect ratio of the image.
        /// </summary>
        /// <param name="image">The image.</param>
        /// <param name="height">The height.</param>
        /// <returns>The matching width.</returns>
        private int ScaleToImageAspect(ref System.Drawing.Image image, int height) {
            if (image != null) {
                double ratio = (double) image.Width / (double) image.Height;

                // The cast truncates rather than rounds, so a 640x480 image at height 301 gives
                // 401 (from 401.33).
                return (int) (height * ratio);
            }
            // With no image, the height is returned as the width.
            return height;
        }

        private void OnTitlePageButtonClick(object sender, System.EventArgs e) {
            // The sender must be a Button with a non-null Tag.
            ShowTitlePage(((Button) sender).Tag.ToString(), ((Button) sender).Text);
        }
    }
}
