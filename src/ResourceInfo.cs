/// <summary>
/// A resource of the resource list: its id and the bundle file that holds it.
/// </summary>
public class ResourceInfo
{
    public string id;
    public string fileName;
}
