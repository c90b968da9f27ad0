/*
 * Checks that the free-sheep and follower contexts reuse a pooled entity in a clean state. A free
 * sheep placed on the player is converted and recycled, and the generator then hands that same
 * object out again, enabled and roaming. A follower is taken by a rival and leaves its context.
 * The player's next flock sheep is that very object, enabled and following the player.
 */
using DataBase;
using UnityEngine;
using Xunit;

/// <summary>
/// Rule: the entity contexts hand a pooled entity out again clean (live, not recycling, enabled,
/// back in its roaming or following state).
/// </summary>
public class ContextTests
{
    [Fact]
    public void Pooled_entities_come_back_clean()
    {
        if (Isolated.Rerun(this))
        {
            return;
        }
        Play.Start();
        Play.StartRound();
        People1000Context freeSheep = Context<People1000Entity, PlayerCharacterDefine, People1000Context>.Instance;
        People1001Context followers = Context<People1001Entity, PlayerCharacterDefine, People1001Context>.Instance;
        HeadSheepActorEntity me = Play.Runtime.PlayerHeadSheepActorEntity;
        HeadSheepActorEntity rival = Play.Runtime.OtherHeadSheepActorEntities[0];
        People1000Entity sheep = freeSheep.GetEntities()[0];
        sheep.transform.position = me.transform.position;
        Play.Wait(0.15f);
        // Right after the conversion, the sheep is still an object in the recycling state, only
        // deactivated.
        Assert.True(sheep.IsRecycling);
        Assert.False(sheep.gameObject.activeSelf);
        People1001Entity follower = followers.GetEntities()[0];

        // The converted sheep sits in the pool, so the generator's next free sheep is expected to
        // be that same object rather than a new one.
        Object.FindObjectOfType<GeneratorFreeSheep>().CreateFreeSheep();
        Play.Wait(0.05f);
        Assert.Contains(sheep, freeSheep.GetEntities());
        Assert.True(sheep.gameObject.activeSelf && sheep.IsEnable && !sheep.IsRecycling);
        Assert.True(sheep.InternalEntityMachine.IsCurrentState<FindTargetPointAndMoveState>());

        // The follower is moved far off and a rival with a flock of 5 is placed on it. After the
        // meeting it is inactive, disabled and gone from the follower context.
        follower.transform.position = new Vector3(300, 0, 300);
        rival.FlockNum = 5;
        rival.transform.position = follower.transform.position;
        Play.Wait(0.15f);
        Assert.False(follower.gameObject.activeSelf || follower.IsEnable);
        Assert.DoesNotContain(follower, followers.GetEntities());

        // Assert.Same checks that the player's next flock sheep is the exact recycled follower
        // object, now re-pointed at the player as its leader.
        Assert.Same(follower, me.CreateFlockSheepActorEntity(me.GetTrInfo()));
        Play.Wait(0.05f);
        Assert.True(follower.gameObject.activeSelf && follower.IsEnable && !follower.IsRecycling);
        Assert.Same(me, follower.HeadSheepActorEntity);
        Assert.True(follower.InternalEntityMachine.IsCurrentState<FollowHeadSheepNavMeshState>());
    }
}
