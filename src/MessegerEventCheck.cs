/*
 * A component with an empty OnDestroy and no behaviour of its own.
 */
using UnityEngine;

public class MessegerEventCheck : MonoBehaviour
{
    void OnDestroy()
    {
        
    }
}
