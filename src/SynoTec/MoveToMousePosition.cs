/*
 * On each left-button press, moves this object to the clicked point in the main camera's world
 * space while keeping its own depth.
 */
using UnityEngine;

namespace SynoTec
{
    public class MoveToMousePosition : MonoBehaviour
    {
        private void Update()
        {
            if (Input.GetMouseButtonDown(0))
            {
                Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                mousePos.z = transform.position.z;
                transform.position = mousePos;
            }
        }
    }    
}
