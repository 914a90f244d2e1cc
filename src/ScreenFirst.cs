/// <summary>
/// The menu screen to open when the menu loads; Main is the default.
/// </summary>
public enum ScreenFirst
{
    Main,
    Uprgade,
    Map
}
