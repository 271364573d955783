/// <summary>
/// Gives static access, through pf, to the PlatFormSwitch that woke last.
/// </summary>
public class PlatFormPointer
{
    public static PlatFormSwitch pf { get { return PlatFormSwitch.instance; } }
}
