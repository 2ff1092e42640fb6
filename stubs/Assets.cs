// Stand-ins for outside asset scripts that the scenes carry: the waypoint mover (SWS.splineMove),
// the vehicle camera (EVP.VehicleCameraController) and the pointer that turns toward the next
// checkpoint (SmoothLookAt). They hold the members the game's scripts use and move nothing.
using UnityEngine;

namespace SWS
{
    public class splineMove : MonoBehaviour
    {
        public void Stop() { }
    }
}

namespace EVP
{
    public class VehicleCameraController : MonoBehaviour { }
}

public class SmoothLookAt : MonoBehaviour
{
    public Transform target;
}
