/*
 * Holds the string IDs of the keys the player has picked up and plays a sound on each pickup. It
 * is a list, so duplicate IDs are kept and Remove drops only one of them.
 */
using System.Collections.Generic;
using UnityEngine;

public class KeyChain : MonoBehaviour
{
    public AudioSource keySound;
    List<string> key = new List<string>();

    public void AddKey(string newKey)
    {
        key.Add(newKey);
        keySound.Play();
    }

    public void RemoveKey(string newKey)
    {
        key.Remove(newKey);
    }

    public bool HasKey(string newKey)
    {
        if (key.Contains(newKey))
            return true;
        else
            return false;
    }
}
