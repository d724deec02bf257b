// Stand-in for the phone's system state: only the display rotation, read from the screen's shape.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Microsoft.WindowsMobile.Status
{
    /// <summary>
    /// State of the device.
    /// </summary>
    public static class SystemState
    {
        /// <summary>
        /// Rotation of the display in degrees: 0 when the primary screen is at least as tall as
        /// wide (portrait), else 90 (landscape).
        /// </summary>
        public static int DisplayRotation
        {
            get
            {
                Rectangle bounds = Screen.PrimaryScreen.Bounds;

                return (bounds.Height >= bounds.Width) ? 0 : 90;
            }
        }
    }
}
