/*
 * Makes an object ride along with a moving transform by parenting its Transform to it between
 * start and end notifications, and restores the original parent afterward. It follows only one
 * transform at a time, tracked by instance ID, with -1 meaning none.
 */
using UnityEngine;

[RequireComponent(typeof(Collider2D))]
public class FollowTransform : ExtendedBehaviour, IFollowTransform
{
    public Transform Transform;

    private Transform FollowedTransform;
    private Transform OriginalParentTransform;
    private int FollowedTransformId = -1;

    public override void Awake()
    {
	base.Awake();

	// Without an assigned Transform, this object's own transform is the one reparented.
	if (null == Transform)      Transform = MyTransform;
	
	OriginalParentTransform = Transform.parent;
    }

    public void OnFollowTransformStart(Transform FollowTransform)
    {
	if (-1 == FollowedTransformId)
	{
	    // Extrapolation is used while the object is parented, and plain interpolation is restored
	    // when it is released.
	    MyRigidbody2D.interpolation = RigidbodyInterpolation2D.Extrapolate;
	    
	    FollowedTransform = FollowTransform;
	    
	    Transform.parent = FollowTransform;
	    
	    FollowedTransformId = FollowTransform.GetInstanceID();
	}
    }

    public void OnFollowTransformEnd(Transform FlollowedTransform)
    {
	// An end from a transform other than the one being followed is ignored.
	if (FollowedTransformId == FlollowedTransform.GetInstanceID())
	{
	    MyRigidbody2D.interpolation = RigidbodyInterpolation2D.Interpolate;

	    FollowedTransform = null;
	    
	    Transform.parent = OriginalParentTransform;
	    
	    FollowedTransformId = -1;
	}
    }
}
