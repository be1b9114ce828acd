/*
 * A pickup that adds its keyID to the entering player's KeyChain and then destroys itself.
 */
using UnityEngine;

public class KeyController : MonoBehaviour
{
    public string keyID = "Null";
    private void OnTriggerEnter(Collider col)
    {
        if(col.gameObject.tag == "Player")
        {
            col.gameObject.GetComponent<KeyChain>().AddKey(keyID);
            Destroy(gameObject); 
        }
    }
}
