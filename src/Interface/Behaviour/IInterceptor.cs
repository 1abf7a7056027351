using UnityEngine;

namespace Behaviour
{
    /// <summary>
    /// Something that can be pulled towards a target, such as gold by a magnet.
    /// </summary>
    public interface IInterceptor
    {
        void Intercept(Transform Target, float Speed);

        bool IsIntercepting();

        bool ReachedTarget();
    }
}
