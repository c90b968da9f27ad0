using System.Linq;
using DataBase;
using UnityEngine;
using Xunit;

/// <summary>
/// The conversion rule: a leader or follower converts free sheep always and sheep of
/// another flock only when its own flock is larger; never its own flock or recycling sheep; free
/// sheep convert nothing.
/// </summary>
public class AssimilationTests
{
    private static void Meet(Component still, Component moved)
    {
        moved.transform.position = still.transform.position;
        Play.Wait(0.15f);
    }

    [Fact]
    public void Sheep_convert_free_sheep_and_smaller_flocks_only()
    {
        if (Isolated.Rerun(this))
        {
            return;
        }
        Play.Start();
        Play.StartRound();
        People1000Context freeSheep = Context<People1000Entity, PlayerCharacterDefine, People1000Context>.Instance;
        People1000Entity[] free = freeSheep.GetEntities();
        HeadSheepActorEntity me = Play.Runtime.PlayerHeadSheepActorEntity;
        HeadSheepActorEntity[] rivals = Play.Runtime.OtherHeadSheepActorEntities.ToArray();
        me.transform.position = new Vector3(300, 0, 300);
        free[0].transform.position = new Vector3(-300, 0, -300);

        Meet(free[0], free[^1]);
        Assert.Equal(free.Length, freeSheep.GetEntities().Length);
        Meet(me, free[0]);
        Assert.Equal(1, me.FlockNum);
        Assert.DoesNotContain(free[0], freeSheep.GetEntities());
        free[1].IsRecycling = true;
        Meet(me, free[1]);
        Assert.Equal(1, me.FlockNum);
        Assert.Contains(free[1], freeSheep.GetEntities());
        FlockSheepActorEntity mine = Object.FindObjectsOfType<FlockSheepActorEntity>().Single(f => f.HeadSheepActorEntity == me);
        Assert.False(mine.IsRecycling);

        rivals[0].FlockNum = 1;
        Meet(me, rivals[0]);
        rivals[0].transform.position = new Vector3(-500, 0, -500);
        Assert.False(rivals[0].IsDie || Play.Runtime.IsPlayerDead);
        Meet(me, rivals[1]);
        Assert.True(rivals[1].IsDie);
        Assert.Equal((2, 1), (me.FlockNum, Play.Runtime.LocalPlayerKillCount));

        FlockSheepActorEntity theirs = rivals[2].CreateFlockSheepActorEntity(rivals[2].GetTrInfo());
        Meet(me, theirs);
        Assert.Equal((3, 0), (me.FlockNum, rivals[2].FlockNum));

        mine.transform.position = new Vector3(-300, 0, 300);
        Meet(mine, free[2]);
        Assert.Equal(4, me.FlockNum);
        rivals[3].FlockNum = 10;
        Meet(mine, rivals[3]);
        // Both followers there (mine and the one made from free[2]) join the larger flock.
        Assert.Equal((2, 12), (me.FlockNum, rivals[3].FlockNum));
        Assert.False(mine.gameObject.activeSelf);
    }
}
