using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A tab: clicking it shows its objects and hides the other tabs' objects.
/// </summary>
public class ToggleController : MonoBehaviour
{
    public List<GameObject> showList = new List<GameObject>();
    public List<GameObject> hideList = new List<GameObject>();

    public void OnClick()
    {
        foreach (GameObject go in hideList)
        {
            go.SetActive(false);
        }
        foreach (GameObject go in showList)
        {
            go.SetActive(true);
        }
    }
}
