/*
 * At startup, replaces the system cursor with the assigned texture, drawn in software with its
 * hotspot at the texture's top-left corner.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SynoTec
{
    public class CursorController : MonoBehaviour
    {
        public Texture2D cursor;

        void Start()
        {
            Cursor.SetCursor(cursor, Vector2.zero, CursorMode.ForceSoftware);
        }
    }
}
