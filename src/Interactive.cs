/*
 * Base for interactables whose Action receives the trigger canvas and returns a result.
 */
using UnityEngine;
using Storage;
public abstract class Interactive : MonoBehaviour
{
   
    public abstract bool Action(TriggerCanvas triggerCanvas);
}
