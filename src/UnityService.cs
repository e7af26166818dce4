/*
 * Thin wrapper over Unity's frame time, random integers and instantiation, with virtual methods a
 * subclass can replace.
 */
using UnityEngine;

public class UnityService
{
    public virtual float GetDeltaTime()
    {
        return Time.deltaTime;
    }

    public virtual int GetNextRandomInt(int range)
    {
        return Random.Range(0, range);
    }

    public virtual GameObject CreateInstance(GameObject prefab)
    {
        return Object.Instantiate(prefab);
    }
}
