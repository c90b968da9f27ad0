/*
 * Logic system whose internal machine holds the three game-flow states (main menu, brawl round and
 * brawl end) and starts at the main menu. AddSystemStates registers the states and sets the
 * initial one; Initialize and UnInitialize add nothing beyond the base behaviour.
 */
using DataBase;
using StateMachine;
using UnityEngine;

public class GameControlSystem: LogicSystemEntity
{    
    public override void AddSystemStates()
    {
        InternalEntityMachine.AddState<MainMenuEntityState>();
        InternalEntityMachine.AddState<BrawlModeEntityState>();
        InternalEntityMachine.AddState<BrawlModeEndEntityState>();
        InternalEntityMachine.SetInitialState<MainMenuEntityState>();
    }

    public override void Initialize(IEntity entity=null)
    {
        base.Initialize(entity);
    }

    public override void UnInitialize()
    {
        base.UnInitialize();
    }
}
