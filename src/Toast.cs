/*
 * A component with no fields or messages of its own.
 */
using UnityEngine;

namespace Assets.Scripts.Player
{
    public class Toast : MonoBehaviour
    {
    }
}
