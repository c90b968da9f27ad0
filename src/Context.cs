using System.Collections.Generic;
using StateMachine;
using Umbrace.Unity.PurePool;
using UnityEngine;

/// <summary>
/// Creates and recycles the actors of one kind from a GameObject pool; one instance per kind.
/// </summary>
public abstract class Context<TEntity, TDefine, TContext>
    where TEntity : RoleActorEntity<TDefine>
    where TContext : Context<TEntity, TDefine, TContext>, new()
{
    private static TContext _instance;

    private readonly List<TEntity> _entities = new List<TEntity>();

    /// <summary>
    /// The context of this kind, created and given its pool on first use.
    /// </summary>
    public static TContext Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new TContext();
                _instance.InitializeGoPool();
            }

            return _instance;
        }
    }

    /// <summary>
    /// The table record given to every actor of this kind.
    /// </summary>
    public TDefine ObjectData;

    /// <summary>
    /// The pool the actors' objects come from.
    /// </summary>
    public GameObjectPool GoPool;

    /// <summary>
    /// Sets ObjectData and creates GoPool.
    /// </summary>
    public abstract void InitializeGoPool();

    /// <summary>
    /// Takes an object from the pool, sets up its actor the first time, and returns the live actor.
    /// </summary>
    public TEntity CreateEntity(Vector3 position, Vector3 euler)
    {
        GameObject go = GoPool.Acquire(position, Quaternion.Euler(euler));
        TEntity entity = go.GetComponent<TEntity>();
        if (entity == null)
        {
            entity = go.AddComponent<TEntity>();
            entity.ObjectData = ObjectData;
            entity.OnCreateDataInitialize();
            entity.InternalEntityMachine = new EntityMachine(entity);
            entity.AddActorEntityStates();
            entity.InternalEntityMachine.Start();
            TEntity created = entity;
            entity.ReleaseToContext = () => Release(created);
        }

        _entities.Add(entity);
        entity.OnActorAcquire();
        return entity;
    }

    /// <summary>
    /// Returns every live actor to the pool.
    /// </summary>
    public void DestroyAllEntities()
    {
        TEntity[] entities = _entities.ToArray();
        for (int i = 0; i < entities.Length; i++)
        {
            Release(entities[i]);
        }
    }

    /// <summary>
    /// The live actors of this kind.
    /// </summary>
    public TEntity[] GetEntities()
    {
        return _entities.ToArray();
    }

    private void Release(TEntity entity)
    {
        // An actor that is not live has already gone back to the pool.
        if (!_entities.Remove(entity))
        {
            return;
        }

        entity.OnActorRelease();
        GoPool.Release(entity.gameObject);
    }
}
