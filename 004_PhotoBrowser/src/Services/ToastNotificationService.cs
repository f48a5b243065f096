/*
 * Shows a one-line Windows toast saying that every photo in a category was deleted. Current
 * creates one shared instance on first use and returns that same instance afterwards.
 * NotifyCategoryDeleted builds the toast XML as a string and hands it to a new notifier.
 */
using PhotoBrowser.Model;
using System.Security;
using Windows.Data.Xml.Dom;
using Windows.UI.Notifications;

namespace PhotoBrowser.Services
{
    /// <summary>
    /// Tells the user, with a toast, what happened to their photos.
    /// </summary>
    public class ToastNotificationService
    {
        private static ToastNotificationService _current;

        public static ToastNotificationService Current
        {
            get
            {
                if (_current == null)
                    _current = new ToastNotificationService();
                return _current;
            }
        }

        public void NotifyCategoryDeleted(PhotoCategory category)
        {
            var content = new XmlDocument();
            // SecurityElement.Escape turns characters such as < and & in the category name into
            // XML entities, so a name like A&B still gives well-formed XML for LoadXml.
            content.LoadXml("<toast><visual><binding template=\"ToastText01\">"
                + "<text id=\"1\">All photos in " + SecurityElement.Escape(category.Category) + " were deleted.</text>"
                + "</binding></visual></toast>");
            ToastNotificationManager.CreateToastNotifier().Show(new ToastNotification(content));
        }
    }
}
