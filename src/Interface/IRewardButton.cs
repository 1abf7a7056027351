/// <summary>
/// A button that offers a reward through an advertisement service.
/// </summary>
public interface IRewardButton
{
    /// <summary>
    /// Picks the reward service to offer now.
    /// </summary>
    void ChangeRewardService();
}
