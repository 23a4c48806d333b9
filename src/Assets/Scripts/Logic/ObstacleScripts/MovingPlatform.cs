/*
 * Moves a platform back and forth between two points on each physics step, easing toward the
 * current target and reversing direction once the platform is within 0.1 units of it.
 */
using UnityEngine;

namespace Assets.Scripts.Logic.ObstacleScripts
{
    public class MovingPlatform : MonoBehaviour
    {
        public Transform platform;
        public Transform startPoint;
        public Transform endPoint;
        public float _speed;

        private int _direction = 1;

        private float _elapsedTime;

        private void FixedUpdate()
        {
            Vector3 target = CurrentMovementTarget();
            _elapsedTime += Time.fixedDeltaTime;

            // The Lerp factor is elapsed time divided by _speed, so a larger _speed gives a slower
            // approach. For example, with _speed 2 and a 0.02 s step the first factor is 0.01, and
            // once 2 seconds have passed Lerp clamps the factor to 1 and the platform reaches the
            // target.
            platform.position = Vector3.Lerp(platform.position, target, _elapsedTime / _speed);

            if (Vector3.Distance(platform.position, target) <= 0.1f)
            {
                _direction *= -1;
                _elapsedTime = 0;
            }
        }

        private Vector3 CurrentMovementTarget()
        {
            if (_direction == 1)
            {
                return startPoint.position;
            }
            return endPoint.position;
        }

        private void OnDrawGizmos()
        {
            if (platform != null && startPoint != null && endPoint != null)
            {
                Gizmos.color = Color.yellow;
                Gizmos.DrawLine(platform.position, startPoint.position);
                Gizmos.DrawLine(platform.position, endPoint.position);
            }
        }
    }
}
