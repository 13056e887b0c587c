/// <summary>
/// Marks the data blocks of a profile.
/// </summary>
public interface ICommand
{
}
