/*
 * Each frame moves the renderers found between the camera and the target onto a shared transparent
 * material, then restores them on the next frame. storedMaterials lines up with listLastRend by
 * order: each swap enqueues in the order renderers are added to the list, and each restore
 * dequeues while walking that list from the start. target must be set before Update runs.
 */
using System.Collections.Generic;
using UnityEngine;

public class XrayCamera : MonoBehaviour
{
    public Transform target;
    private Material transparentMat;

    public float noRayRange = 5f;
    public float rayLength = 95f;
    public float distanceMagnitude = 100f;
    
    private List<Renderer> listLastRend = new List<Renderer>();
    private Queue<Material> storedMaterials = new Queue<Material>();

    

    private void Start()
    {
        transparentMat = GameKernel.GetResourceMgr().LoadNormalObjSync<Material>("Materials/Transparent");
    }

    private void Update()
    {
        // Restores last frame's swaps in the order they were made, so every dequeue returns that
        // renderer's own material.
        for (int i = 0; i < listLastRend.Count; i++)
        {
            TransparencySet(false, listLastRend[i], 1f);
        }

        listLastRend.Clear();
        
        // The ray starts distanceMagnitude back from the target along the camera-to-target
        // direction. With 100 and 95 it ends 5 units short of the target.
        var dir = (target.position - transform.position).normalized;
        RaycastHit[] hits = Physics.RaycastAll(target.position - dir * distanceMagnitude, (target.position - (target.position - dir * distanceMagnitude)).normalized, rayLength);

        foreach (var hit in hits)
        {
            // The target itself is never made transparent.
            if (hit.transform == target)
                continue;

            List<Renderer> renderers = GetObjRenderers(hit.collider.transform);

            if (renderers.Count > 0)
            {
                for (int i = 0; i < renderers.Count; i++)
                {
                    // A renderer reached through two hit colliders (a parent's and its child's) is
                    // swapped once, so the queue keeps only its own material.
                    if (listLastRend.Contains(renderers[i]))
                    {
                        continue;
                    }
                    TransparencySet(true, renderers[i], 0.5f);
                    listLastRend.Add(renderers[i]);
                }
            }
        }
    }

    /// <summary>
    /// Collects only direct children, then the object's own renderer; deeper descendants are not
    /// included.
    /// </summary>
    private List<Renderer> GetObjRenderers(Transform objTransform)
    {
        int childCount = objTransform.childCount;
        List<Renderer> rendererList = new List<Renderer>();
        if (childCount > 0)
        {
            for (int i = 0; i < childCount; i++)
            {
                Renderer childRenderers = objTransform.GetChild(i).GetComponent<Renderer>();
                if (null == childRenderers)
                {
                    continue;
                }
                
                rendererList.Add(childRenderers);
            }
        }

        Renderer own = objTransform.GetComponent<Renderer>();
        if (own != null)
        {
            rendererList.Add(own);
        }

        return rendererList;
    }

    private void TransparencySet(bool isTransparent, Renderer renderer, float a)
    {
        // Set to transparent shader
        if (isTransparent)
        {
            storedMaterials.Enqueue(renderer.material);
            renderer.material = transparentMat;
        }
        else
        {
            Material stored = storedMaterials.Dequeue();
            // A renderer destroyed since the swap is skipped; its material still leaves the queue.
            if (renderer != null)
            {
                renderer.material = stored;
            }
        }
    }
}
