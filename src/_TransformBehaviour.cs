using UnityEngine;

/**
<summary>
Represents a Behaviour that keeps its object's transform at hand.
</summary>
*/
public abstract class _TransformBehaviour : MonoBehaviour
{
	private Transform _MyTransform;

	/**
	<summary>
	Returns the object's transform, looked up once.
	</summary>
	*/
	public Transform MyTransform
	{
		get
		{
			// Caches the transform so later reads skip the engine lookup.
			if (null == _MyTransform)
			{
				_MyTransform = transform;
			}
			return _MyTransform;
		}
	}
}
