/// <summary>
/// Returns Max for any positive input and Min for any negative one; zero comes back unchanged, e.g.
/// 3.5 gives 1.
/// </summary>
public static class FloatExtensions
{
	public static float Normalize (this float Input, float Min = -1, float Max = 1)
	{
		float Output;

		if ( Input > 0)
		{
			Output = Max;
		}
		else if ( Input < 0)
		{
			Output = Min;
		}
		else
		{
			Output = Input;
		}

		return Output;
	}
}
