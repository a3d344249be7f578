using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows;
using Forms = System.Windows.Forms;

namespace SeaWatch
{
    /// <summary>
    /// Shows a tray icon from construction until Dispose.
    /// </summary>
    public class TrayIcon : IDisposable
    {
        private Forms.NotifyIcon _icon;

        [DllImport("user32.dll")]
        private static extern bool DestroyIcon(IntPtr handle);

        public TrayIcon()
        {
            // NotifyIcon class is not dependent on having a main form
            // so we can create a new instance right here
            _icon = new Forms.NotifyIcon();
            // The tray keeps its own copy of the icon, so the bitmap, the icon over its handle and the
            // handle itself are released here.
            using (Bitmap logo = SeaWatch.Properties.Resources.PixelLogo16x16)
            {
                IntPtr handle = logo.GetHicon();
                using (Icon logoIcon = System.Drawing.Icon.FromHandle(handle))
                {
                    // Copied at 16x16 so the tray icon stays valid once the temporary handle is
                    // destroyed below.
                    _icon.Icon = new Icon(logoIcon, 16, 16);
                }
                DestroyIcon(handle);
            }
            // The menu must exist before AddContextMenuItem, which adds to it without checking for
            // null.
            _icon.ContextMenu = new Forms.ContextMenu();
            _icon.Visible = true;
        }

        /// <summary>
        /// Adds a right-click menu item to the system tray icon.
        /// </summary>
        /// <param name="text">Menu item text</param>
        /// <param name="handler">Method to handle when the menu item is clicked</param>
        public void AddContextMenuItem(string text, EventHandler handler)
        {
            _icon.ContextMenu.MenuItems.Add(new Forms.MenuItem(text, handler));
        }            
        public void Dispose()
        {
            // The icon is read before disposing the NotifyIcon so the copy made in the constructor
            // can still be disposed separately afterwards.
            Icon logoIcon = _icon.Icon;
            _icon.Dispose();
            logoIcon.Dispose();
        }

        public void UpdateNotification(string message)
        {
            _icon.ShowBalloonTip(1000, "SeaWatch Update", message, Forms.ToolTipIcon.Info);
        }
    }
}
