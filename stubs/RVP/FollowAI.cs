// Stand-in for RVP's traffic-car AI: only CarReset, which puts the car back where it started.
using UnityEngine;

namespace RVP
{
    public class FollowAI : MonoBehaviour
    {
        private Vector3 startPosition;
        private Quaternion startRotation;

        private void Awake()
        {
            startPosition = transform.position;
            startRotation = transform.rotation;
        }

        public void CarReset()
        {
            transform.position = startPosition;
            transform.rotation = startRotation;
        }
    }
}
