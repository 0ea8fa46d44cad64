/*
 * Declares an empty MonoBehaviour component with no state or behaviour.
 */
using UnityEngine;

public class UCFunction : MonoBehaviour
{

}
