/// <summary>
/// Outcome of a shown advertisement.
/// </summary>
public enum AdvertisementResult
{
    Finished,
    Skipped,
    Failed
}
