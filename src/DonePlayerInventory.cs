/*
 * Holds whether the player has collected the key; DoneKeyPickup sets it.
 */
using UnityEngine;

public class DonePlayerInventory : MonoBehaviour
{
    public bool hasKey;

}
