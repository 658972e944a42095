/// <summary>
/// Base for saved objects: a shared static identifier and a per-object uint id.
/// </summary>
public class ObjBase
{
    public static string g_identifier = "LinkGame";
    public uint m_uuid;
}
