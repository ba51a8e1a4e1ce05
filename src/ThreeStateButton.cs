/*
 * A component that holds only a public chosen flag, false by default.
 */
using UnityEngine;

public class ThreeStateButton : MonoBehaviour
{
    public bool choosed;
}
