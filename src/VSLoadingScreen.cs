/// <summary>
/// The loading screen of online matches; loads the map by build index as LoadingScreen does.
/// </summary>
public class VSLoadingScreen : LoadingScreen {
}
