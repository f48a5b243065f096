// Stand-in for the Windows Runtime: secondary tiles on the Start screen. A pin request is granted as
// if the user accepted it; the pinned tiles last as long as the process.
using System;
using System.Collections.Generic;
using System.Linq;
using Windows.Foundation;

namespace Windows.UI.StartScreen
{
    [Flags]
    public enum TileOptions { None = 0, ShowNameOnLogo = 1, ShowNameOnWideLogo = 2, CopyOnDeployment = 4 }

    public enum ForegroundText { Dark = 0, Light = 1 }

    public sealed class SecondaryTile
    {
        private static readonly List<SecondaryTile> Pinned = new List<SecondaryTile>();

        public SecondaryTile(string tileId, string shortName, string displayName, string arguments, TileOptions tileOptions, Uri logoReference, Uri wideLogoReference)
        {
            TileId = tileId;
            Arguments = arguments;
        }

        public string TileId { get; private set; }
        public string Arguments { get; private set; }
        public ForegroundText ForegroundText { get; set; }

        public static bool Exists(string tileId)
        {
            lock (Pinned) return Pinned.Any(t => t.TileId == tileId);
        }

        public static IAsyncOperation<IReadOnlyList<SecondaryTile>> FindAllAsync()
        {
            lock (Pinned) return AsyncInfo.FromResult<IReadOnlyList<SecondaryTile>>(Pinned.ToList());
        }

        public IAsyncOperation<bool> RequestCreateAsync()
        {
            lock (Pinned)
            {
                if (!Exists(TileId))
                    Pinned.Add(this);
            }
            return AsyncInfo.FromResult(true);
        }
    }
}
