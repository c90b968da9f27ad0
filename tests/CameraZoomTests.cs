using Xunit;

/// <summary>
/// Rule: the camera rig zooms out in tiers of the player's flock (CameraCtrl, on the game's
/// CameraCtrl_ZoomOnFlock message), easing to the tier's scale within half a second.
/// </summary>
public class CameraZoomTests
{
    [Fact]
    public void Zoom_takes_the_last_tier_reached()
    {
        if (Isolated.Rerun(this))
        {
            return;
        }
        Play.Start();
        CameraCtrl rig = CameraCtrl.Instance;
        foreach ((int flock, float scale) in new[] { (99, 1f), (100, 1.1f), (650, 1.3f), (5000, 1.6f), (0, 1f) })
        {
            MessageDispatcher.SendMessage(this, "CameraCtrl_ZoomOnFlock", flock, 0f);
            Play.Wait(0.6f);
            Assert.Equal(scale, rig.transform.localScale.x, 4);
            Assert.Equal(scale, rig.transform.localScale.y, 4);
        }

        MessageDispatcher.SendMessage(this, "CameraCtrl_ZoomOnFlock", 1000, 0f);
        Play.Wait(0.2f);
        Assert.InRange(rig.transform.localScale.y, 1.01f, 1.49f);
    }
}
