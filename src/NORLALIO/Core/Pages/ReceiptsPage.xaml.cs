/*
 * Each time the page appears, it asks for the receipts of the stored location, sending the stored
 * auth token.
 */
using NORLALIO.Core.Services;

namespace NORLALIO.Core.Pages;

public partial class ReceiptsPage : ContentPage {
    public ReceiptsPage() {
        InitializeComponent();
    }

    protected override async void OnAppearing() {
        var receipts = await AppReceiptService.Receipts(await SecureStorage.Default.GetAsync("Location_Code"), await SecureStorage.Default.GetAsync("AuthToken"));
        // A failed call gives null, and the list then keeps the items it already showed.
        if (receipts is not null) {
            receiptsList.ItemsSource = receipts;
        }
    }
}
