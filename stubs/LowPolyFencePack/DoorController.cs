// Stand-in for the door script of a third-party fence asset pack that no registry serves: it swings
// the door 90 degrees about its up axis to open it, and back to shut it.
using UnityEngine;

namespace BrokenVector.LowPolyFencePack
{
    public class DoorController : MonoBehaviour
    {
        private bool isOpen;

        public void ToggleDoor()
        {
            transform.rotation = transform.rotation * Quaternion.AngleAxis(isOpen ? -90f : 90f, Vector3.up);
            isOpen = !isOpen;
        }
    }
}
