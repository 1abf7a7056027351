/// <summary>
/// The loop kinds used with iTween, named as iTween names them.
/// </summary>
public enum LoopType
{
	none,
	loop,
	pingPong
}
