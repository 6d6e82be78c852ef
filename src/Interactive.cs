/*
 * Base for interactables whose Action receives the trigger canvas and returns a result.
 */
using UnityEngine;
public abstract class Interactive : MonoBehaviour
{
   
    public abstract bool Action(TriggerCanvas triggerCanvas);
}
