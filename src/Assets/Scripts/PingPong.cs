/*
 * Moves the object back and forth along a straight line without end. Start launches a loop that
 * runs one Travel of Distance units along Direction, reverses Direction and repeats.
 */
using UnityEngine;
using System.Collections;

namespace Assets.Scripts
{
    class PingPong : ExtendedBehaviour
    {
        public float Distance;
        public float Speed;
        /// <summary>
        /// With the default zero vector the object stays in place.
        /// </summary>
        public Vector3 Direction = Vector3.zero;

        public override void Start()
        {
            StartCoroutine(_Start());
        }

        private IEnumerator _Start()
        {
            while(true)
            {
                // The first trip goes along the Direction set in the inspector.
                yield return StartCoroutine(Travel());
                Direction *= -1;
            }
        }

        public IEnumerator Travel()
        {
            var DistanceTraveled = 0f;
            while (DistanceTraveled <= Distance)
            {
                var FrameDistance = Speed * Time.deltaTime;
                var DistanceToTravel = Direction * FrameDistance;

                // Cuts the last step short so the trip ends at Distance. For example, Distance 2.5
                // at 1 unit per frame moves 1, 1, then 0.5.
                if (DistanceTraveled + FrameDistance > Distance)
                {
                    DistanceToTravel = Direction * (Distance - DistanceTraveled);
                }

                MyTransform.position += DistanceToTravel;
                DistanceTraveled += FrameDistance;
                yield return null;
            }
        }
    }
}
