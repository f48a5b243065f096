using PhotoBrowser.Model;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using Windows.Data.Xml.Dom;
using Windows.UI.Notifications;

namespace PhotoBrowser.Services
{
    /// <summary>
    /// Updates the app's live tile with the photo categories. The tile's notification queue is
    /// enabled, so the tile cycles through one notification per category.
    /// </summary>
    public class TileNotificationService
    {
        private static TileNotificationService _current;

        public static TileNotificationService Current
        {
            get
            {
                if (_current == null)
                    _current = new TileNotificationService();
                return _current;
            }
        }

        /// <summary>
        /// One square notification per category: its first photo, with its name.
        /// </summary>
        public void CreateSimpleSquareTileNotifications(IEnumerable<PhotoCategory> categories)
        {
            Send(categories, "TileSquarePeekImageAndText04");
        }

        /// <summary>
        /// One wide notification per category: its first photo, with its name.
        /// </summary>
        public void CreateWideTileNotifications(IEnumerable<PhotoCategory> categories)
        {
            Send(categories, "TileWideImageAndText01");
        }

        private void Send(IEnumerable<PhotoCategory> categories, string template)
        {
            TileUpdater updater = TileUpdateManager.CreateTileUpdaterForApplication();
            updater.EnableNotificationQueue(true);
            foreach (PhotoCategory category in categories.Where(c => c.Photos.Count > 0))
            {
                var content = new XmlDocument();
                content.LoadXml("<tile><visual><binding template=\"" + template + "\">"
                    + "<image id=\"1\" src=\"" + SecurityElement.Escape(category.Photos[0].ImageUri.ToString()) + "\"/>"
                    + "<text id=\"1\">" + SecurityElement.Escape(category.Category) + "</text>"
                    + "</binding></visual></tile>");
                updater.Update(new TileNotification(content));
            }
        }
    }
}
