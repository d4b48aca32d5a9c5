/*
 * Shows the module menu. Each time the page appears, the receipts button is shown only when the
 * stored AppModule1 value is exactly "true". A missing key reads as null and hides the button, and
 * pressing the button moves to the Receipts route.
 */
namespace NORLALIO.Core.Pages;

public partial class ModulesPage : ContentPage {
    public ModulesPage() {
        InitializeComponent();
    }

    protected override async void OnAppearing() {
        receiptsButton.IsVisible = await SecureStorage.Default.GetAsync("AppModule1") == "true";
    }

    private async void ReceiptsButton_Pressed(object sender, EventArgs e) {
        await Shell.Current.GoToAsync("//Receipts");
    }
}
