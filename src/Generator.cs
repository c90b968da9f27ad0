/*
 * Editor helper that snaps each child of this object to y = 0, renames it after its truncated
 * position and collects its GeneratorFreeSheep component into a list.
 */
using System.Collections.Generic;
using UnityEngine;

public class Generator : MonoBehaviour
{
    public List<GeneratorFreeSheep> GeneratorFreeSheepList = new List<GeneratorFreeSheep>();


    [ContextMenu("SetGeneratorChildName")]
    public void SetGeneratorChildName()
    {
        GeneratorFreeSheepList.Clear();
        int childCount = transform.childCount;
        for (int i = 0; i < childCount; i++)
        {
            var child = transform.GetChild(i);
            var temp = child.position;
            child.position=new Vector3(temp.x,0,temp.z);
            // The name uses the position read before snapping, cast to int, which truncates toward
            // zero: for example, (12.7, 3.2, -4.9) gives components 12, 3 and -4.
            child.name = "GeneratorFreeSheep_" + new Vector3((int) temp.x, (int) temp.y, (int) temp.z);
            var generatorFreeSheep = child.GetComponent<GeneratorFreeSheep>();
            // Children without the component are logged and left out, so the list can be shorter
            // than the child count.
            if (generatorFreeSheep == null)
            {
                Debug.LogError(child.name + "is not add 'GeneratorFreeSheep'");
            }
            else
            {
                GeneratorFreeSheepList.Add(generatorFreeSheep);
            }
        }
    }
}
