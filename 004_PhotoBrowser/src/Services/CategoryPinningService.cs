/*
 * Builds and checks Start-screen secondary tiles for photo categories through one lazily created
 * shared instance. A category's tile ID is its name with spaces removed, prefixed and cut to 64
 * characters. The same space-free name goes into the tile's launch arguments, and CategoryIsMatch
 * compares a category against such a string.
 */
using PhotoBrowser.Model;
using System;
using System.Linq;
using Windows.Foundation;
using Windows.UI.StartScreen;

namespace PhotoBrowser.Services
{
    public class CategoryPinningService
    {
        private static CategoryPinningService _current;

        public static CategoryPinningService Current
        {
            get
            {
                if (_current == null)
                    _current = new CategoryPinningService();
                return _current;
            }
        }

        public bool CategoryTileExists(PhotoCategory category)
        {
            if (category == null)
                return false;
            else
                return SecondaryTile.Exists(CategoryTileIDFromCategory(category));
        }

        private string SanitizeCategory(PhotoCategory category)
        {
            // Only spaces are removed, and every other character passes through unchanged.
            return category.Category.Replace(" ", "");
        }

        private string CategoryTileIDFromCategory(PhotoCategory category)
        {
            string tileId = SanitizeCategory(category);
            tileId = "PhotoCategory." + tileId;
            // Example: "Computer Graphics" gives "PhotoCategory.ComputerGraphics". The
            // 14-character prefix leaves room for 50 characters of name before the cut applies.
            tileId = tileId.Substring(0, Math.Min(tileId.Length, 64));
            return tileId;
        }

        public bool CategoryIsMatch(PhotoCategory category, string sanitizedCategory)
        {
            return (this.SanitizeCategory(category) == sanitizedCategory);
        }

        public SecondaryTile BuildCategoryPinTile(PhotoCategory category)
        {
            // Returns null both for a null category and when a tile with this ID already exists,
            // so callers must check the result.
            if (category != null && !(SecondaryTile.Exists(CategoryTileIDFromCategory(category))))
            {
                Uri logoUri = new Uri("ms-appx:///Assets/Logo.png");
                Uri wideLogoUri = new Uri("ms-appx:///Assets/WideLogo.png");

                string tileId = CategoryTileIDFromCategory(category);
                string shortName = "Photos for " + category.Category;
                string displayName = category.Category;
                string arguments = "category=" + this.SanitizeCategory(category);

                SecondaryTile photoCategoryTile = new SecondaryTile(tileId, displayName, shortName, arguments, TileOptions.ShowNameOnLogo | TileOptions.ShowNameOnWideLogo, logoUri, wideLogoUri);
                photoCategoryTile.ForegroundText = ForegroundText.Light;
                return photoCategoryTile;
            }
            else
                return null;
        }
    }
}
