/*
 * Tracks which ghosts are inside a trigger zone and tells the player's RadioController which zone
 * the player is in. RadioController reads ghostInRoom every frame to decide which ghosts can be
 * heard.
 */
using System.Collections.Generic;
using UnityEngine;

public class GhostZoneController: MonoBehaviour
{
    [HideInInspector]
    public List<GhostController> ghostInRoom = new List<GhostController>();


    private void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Player")// Determines on entrance
        {
            col.gameObject.GetComponent<RadioController>().currentGhostZone = this;
            col.gameObject.GetComponent<RadioController>().radioSource.Play();
        }
        else if (col.gameObject.tag == "Ghost")
        {
            ghostInRoom.Add(col.gameObject.GetComponent<GhostController>());
        }
    }

    private void OnTriggerExit(Collider col)
    {
        
        if (col.gameObject.tag == "Ghost")
        {
            ghostInRoom.Remove(col.gameObject.GetComponent<GhostController>());
        }
        else if (col.gameObject.tag == "Player")
        {
            // The zone is cleared only if it is still this one, so leaving an overlapping zone
            // after entering another one keeps the newer zone.
            if (col.gameObject.GetComponent<RadioController>().currentGhostZone == this)//Determines on triger exit
            {
                col.gameObject.GetComponent<RadioController>().currentGhostZone = null;
            }
            col.gameObject.GetComponent<RadioController>().radioSource.Stop();
        }

    }
}
