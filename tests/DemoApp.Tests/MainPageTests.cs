/*
 * Drives DemoApp's MainPage through its buttons and text boxes, then checks the files written, the
 * folder paths, the view model's item list and the console messages that result. Each test gets a
 * fresh temporary HOME, and the library folders it fills (Documents, Music, Downloads,
 * RemovableDevices) sit beneath it. Console output is redirected into _screen so that messages
 * meant for the user can be waited for.
 */
using System;
using System.IO;
using System.Linq;
using DemoApp;
using DemoApp.ViewModel;
using Windows.Storage;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Xunit;

/// <summary>
/// Each test starts the app with its libraries in a new temporary home and acts on MainPage as a
/// person would: clicking its buttons and typing in its boxes.
/// </summary>
public class MainPageTests : IDisposable
{
    private readonly string _home = Path.Combine(Path.GetTempPath(), "demoapp-" + Guid.NewGuid());
    private readonly StringWriter _screen = new StringWriter();
    private readonly TextWriter _console = Console.Out;
    private readonly AppHost _app;

    public MainPageTests()
    {
        Directory.CreateDirectory(_home);
        // HOME is set before the AppHost starts; the Music library's path is later expected to be
        // the Music folder under _home.
        Environment.SetEnvironmentVariable("HOME", _home);
        // Synchronized, so that writes from the app and the test's ToString reads of _screen do
        // not interleave across threads.
        Console.SetOut(TextWriter.Synchronized(_screen));
        _app = new AppHost(typeof(MainPage).Assembly);
    }

    public void Dispose()
    {
        // The app is stopped first, so nothing it writes while shutting down lands after the
        // console is restored or inside a deleted folder.
        _app.Dispose();
        Console.SetOut(_console);
        Directory.Delete(_home, true);
    }

    /// <summary>
    /// Every read goes through OnUI, so the page and its view model are reached on the UI thread;
    /// the casts throw if the window does not hold a Frame showing MainPage.
    /// </summary>
    private static MainPage Page { get { return AppHost.OnUI(() => (MainPage)((Frame)Window.Current.Content).Content); } }

    private static MainViewModel ViewModel { get { return AppHost.OnUI(() => (MainViewModel)Page.DataContext); } }

    private static void Click(string content)
    {
        // The button is matched by its exact Content text, and the lambda returns true only so
        // that it has a result for OnUI.
        AppHost.OnUI(() => { AppHost.Find<Button>(Page, b => (string)b.Content == content).RaiseClick(); return true; });
    }

    private static void Type(string box, string text)
    {
        AppHost.OnUI(() => ((TextBox)Page.FindName(box)).Text = text);
    }

    private string WriteFile(string relativePath, DateTime written)
    {
        var path = Path.Combine(_home, relativePath);
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllText(path, "x");
        // The write time drives the newest-first ordering checks, and the content is always the
        // single character x, which lets a test see that an existing file was kept.
        File.SetLastWriteTimeUtc(path, written);
        return path;
    }

    [Fact]
    public void StartShowsMainPageWithItsViewModel()
    {
        Assert.IsType<MainViewModel>(AppHost.OnUI(() => Page.DataContext));
    }

    [Fact]
    public void EachLibraryListsItsOwnTextAndWordFilesNewestFirst()
    {
        // Newest first gives newest.docx (2022, found in a subfolder), then middle.satxt (2021),
        // then old.txt (2020); picture.jpg is the newest of all but must not be listed.
        WriteFile("Documents/old.txt", new DateTime(2020, 1, 1));
        WriteFile("Documents/Sub/newest.docx", new DateTime(2022, 1, 1));
        WriteFile("Documents/middle.satxt", new DateTime(2021, 1, 1));
        WriteFile("Documents/picture.jpg", new DateTime(2023, 1, 1));

        Click("Documents Library");

        AppHost.WaitFor(() => ViewModel.ChildItems.Count > 0);
        Assert.Equal(new[] { "newest.docx", "middle.satxt", "old.txt" }, AppHost.OnUI(() => ViewModel.ChildItems.Select(i => i.Name).ToArray()));
        Assert.True(AppHost.OnUI(() => ViewModel.ChildItems.All(i => i is StorageFile)));

        WriteFile("Music/lyrics.txt", new DateTime(2020, 1, 1));
        Click("Music Library");

        // Waiting for exactly one item shows that Music's list replaced the Documents list rather
        // than being added to it.
        AppHost.WaitFor(() => ViewModel.ChildItems.Count == 1);
        Assert.Equal("lyrics.txt", AppHost.OnUI(() => ViewModel.ChildItems[0].Name));
    }

    [Fact]
    public void CreateFileWritesTheTrimmedTextIntoTheLoadedLibraryUnderAUniqueName()
    {
        // No library is loaded yet, so Create File is expected to fail and report it on the
        // console.
        Click("Create File");
        AppHost.WaitFor(() => _screen.ToString().Contains("Unable to create file."));

        Click("Music Library");
        Assert.Equal(Path.Combine(_home, "Music"), AppHost.OnUI(() => ViewModel.CurrentFolder.Path));
        Type("FolderName", " Notes ");
        Type("FileName", " todo.txt ");
        Type("Contents", "  buy milk \n");
        WriteFile("Music/Notes/todo.txt", DateTime.UtcNow);

        Click("Create File");

        var created = Path.Combine(_home, "Music", "Notes", "todo (2).txt");
        // The content is expected with its leading spaces and its trailing space and newline
        // trimmed off.
        AppHost.WaitFor(() => File.Exists(created) && File.ReadAllText(created) == "buy milk");
        Assert.Equal("x", File.ReadAllText(Path.Combine(_home, "Music", "Notes", "todo.txt")));
    }

    [Fact]
    public void RemovableDevicesBecomesTheFolderThatCreateFileWritesTo()
    {
        Click("Removable Devices");
        Type("FolderName", "Backup");
        Type("FileName", "a.txt");
        Type("Contents", "saved");

        Click("Create File");

        AppHost.WaitFor(() => File.Exists(Path.Combine(_home, "RemovableDevices", "Backup", "a.txt")));
    }

    [Fact]
    public void OpenFilePickerPicksTheNewestFileOfAListedTypeInDownloads()
    {
        Click("Open File Picker");
        // Downloads is still empty, so the picker is expected to report that no file was picked.
        AppHost.WaitFor(() => _screen.ToString().Contains("No file picked."));

        // photo.png must win: setup.exe is newer but is not a listed type, and report.txt is
        // older; the message names the file without its extension.
        WriteFile("Downloads/report.txt", new DateTime(2020, 1, 1));
        WriteFile("Downloads/photo.png", new DateTime(2021, 1, 1));
        WriteFile("Downloads/setup.exe", new DateTime(2022, 1, 1));

        Click("Open File Picker");

        AppHost.WaitFor(() => _screen.ToString().Contains("photo was picked."));
    }
}
