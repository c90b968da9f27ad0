/*
 * Checks four tools in one started round. It checks that key T clears the free sheep. It checks
 * that Generator and PointPath rebuild their lists and names from child transforms, and that
 * CameraCtrl.ShakeCamera moves the camera and returns it to rest. AddChild builds the child
 * transforms at given world positions.
 */
using System.Linq;
using DataBase;
using UnityEngine;
using Xunit;

/// <summary>
/// Key T removes every free sheep, the generator and point-path tools rebuild their lists
/// from their children, CameraCtrl.ShakeCamera shakes the camera.
/// </summary>
public class ToolTests
{
    private static Transform AddChild(Component parent, Vector3 position)
    {
        // The parent is set without keeping world position, and the world position is then set
        // explicitly.
        Transform child = new GameObject("child").transform;
        child.SetParent(parent.transform, false);
        child.position = position;
        return child;
    }

    [Fact]
    public void Key_T_list_tools_and_camera_shake_work()
    {
        if (Isolated.Rerun(this))
        {
            return;
        }
        Play.Start();
        Play.StartRound();
        // Free sheep live in the People1000 context once a round is running.
        People1000Context free = Context<People1000Entity, PlayerCharacterDefine, People1000Context>.Instance;
        Assert.NotEmpty(free.GetEntities());
        Input.PressKey(KeyCode.T);
        // The short wait lets a frame process the key press.
        Play.Wait(0.05f);
        Assert.Empty(free.GetEntities());
        Assert.Empty(Object.FindObjectsOfType<People1000Entity>());

        Generator generator = Object.FindObjectOfType<Generator>();
        // This child carries a GeneratorFreeSheep, while the next one at zero has none.
        Transform extra = AddChild(generator, new Vector3(3.7f, 2.2f, -4.9f));
        GeneratorFreeSheep added = extra.gameObject.AddComponent<GeneratorFreeSheep>();
        AddChild(generator, Vector3.zero);
        generator.SetGeneratorChildName();
        Assert.Equal(4, generator.GeneratorFreeSheepList.Count);
        // The rebuilt list holds four entries, with the added sheep last.
        Assert.Same(added, generator.GeneratorFreeSheepList[3]);
        Assert.Equal("GeneratorFreeSheep_(-20.0, 0.0, 15.0)", generator.GeneratorFreeSheepList[0].name);
        // Names truncate each coordinate toward zero to one decimal: (3.7, 2.2, -4.9) becomes
        // (3.0, 2.0, -4.0).
        Assert.Equal("GeneratorFreeSheep_(3.0, 2.0, -4.0)", extra.name);
        // y is flattened to 0 while x and z keep their fractions, and the name still shows the old
        // y.
        Assert.Equal(new Vector3(3.7f, 0, -4.9f), extra.position);

        PointPath path = new GameObject("path").AddComponent<PointPath>();
        Transform[] points = { AddChild(path, new Vector3(1.5f, 3, 2.5f)), AddChild(path, new Vector3(-7.2f, 0, 4)) };
        path.SetGeneratorChildName();
        Assert.Equal(points, path.PointList);
        // Point names truncate the same way, so 1.5 becomes 1.0 and -7.2 becomes -7.0.
        Assert.Equal(new[] { "Point_(1.0, 3.0, 2.0)", "Point_(-7.0, 0.0, 4.0)" }, points.Select(p => p.name));
        Assert.Equal(0, points[0].position.y);

        CameraCtrl rig = CameraCtrl.Instance;
        (rig.shakeMagnitude, rig.fadeInTime, rig.fadeOutTime) = (2, 0.2f, 0.2f);
        Vector3 rest = rig.MainCamera.transform.localPosition;
        rig.ShakeCamera();
        Play.Wait(0.2f);
        Assert.NotEqual(rest, rig.MainCamera.transform.localPosition);
        Play.Wait(0.4f);
        Assert.Equal(rest, rig.MainCamera.transform.localPosition);
    }
}
