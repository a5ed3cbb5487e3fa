/*
 * Key pickup: when the Player-tagged object enters this trigger, it plays the grab clip at the
 * key, sets the player's hasKey flag, then destroys itself.
 */
using System;
using UnityEngine;

public class DoneKeyPickup : MonoBehaviour
{
    public AudioClip keyGrab;
    private GameObject player;
    private DonePlayerInventory playerInventory;

    private void Awake()
    {
        this.player = GameObject.FindGameObjectWithTag("Player");
        this.playerInventory = this.player.GetComponent<DonePlayerInventory>();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject == this.player)
        {
            AudioSource.PlayClipAtPoint(this.keyGrab, base.transform.position);
            this.playerInventory.hasKey = true;
            UnityEngine.Object.Destroy(base.gameObject);
        }
    }
}
