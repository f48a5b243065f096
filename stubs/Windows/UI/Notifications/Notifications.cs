// Stand-in for the Windows Runtime: tile and toast notifications. The Start screen is standard
// output: each notification shows as a line with its template, its texts and its images.
using System;
using System.Linq;
using Windows.Data.Xml.Dom;

namespace Windows.UI.Notifications
{
    public sealed class TileNotification
    {
        public TileNotification(XmlDocument content) { Content = content; }
        public XmlDocument Content { get; private set; }
    }

    public sealed class ToastNotification
    {
        public ToastNotification(XmlDocument content) { Content = content; }
        public XmlDocument Content { get; private set; }
    }

    public sealed class TileUpdater
    {
        internal TileUpdater() { }

        /// <summary>
        /// Does nothing in this stub; on Windows, enabling the queue lets the tile cycle through up
        /// to five recent notifications.
        /// </summary>
        public void EnableNotificationQueue(bool enable) { }

        public void Update(TileNotification notification) { Screen.Show("Tile", notification.Content); }
    }

    public sealed class ToastNotifier
    {
        internal ToastNotifier() { }

        public void Show(ToastNotification notification) { Screen.Show("Toast", notification.Content); }
    }

    public static class TileUpdateManager
    {
        public static TileUpdater CreateTileUpdaterForApplication() { return new TileUpdater(); }
    }

    public static class ToastNotificationManager
    {
        public static ToastNotifier CreateToastNotifier() { return new ToastNotifier(); }
    }

    internal static class Screen
    {
        public static void Show(string kind, XmlDocument content)
        {
            var document = content.Document;
            var texts = document.GetElementsByTagName("text").Cast<global::System.Xml.XmlElement>().Select(e => e.InnerText);
            var images = document.GetElementsByTagName("image").Cast<global::System.Xml.XmlElement>().Select(e => e.GetAttribute("src"));
            var templates = document.GetElementsByTagName("binding").Cast<global::System.Xml.XmlElement>().Select(e => e.GetAttribute("template"));
            Console.WriteLine(kind + " " + string.Join(" ", templates) + ": " + string.Join(" / ", texts) + " [" + string.Join(", ", images) + "]");
        }
    }
}
