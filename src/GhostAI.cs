/*
 * Patrols a ghost along a route: it moves at speed units per second to each node in array order,
 * then back to the spot it started from, and then starts over at the first node.
 */
using UnityEngine;

public class GhostAI : MonoBehaviour
{
    public Transform[] node;
    public float speed = 1.0f;
    private Transform startNode;
    private int currentNode = 0;
    private float step = 0;

    private void Start()
    {
        startNode = new GameObject("Node").transform;
        startNode.transform.position = transform.position;
    }

    private void Update()
    {
        step = speed * Time.deltaTime; // calculate distance to move

        //If Moving To Start, Else Moving To Node
        if (currentNode == -1)
        {
            transform.position = Vector3.MoveTowards(transform.position, startNode.position, step);

            if (transform.position == startNode.position)
            {
                currentNode++;
            }
        }
        else
        {
            transform.position = Vector3.MoveTowards(transform.position, node[currentNode].position, step);

            // MoveTowards lands exactly on the target once it is within one step, so this exact
            // equality check does become true.
            if (transform.position == node[currentNode].position)
            {
                currentNode++;

                if (currentNode >= node.Length)
                {
                    currentNode = -1;
                }
            }
        }
    }
}
