/*
 * Stores one public Items value on the game object it is attached to.
 */
using UnityEngine;

public class ItemScript : MonoBehaviour
{
    public Items item;
}
