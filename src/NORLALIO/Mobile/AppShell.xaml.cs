/*
 * Builds the app's Shell navigation structure from its XAML markup.
 */
using NORLALIO.Core.Pages;

namespace NORLALIO.Mobile;

public partial class AppShell : Shell {
    public AppShell() {
        InitializeComponent();
    }
}
