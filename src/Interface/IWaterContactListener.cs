/// <summary>
/// Hears when its object enters or leaves a Water2D.
/// </summary>
public interface IWaterContactListener
{
    void OnWaterContactEnter(Water2D Water);

    void OnWaterContactExit(Water2D Water);
}
