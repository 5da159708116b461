// Stand-in for the waypoint asset's spline mover: walks its object through its points in turn until
// Stop halts it.
using UnityEngine;

namespace SWS
{
    public class splineMove : MonoBehaviour
    {
        public Transform[] waypoints;
        public float speed = 2;
        int current;
        bool stopped;

        void Update()
        {
            if (stopped || current >= waypoints.Length) return;
            transform.position = Vector3.MoveTowards(transform.position, waypoints[current].position, speed * Time.deltaTime);
            if (transform.position == waypoints[current].position) current++;
        }

        public void Stop()
        {
            stopped = true;
        }
    }
}
