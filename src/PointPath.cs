/*
 * Holds a list of path point transforms and exposes the most recently awakened instance through a
 * static field.
 */
using System.Collections.Generic;
using UnityEngine;

public class PointPath : MonoBehaviour
{
    public static PointPath Instance = null; 
    
    public List<Transform> PointList = new List<Transform>();

    private void Awake()
    {
        // A later Awake overwrites Instance, so only one PointPath is reachable this way.
        Instance = this;
    }


    [ContextMenu("SetPointChildName")]
    public void SetGeneratorChildName()
    {
        PointList.Clear();
        int childCount = transform.childCount;
        for (int i = 0; i < childCount; i++)
        {
            var child = transform.GetChild(i);
            var temp = child.position;
            child.position=new Vector3(temp.x,0,temp.z);
            child.name = "Point_" + new Vector3((int) temp.x, (int) temp.y, (int) temp.z);
			// Unlike Generator, every child is added in child order, with no component check.
			PointList.Add(child);
            
            
        }
    }
}
