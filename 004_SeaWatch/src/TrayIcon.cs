using System;
using System.Drawing;
using System.Windows;
using Forms = System.Windows.Forms;

namespace SeaWatch
{
    public class TrayIcon : IDisposable
    {
        private Forms.NotifyIcon _icon;

        public TrayIcon()
        {
            // NotifyIcon class is not dependent on having a main form
            // so we can create a new instance right here
            _icon = new Forms.NotifyIcon();
            _icon.Icon = new Icon(System.Drawing.Icon.FromHandle(SeaWatch.Properties.Resources.PixelLogo16x16.GetHicon()), 16, 16);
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
            _icon.Dispose();
        }

        public void UpdateNotification(string message)
        {
            _icon.ShowBalloonTip(1000, "SeaWatch Update", message, Forms.ToolTipIcon.Info);
        }
    }
}
