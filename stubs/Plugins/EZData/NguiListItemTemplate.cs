// Stand-in for EZData's NguiListItemTemplate: sits on a list container and names the object each item is copied from.
using UnityEngine;

public class NguiListItemTemplate : MonoBehaviour
{
    /// <summary>Copied once per item; when empty, the container's first child at start-up is the template.</summary>
    public GameObject Template;
}
