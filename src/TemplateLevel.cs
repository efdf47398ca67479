/// <summary>
/// Base of the template levels: a level laid out on a template.
/// </summary>
public class TemplateLevel : RENVEVIAScriptableObject
{
}
