using UnityEngine;

/// <summary>
/// Something that is carried along by a moving transform while it touches it.
/// </summary>
public interface IFollowTransform
{
    void OnFollowTransformStart(Transform FollowTransform);

    void OnFollowTransformEnd(Transform FollowedTransform);
}
