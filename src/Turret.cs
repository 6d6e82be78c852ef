/*
 * A component whose Start and Update do nothing.
 */
using UnityEngine;

public class Turret : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
