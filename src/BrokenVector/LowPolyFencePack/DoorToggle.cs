/*
 * Toggles the door through the DoorController on this object each time the object's collider is
 * clicked with the mouse.
 */
using UnityEngine;



namespace BrokenVector.LowPolyFencePack
{
    [RequireComponent(typeof(DoorController))]

    public class DoorToggle : MonoBehaviour
    {
        DoorController doorController;

        void Awake()
        {
            doorController = GetComponent<DoorController>();
        }

        void OnMouseDown()
        {
            doorController.ToggleDoor();
        }
    }
}
