/*
 * Freezes this object's Rigidbody rotation so physics cannot rotate it.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class MainCamRotation : MonoBehaviour
{
    Rigidbody rb;
    void Start()
    {
        rb = GetComponent<Rigidbody>();
        rb.constraints = RigidbodyConstraints.FreezeRotation;
      
    }



}
