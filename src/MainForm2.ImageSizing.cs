using System;
using System.Windows.Forms;

namespace App {
    public sealed partial class MainForm2 : System.Windows.Forms.Form {

        /// <summary>
        ///     Scales one size: d, into the specified area: e, using the aspect ratio of the area.
        /// </summary>
        /// <remarks>
        ///     If either the original size (d) or specified area (e) is zero or less, the return value will be Size.Empty.
        /// </remarks>
        /// <param name="d">The original size to scale.</param>
        /// <param name="e">The specified area size for scaling.</param>
        /// <returns>The scaled size.</returns>
        public static System.Drawing.Size FitSizeKeepingAspect(System.Drawing.Size d, System.Drawing.Size e) {
            // < 1 is the safest way to catch -ve and empty checks.
            if (d.Width < 1 || d.Height < 1 || e.Width < 1 || e.Height < 1) {
                return System.Drawing.Size.Empty;
            }

            int f, g;
            // Aspect ratio
            // a = width / height
            double a = (double) d.Width / (double) d.Height;
            double h = (double) e.Width / (double) e.Height;

            // The result always takes the area's proportions h, not the source's, and is capped by
            // the smaller width or height so it fits inside e. For example, d 100x200 in e 400x200
            // gives 100x50.
            if (a < h) {
                f = Math.Min(d.Width, e.Width);
                g = (int) Math.Round(f / h);
            } else {
                g = Math.Min(d.Height, e.Height);
                f = (int) Math.Round(g * h);
            }

            return new System.Drawing.Size(f, g);
        }

        /// <summary>
        ///     Calculates the width that matches the given height using the aspect ratio of the image.
        /// </summary>
        /// <param name="d">The image.</param>
        /// <param name="e">The height.</param>
        /// <returns>The matching width.</returns>
        private int ScaleToImageAspect(ref System.Drawing.Image d, int e) {
            if (d != null) {
                double f = (double) d.Width / (double) d.Height;

                // The cast truncates rather than rounds, so a 640x480 image at height 301 gives
                // 401 (from 401.33).
                return (int) (e * f);
            }
            // With no image, the height is returned as the width.
            return e;
        }

        private void HandleButtonClick(object d, System.EventArgs e) {
            // The sender must be a Button with a non-null Tag.
            RenderPages(((Button) d).Tag.ToString(), ((Button) d).Text);
        }
    }
}
