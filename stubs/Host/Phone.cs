// Stand-in for the phone: plays the device for the app (any thread as its UI thread) and the user's steps.
using System.Reflection;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Handlers;
using NORLALIO.Mobile;

namespace Stubs.Host;

public class Phone(string storageFolder) : IDispatcher, IDispatcherProvider, ISecureStorage, IKeyedServiceProvider {
    readonly List<string> alerts = new();
    MauiApp app;
    Shell shell;

    public static void Main(string[] args) {
        var phone = new Phone(Path.Combine(Path.GetTempPath(), "norlalio-securestorage"));
        Console.WriteLine(phone.Start());
        foreach (var step in args) {
            Console.WriteLine($"> {step}\n{phone.Step(step)}");
        }
    }

    public string Start() {
        Directory.CreateDirectory(storageFolder);
        DispatcherProvider.SetCurrent(this);
        typeof(SecureStorage).GetMethod("SetDefault", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, [this]);
        app = MauiProgram.CreateMauiApp();
        var window = (Window)app.Services.GetRequiredService<IApplication>().CreateWindow(null);
        Attach(window, new WindowHandler());
        shell = (Shell)window.Page;
        Attach(shell, new PageHandler());
        shell.PropertyChanged += (_, e) => {
            if (e.PropertyName == nameof(Shell.CurrentItem)) {
                ShowCurrentPage();
            }
        };
        ShowCurrentPage();
        return Screen();
    }

    public string Step(string step) {
        var parts = step.Split('=', 2);
        switch (CurrentPage.FindByName(parts[0])) {
            case Entry entry:
                entry.Text = parts[1];
                break;
            case Picker picker:
                picker.SelectedIndex = picker.Items.IndexOf(parts[1]);
                break;
            default:
                CurrentPage.GetVisualTreeDescendants().OfType<Button>().FirstOrDefault(b => b.IsVisible && b.Text == step)?.SendPressed();
                break;
        }
        return Screen();
    }

    string Screen() {
        Thread.Sleep(2000);
        var screen = string.Join("\n", alerts.Append(shell.CurrentState.Location.ToString()).Concat(CurrentPage.GetVisualTreeDescendants().SelectMany(element => element switch {
            VisualElement { IsVisible: false } => [],
            Label label => [label.Text],
            Picker picker => picker.Items.Select((item, i) => (i == picker.SelectedIndex ? "(x) " : "( ) ") + item),
            Button button => [$"[{button.Text}]"],
            ItemsView list => list.ItemsSource?.Cast<object>().Select(item => $"- {item}") ?? [],
            _ => Enumerable.Empty<string>(),
        })));
        alerts.Clear();
        return screen;
    }

    Page CurrentPage => ((IShellContentController)shell.CurrentItem.CurrentItem.CurrentItem).GetOrCreateContent();

    void ShowCurrentPage() {
        Attach(CurrentPage, new PageHandler());
        CurrentPage.SendAppearing();
    }

    void Attach(IElement element, IElementHandler handler) {
        handler.SetMauiContext(new MauiContext(this));
        element.Handler = handler;
    }

    class WindowHandler() : ElementHandler<IWindow, object>(ElementMapper) {
        protected override object CreatePlatformElement() => new object();
    }

    class PageHandler() : ViewHandler<IView, object>(ViewMapper) {
        protected override object CreatePlatformView() => new object();
    }

    public bool IsDispatchRequired => false;
    /// <summary>
    /// Runs the action at once on the calling thread, whereas MAUI's dispatcher queues it onto the
    /// UI thread; delayed dispatch and timers throw here.
    /// </summary>
    public bool Dispatch(Action action) {
        action();
        return true;
    }
    public bool DispatchDelayed(TimeSpan delay, Action action) => throw new NotSupportedException();
    public IDispatcherTimer CreateTimer() => throw new NotSupportedException();
    public IDispatcher GetForCurrentThread() => this;

    /// <summary>
    /// Values are plain text files named by key in the storage folder, unlike MAUI's SecureStorage,
    /// which keeps them encrypted in the platform's secure store.
    /// </summary>
    public Task<string> GetAsync(string key) => Task.FromResult(File.Exists(Stored(key)) ? File.ReadAllText(Stored(key)) : null);
    public Task SetAsync(string key, string value) => File.WriteAllTextAsync(Stored(key), value);
    string Stored(string key) => Path.Combine(storageFolder, key);
    /// <summary>
    /// Removing a key throws here, whereas MAUI removes it.
    /// </summary>
    public bool Remove(string key) => throw new NotSupportedException();
    public void RemoveAll() => throw new NotSupportedException();

    public object GetService(Type type) => app.Services.GetService(type);
    public object GetRequiredKeyedService(Type type, object key) => throw new NotSupportedException();
    /// <summary>
    /// Alerts are recorded for the next screen and answered false at once, instead of being shown
    /// to the user.
    /// </summary>
    public object GetKeyedService(Type type, object key) => key is not "Microsoft.Maui.Controls.DisplayAlert" ? ((IKeyedServiceProvider)app.Services).GetKeyedService(type, key) :
        new Func<Page, AlertArguments, Task<bool>>((_, alert) => {
            alerts.Add($"Melding {alert.Title}: {alert.Message}");
            return Task.FromResult(false);
        });
}
