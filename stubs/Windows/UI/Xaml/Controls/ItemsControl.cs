// Stand-in for the Windows Runtime: lists and templates as property holders; nothing is drawn.
namespace Windows.UI.Xaml
{
    public class DataTemplate : DependencyObject { }
}

namespace Windows.UI.Xaml.Controls
{
    public class DataTemplateSelector
    {
        public DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            return SelectTemplateCore(item, container);
        }

        protected virtual DataTemplate SelectTemplateCore(object item, DependencyObject container)
        {
            return null;
        }
    }

    public class ItemsControl : Control
    {
        /// <summary>
        /// Setting ItemsSource generates no items in this stub, whereas Windows creates an item
        /// container for each element of the source.
        /// </summary>
        public object ItemsSource { get; set; }
        public DataTemplate ItemTemplate { get; set; }
        public DataTemplateSelector ItemTemplateSelector { get; set; }
    }

    public sealed class ItemClickEventArgs : RoutedEventArgs
    {
        internal ItemClickEventArgs(object clickedItem) { ClickedItem = clickedItem; }
        public object ClickedItem { get; private set; }
    }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public class ListViewBase : ItemsControl
    {
        public bool IsItemClickEnabled { get; set; }

        public event ItemClickEventHandler ItemClick;

        /// <summary>The user clicks an item: ItemClick is raised when item clicks are enabled.</summary>
        public void RaiseItemClick(object item)
        {
            if (IsItemClickEnabled && ItemClick != null)
                ItemClick(this, new ItemClickEventArgs(item));
        }
    }

    public class ListView : ListViewBase { }

    public class GridView : ListViewBase { }
}
