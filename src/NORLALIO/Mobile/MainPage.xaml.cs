/*
 * Login page. When it appears, it loads the locations off the UI thread, fills the picker on the
 * main thread, then skips ahead to the //Modules route if a token is already stored. A button
 * press needs a chosen location and successful authentication. It then saves the session values to
 * secure storage and navigates to //Modules.
 */
using NORLALIO.Api.Models;
using NORLALIO.Core.Services;

namespace NORLALIO.Mobile;

public partial class MainPage : ContentPage {
    List<ApiLocation> locations = new List<ApiLocation>();

    public MainPage() {
        InitializeComponent();
    }

    protected override async void OnAppearing() {
        await Task.Run(async () => {
            await Task.Delay(100);
            locations = await AppLocationService.Locations();
            if (locations is not null) {
                // This runs on a Task.Run worker, so picker updates must be marshalled back to the
                // UI thread.
                MainThread.BeginInvokeOnMainThread(() => {
                    locationPicker.ItemsSource = locations;
                    // Preselects the location coded WELLAREL; if no code matches, nothing is
                    // selected.
                    locationPicker.SelectedItem = locations.FirstOrDefault(l => l.Code == "WELLAREL");
                });
            }
        });

        // Reached only after the location load finishes; the stored token itself is not checked
        // here.
        if (await SecureStorage.Default.GetAsync("AuthToken") is not null) {
            await Shell.Current.GoToAsync("//Modules");
        }
    }

    private async void Button_Pressed(object sender, EventArgs e) {
        if (locationPicker.SelectedItem is null) {
            await DisplayAlert("Login", "Selecteer een locatie", "Oke");
            return;
        }
        var authResult = await AppUserService.Authenticate(usernameTextbox.Text, passwordTextbox.Text);
        if (authResult is not null && authResult.Success) {
            // The cast holds because ItemsSource is the ApiLocation list.
            await SecureStorage.Default.SetAsync("Location_Code", ((ApiLocation)locationPicker.SelectedItem).Code);
            await SecureStorage.Default.SetAsync("AuthToken", authResult.Token);
            await SecureStorage.Default.SetAsync("UserName", usernameTextbox.Text);
            // SecureStorage keeps only strings, so the flags are stored as "true" or "false".
            await SecureStorage.Default.SetAsync("AppModule1", authResult.AppModule1.ToString().ToLower());
            await SecureStorage.Default.SetAsync("PostPhysInventoryAllowed", authResult.PostPhysInventoryAllowed.ToString().ToLower());
            await Shell.Current.GoToAsync("//Modules");
        }
        else {
            await DisplayAlert("Login", "Helaas is het inloggen mislukt. Controleer je gebruikersnaam en wachtwoord", "Oke");
        }
    }
}
