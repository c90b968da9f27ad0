/*
 * Removes a sheep that another flock has taken over. Enter first asks the taker,
 * AssimilationHeadSheepActorEntity, to spawn a flock member at the sheep's transform info. It then
 * removes the sheep according to its SheepType and takes a pooled effect at its position, which a
 * 1-second timer returns to the pool. Sounds play through the AudioSource on the object tagged
 * "Audio", which Initialize finds once and keeps together with the two clips.
 */
using UnityEngine;

public class DestorySelfState : StateMachine.EntityState
{
    private SheepActorEntity _sheepActorEntity;

    private AudioSource _audioSource;

    private AudioClip assimilationClip;
    private AudioClip killClip;

    public override void Initialize(IEntity entity)
    {
        base.Initialize(entity);
        _sheepActorEntity = (SheepActorEntity)entity;
        _audioSource = GameObject.FindGameObjectWithTag("Audio").GetComponent<AudioSource>();
        assimilationClip = Resources.Load<AudioClip>("assimilation");
        killClip = Resources.Load<AudioClip>("kill");
    }

    public override void Enter()
    {
        base.Enter();
        GameObject effect = null;

        // The assimilation sound plays only when the sheep being removed is the player's own head
        // sheep.
        if (_sheepActorEntity == Singleton<RuntimeData>.Instance.PlayerHeadSheepActorEntity)
        {
            _audioSource.PlayOneShot(assimilationClip);
        }

        switch (_sheepActorEntity.SheepType)
        {
            case SheepType.FlockSheep:
                _sheepActorEntity.AssimilationHeadSheepActorEntity.CreateFlockSheepActorEntity(_sheepActorEntity.GetTrInfo());
                // The old owner's count drops here, while CreateFlockSheepActorEntity has already
                // raised the taker's count.
                _sheepActorEntity.HeadSheepActorEntity.FlockNum--;//自己数量减一
                _sheepActorEntity.Destroy();
                effect = SkinPeopleCreateSystem.EffectGoPool.Acquire(_sheepActorEntity.GetTrInfo().Pos, Quaternion.identity);
                break;
            case SheepType.FreeSheep:
                _sheepActorEntity.AssimilationHeadSheepActorEntity.CreateFlockSheepActorEntity(_sheepActorEntity.GetTrInfo());
                _sheepActorEntity.Destroy();
                effect = SkinPeopleCreateSystem.EffectGoPool.Acquire(_sheepActorEntity.GetTrInfo().Pos, Quaternion.identity);
                break;
            case SheepType.HeadSheep:

                _audioSource.PlayOneShot(killClip);

                // A head sheep is not destroyed. It is marked dead, its death is recorded under
                // its own name and the taker's name, and its machine falls back to NoneState.
                _sheepActorEntity.AssimilationHeadSheepActorEntity.CreateFlockSheepActorEntity(_sheepActorEntity.GetTrInfo());

                HeadSheepActorEntity headSheepActorEntity = _sheepActorEntity as HeadSheepActorEntity;
                headSheepActorEntity.IsDie = true;
                Singleton<RuntimeData>.Instance.RecordFlockDeath(headSheepActorEntity.SheepName, _sheepActorEntity.AssimilationHeadSheepActorEntity.SheepName);

                _sheepActorEntity.InternalEntityMachine.ChangeState<NoneState>();
                // Losing the player's head sheep sends the end-of-mode message with zero delay. An
                // AI head sheep is instead parked at (1000, 1000, 1000).
                if (headSheepActorEntity == Singleton<RuntimeData>.Instance.PlayerHeadSheepActorEntity)
                {
                    MessageDispatcher.SendMessage("BrawlModeEntityState_EndGameMode", 0.0f);
                }
                else
                {
                    _sheepActorEntity.transform.position = new Vector3(1000, 1000, 1000);
                }

                effect = SkinPeopleCreateSystem.EffectGoPool.Acquire(_sheepActorEntity.GetTrInfo().Pos, Quaternion.identity);
                break;
            default:
                break;
        }

        // The default case leaves effect null, so no release timer is started.
        if (effect!=null)
        {
            // The lambda captures this call's local effect. Each entry therefore releases its own
            // pooled instance after 1 second, even if Enter runs again in the meantime.
            MonoSingleton<Timers.TimersManager>.Instance.SetTimer(this, 1, () => { 
                SkinPeopleCreateSystem.EffectGoPool.Release(effect); 
            });
        }
    }
}
