/*
 * Pairs a category name with its photos; ImageService.GetCategories builds these by grouping
 * photos.
 */
using System.Collections.Generic;

namespace PhotoBrowser.Model
{
    public class PhotoCategory
    {
        public string Category
        {
            get;
            set;
        }
        public IList<Photo> Photos
        {
            get;
            set;
        }
    }
}
