/*
 * Loads the app's XAML resources, then shows AppShell as root page.
 */
namespace NORLALIO.Mobile;

public partial class App : Application {
    public App() {
        InitializeComponent();
        MainPage = new AppShell();
    }
}
