/// <summary>
/// Entity object type for structures, adding nothing to EntityObject.
/// </summary>
public class StructureObject : EntityObject
{

}
