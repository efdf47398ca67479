/// <summary>
/// Used in order to show the street view
/// </summary>
public class StreetView : GameView {
 
}
