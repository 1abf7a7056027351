/// <summary>
/// The easing curves used with iTween, named as iTween names them.
/// </summary>
public enum EaseType
{
	linear,
	easeInOutSine
}
