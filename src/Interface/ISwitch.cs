/// <summary>
/// Something that can be switched on and off.
/// </summary>
public interface ISwitch
{
    bool IsEnabled();

    void Enable();

    void Disable();
}
