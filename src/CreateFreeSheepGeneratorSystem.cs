/*
 * Puts the free-sheep generator prefab and the point-path prefab at the world origin. Spawning is
 * switched on or off by setting IsEnable on every entry of the generator's GeneratorFreeSheepList.
 * Initialize must run first, because StartSpawnNpc and StopSpawnNpc both dereference Generator.
 */
using UnityEngine;

public class CreateFreeSheepGeneratorSystem : LogicSystemEntity
{
    public Generator Generator;
    public PointPath PointPath;

    public override void Initialize(IEntity entity = null)
    {
        Generator = GameObject.Instantiate(Resources.Load<GameObject>("Prefabs/GeneratorFreeSheep/GeneratorFreeSheep"),
            Vector3.zero,
            Quaternion.identity).GetComponent<Generator>();
        PointPath = GameObject.Instantiate(Resources.Load<GameObject>("Prefabs/PointPath/PointPath"),
            Vector3.zero, Quaternion.identity).GetComponent<PointPath>();
    }

    public void StartSpawnNpc()
    {
        for (int i = 0; i < Generator.GeneratorFreeSheepList.Count; i++)
        {
            Generator.GeneratorFreeSheepList[i].IsEnable = true;
        }
    }
    public void StopSpawnNpc()
    {
        for (int i = 0; i < Generator.GeneratorFreeSheepList.Count; i++)
        {
            Generator.GeneratorFreeSheepList[i].IsEnable = false;
        }
    }
}
