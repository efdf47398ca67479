/// <summary>
/// Entity object type for plots, adding nothing to EntityObject.
/// </summary>
public class PlotObject : EntityObject
{

}
