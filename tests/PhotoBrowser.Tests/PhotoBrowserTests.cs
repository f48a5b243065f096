/*
 * Launches the PhotoBrowser app with and without tile arguments, then checks search, the category
 * browser's commands, pinning, and sharing in both directions. Each test creates its own AppHost
 * in _app, either directly or through Browse, and Dispose expects that one exists. The helpers
 * read pages and view models through AppHost.OnUI and use WaitFor until the window shows the
 * expected page type, since that page may appear only after the launch or click that leads to it.
 * Tiles and toasts are checked as lines in the captured console output.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using PhotoBrowser;
using PhotoBrowser.Model;
using PhotoBrowser.Services;
using PhotoBrowser.ViewModel;
using Windows.ApplicationModel.DataTransfer;
using Windows.ApplicationModel.DataTransfer.ShareTarget;
using Windows.ApplicationModel.Search;
using Windows.Storage.Streams;
using Windows.UI.StartScreen;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Xunit;

/// <summary>
/// Each test launches the app as the shell would, with its photos as a new process would find them,
/// and reads what it shows: the window's page and its DataContext, and the tiles and toasts that
/// reach standard output.
/// </summary>
public class PhotoBrowserTests : IDisposable
{
    private readonly StringWriter _screen = new StringWriter();
    private readonly TextWriter _console = Console.Out;
    private AppHost _app;

    public PhotoBrowserTests()
    {
        // ImageService's static _current is cleared by reflection so the service is created
        // afresh, as in a new process; otherwise whatever an earlier test changed through it would
        // remain.
        typeof(ImageService).GetField("_current", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        Console.SetOut(TextWriter.Synchronized(_screen));
    }

    public void Dispose()
    {
        _app.Dispose();
        Console.SetOut(_console);
    }

    private static Frame Frame { get { return AppHost.OnUI(() => Window.Current.Content as Frame); } }

    private static T ShowsPage<T>() where T : Page
    {
        // Both levels are checked: the window may hold something other than a Frame, and the frame
        // may still be showing the previous page.
        AppHost.WaitFor(() => Window.Current.Content is Frame && ((Frame)Window.Current.Content).Content is T);
        return (T)Frame.Content;
    }

    private static TViewModel ViewModelOf<TPage, TViewModel>() where TPage : Page
    {
        var page = ShowsPage<TPage>();
        // The cast throws if the page's DataContext is of a different view model type.
        return AppHost.OnUI(() => (TViewModel)page.DataContext);
    }

    private CategoryBrowserViewModel Browse(string sanitizedCategory)
    {
        // The argument has the form category= followed by the name without spaces, the same string
        // the pin test expects to find on the SecondaryTile it creates.
        _app = new AppHost(typeof(App).Assembly, "category=" + sanitizedCategory);
        return ViewModelOf<CategoryBrowserPage, CategoryBrowserViewModel>();
    }

    private static SearchViewModel Search(Action submit)
    {
        // submit runs on the test thread, and the results page is then waited for.
        submit();
        return ViewModelOf<SearchResultsPage, SearchViewModel>();
    }

    private static string[] Names(SearchViewModel results)
    {
        return AppHost.OnUI(() => results.SearchResults.Select(p => p.DisplayName).ToArray());
    }

    [Fact]
    public void StartShowsTheSplashThenMainPageWithEveryCategoryAndUpdatesTheTile()
    {
        System.Collections.Generic.IList<PhotoCategory> categories;
        using (var output = new DebugOutput())
        {
            _app = new AppHost(typeof(App).Assembly);
            categories = ViewModelOf<MainPage, MainViewModel>().Photos;

            // Both thread ID lines must appear in debug output while the app starts, one from
            // building the splash and one from dismissing it.
            Assert.Contains("Construction Thread ID", output.Text);
            Assert.Contains("Dismissed Thread ID", output.Text);
        }
        Assert.Equal(new[] { "Nature", "Computer Graphics", "Christmas", "Electronics", "Trains" }, categories.Select(c => c.Category));
        // Five categories holding fifteen photos between them.
        Assert.Equal(15, categories.Sum(c => c.Photos.Count));
        Assert.Contains("Tile TileSquarePeekImageAndText04: Trains [ms-appx:///Pictures/MMID 302 Union Bridge Dec 15, 2004.png]", _screen.ToString());
        Assert.Contains("Tile TileWideImageAndText01: Nature [ms-appx:///Pictures/Autumn Trees 2007.jpg]", _screen.ToString());
        Assert.Equal(10, _screen.ToString().Split('\n').Count(l => l.StartsWith("Tile ")));

        var page = ShowsPage<MainPage>();
        // The visual state follows the window width: the default bounds of 1366 by 768 give
        // FullScreenLandscape, and resizing to 320 wide raises SizeChanged, which should switch
        // the page to Snapped.
        Assert.Equal("FullScreenLandscape", AppHost.OnUI(() => VisualStateManager.GetCurrentStateName(page)));
        AppHost.OnUI(() => { Window.Current.Resize(320, 768); return true; });
        Assert.Equal("Snapped", AppHost.OnUI(() => VisualStateManager.GetCurrentStateName(page)));
    }

    [Fact]
    public void StartFromAPinnedCategoryTileBrowsesThatCategory()
    {
        var browser = Browse("ComputerGraphics");

        Assert.Equal("Computer Graphics", browser.Category.Category);
        // A photo is already selected on arrival, without any click.
        Assert.Equal("Blue Marbles Render", browser.SelectedPhoto.DisplayName);
        // All five categories stay available next to the one being browsed.
        Assert.Equal(5, browser.AllCategories.Count);
    }

    [Fact]
    public void SearchListsPhotosWhoseNameOrCategoryHoldsTheQueryAndGoesBack()
    {
        _app = new AppHost(typeof(App).Assembly);
        ShowsPage<MainPage>();

        // Submitting through the search pane and calling ActivateForSearch both lead to the
        // results page.
        var results = Search(() => SearchPane.GetForCurrentView().SubmitQuery("beetle"));
        // The lowercase query matches Beetle both at the start of a name and in the middle of one,
        // so matching ignores case.
        Assert.Equal(new[] { "Beetle on Azalea", "Cucumber Beetle on Pumpkin" }, Names(results));

        AppHost.OnUI(() => { ((Button)ShowsPage<SearchResultsPage>().FindName("backButton")).RaiseClick(); return true; });
        ShowsPage<MainPage>();

        // christmas matches through the category name, and three results are expected.
        Assert.Equal(3, Names(Search(() => Application.Current.ActivateForSearch("christmas"))).Length);
        // An empty query matches all fifteen photos.
        Assert.Equal(15, Names(Search(() => Application.Current.ActivateForSearch(""))).Length);
    }

    [Fact]
    public void ClickingASearchResultBrowsesItsCategoryWithThatPhotoSelected()
    {
        _app = new AppHost(typeof(App).Assembly);
        var results = Search(() => Application.Current.ActivateForSearch("pumpkin"));
        // Single fails unless exactly one result has this name.
        var shadowed = AppHost.OnUI(() => results.SearchResults.Single(p => p.DisplayName == "Shadowed Pumpkin"));

        AppHost.OnUI(() => { ((GridView)ShowsPage<SearchResultsPage>().FindName("SearchResultsView")).RaiseItemClick(shadowed); return true; });

        var browser = ViewModelOf<CategoryBrowserPage, CategoryBrowserViewModel>();
        Assert.Equal("Nature", browser.Category.Category);
        // Same, not Equal: the browser must select the very object that was clicked in the
        // results.
        Assert.Same(shadowed, browser.SelectedPhoto);
    }

    [Fact]
    public void RotateLikeAndDislikeChangeTheSelectedPhotoAndNeedOne()
    {
        var browser = Browse("Electronics");
        AppHost.OnUI(() =>
        {
            var photo = browser.SelectedPhoto;
            browser.RotateSelectedPhotoCommand.Execute(null);
            // Rotation adds 90 degrees and wraps around, so 270 plus 90 gives 0 rather than 360.
            Assert.Equal(90.0, photo.RotationAngle);
            photo.RotationAngle = 270;
            browser.RotateSelectedPhotoCommand.Execute(null);
            Assert.Equal(0.0, photo.RotationAngle);
            browser.LikeSelectedPhotoCommand.Execute(null);
            browser.DislikeSelectedPhotoCommand.Execute(null);
            // Like and dislike each add one, so this photo started with 9001 likes and 0 dislikes.
            Assert.Equal(new[] { 9002, 1 }, new[] { photo.LikesCount, photo.DislikesCount });

            // With no photo selected, all three commands must report that they cannot run.
            browser.SelectedPhoto = null;
            Assert.False(browser.RotateSelectedPhotoCommand.CanExecute(null));
            Assert.False(browser.LikeSelectedPhotoCommand.CanExecute(null));
            Assert.False(browser.DislikeSelectedPhotoCommand.CanExecute(null));
            return true;
        });
    }

    [Fact]
    public void DeleteAllNamesTheCategoryInAToastAndRemovesItsPhotosEverywhere()
    {
        var browser = Browse("Trains");

        AppHost.OnUI(() => { browser.DeleteAllPhotosCommand.Execute(null); return true; });

        Assert.Contains("Toast ToastText01: All photos in Trains were deleted.", _screen.ToString());
        Assert.DoesNotContain(browser.AllCategories, c => c.Category == "Trains");
        // A search for a name from the deleted category finds nothing, so its photos are gone from
        // search as well.
        Assert.Empty(Names(Search(() => Application.Current.ActivateForSearch("Union Bridge"))));

        // The pin button stays enabled with no category left: clicking it pins nothing.
        var errors = new StringWriter();
        var console = Console.Error;
        Console.SetError(errors);
        try
        {
            AppHost.OnUI(() => { browser.PinCategoryCommand.Execute(null); return true; });
            // This empty OnUI call runs after anything the pin command queued on the UI thread, so
            // any error that work writes reaches errors before the check.
            AppHost.OnUI(() => true);
        }
        finally
        {
            Console.SetError(console);
        }
        // Pinning nothing must not fail, which here means that nothing is written to standard
        // error.
        Assert.Equal("", errors.ToString());
    }

    [Fact]
    public void PinCreatesATileForTheCategoryOnce()
    {
        var browser = Browse("ComputerGraphics");
        Assert.True(AppHost.OnUI(() => browser.PinCategoryCommand.CanExecute(null)));

        AppHost.OnUI(() => { browser.PinCategoryCommand.Execute(null); return true; });

        // The tiles are read on the test thread by blocking on the task.
        var tiles = SecondaryTile.FindAllAsync().AsTask().Result;
        Assert.Contains(tiles, t => t.Arguments == "category=ComputerGraphics");
        // Once the category is pinned the command can no longer run, so a category is pinned at
        // most once.
        Assert.False(AppHost.OnUI(() => browser.PinCategoryCommand.CanExecute(null)));
    }

    [Fact]
    public void SharingSendsTheSelectedPhotoOrFailsWithoutOne()
    {
        var browser = Browse("Nature");
        var share = DataTransferManager.GetForCurrentView();

        // Blocking on the request yields the data the app filled in for the photo selected on
        // arrival.
        var request = share.RequestShareAsync().Result;
        Assert.Equal("Autumn Trees 2007", request.Data.Properties.Title);
        // The thumbnail stream and the full bitmap are told apart by their expected sizes in
        // bytes, 160 and 461.
        Assert.Equal(160ul, request.Data.Properties.Thumbnail.OpenReadAsync().AsTask().Result.Size);
        Assert.Equal(461ul, request.Data.GetView().GetBitmapAsync().AsTask().Result.OpenReadAsync().AsTask().Result.Size);

        AppHost.OnUI(() => browser.SelectedPhoto = null);
        // With no photo selected, the request carries a failure text instead of data.
        Assert.Equal("No image selected.", share.RequestShareAsync().Result.FailureDisplayText);
    }

    [Fact]
    public void ShareTargetActivationShowsTheSharedTextWithItsProperties()
    {
        _app = new AppHost(typeof(App).Assembly);
        var package = new DataPackage();
        package.SetText("Look at this");
        package.Properties.Title = "A link";
        package.Properties.Description = "From a friend";
        package.Properties.ApplicationName = "Mail";

        // Share target activation puts ShareTargetPage straight into the window, not into a Frame,
        // so the next line casts Window.Current.Content itself.
        Application.Current.ActivateForShareTarget(new ShareOperation(package));

        var shared = AppHost.OnUI(() => (ShareTargetViewModel)((ShareTargetPage)Window.Current.Content).DataContext);
        Assert.Equal(new[] { "Look at this", "A link", "From a friend", "Mail" }, new[] { shared.Text, shared.Title, shared.Description, shared.ApplicationName });
    }
}
