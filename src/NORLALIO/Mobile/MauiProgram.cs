/*
 * Builds the MAUI app with App as its application class and adds no services of its own.
 */
namespace NORLALIO.Mobile;

public static class MauiProgram {
    public static MauiApp CreateMauiApp() => MauiApp.CreateBuilder().UseMauiApp<App>().Build();
}
