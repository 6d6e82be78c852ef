/*
 * Abstract base for pooled objects: pool assignment, activation and per-wave stat upgrades.
 */
using UnityEngine;

namespace Objects
{
public abstract class Object : MonoBehaviour
{
    public abstract void SetPool(ObjectsPool Pool);
    public abstract void Active(bool parametr);
    public abstract void SetSettings(int damage, int hp, float TimeForAttack, float Speed, float TimeAfterAttack);
}
}
