/// <summary>
/// Declares an empty class that holds no state and has no behavior.
/// </summary>
public class PlayServicesHandler {
}
