/// <summary>
/// Indexes DefaultPlayerEquip rows by Role shifted into the upper 32 bits plus Index, and
/// GetItem(role, index) builds the same key.
/// </summary>
public class DefaultPlayerEquipManager : TableManager<DefaultPlayerEquip, DefaultPlayerEquipManager>
{
    public override long Key(DefaultPlayerEquip item)
    {
        return ((long)item.Role << 32) + item.Index;
    }
    public DefaultPlayerEquip GetItem(int key1, int key2)
    {
        return GetItem(((long)key1 << 32) + key2);
    }
}
