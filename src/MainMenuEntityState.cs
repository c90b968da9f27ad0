/*
 * Main menu state for an entity state machine. Entering it listens for the mode-start message,
 * shows the main menu, asks for the player character with the current skin id, and on the first
 * entry also opens the level task tab. That message switches to the brawl mode state. Exit removes
 * the listener that Enter adds, so the two must stay paired.
 */
using UnityEngine;

public class MainMenuEntityState : StateMachine.EntityState
{
	
	private GameObject AiPoint;
	/// <summary>
	/// Initialize sets this back to true, so the task tab opens once per initialization rather than
	/// on every Enter.
	/// </summary>
	private bool isFirst = true;
	public MainMenuEntityState()
	{

	}

	public override void Initialize(IEntity entity)
	{
		base.Initialize(entity);
        isFirst = true;
	}

	public override void Enter()
	{
		Debug.Log("#MainMenuEntityState#Entering MainMenu State...");
		RegisterEvents();
		UIManager.Instance.ShowUIForms(UIType.MainMenu);
		InitializePlayer();
		if (isFirst)
		{
			isFirst = false;
			UIManager.Instance.ShowUIForms(UIType.TabTask_Level);
		}

	}

	private void RegisterEvents()
	{
		MessageDispatcher.AddListener("MainMenuState_EnterSelectedGameMode", StartSelectedGameMode);
	}

	private void UnRegisterEvents()
	{
		MessageDispatcher.RemoveListener("MainMenuState_EnterSelectedGameMode", StartSelectedGameMode);
	}

	private void InitializePlayer()
	{
		// Send Message to PeopleCrateSystem: Spawn the Player Character with the current skin.
		MessageDispatcher.SendMessage(this, "SkinPeopleCrateSystem_SelectPlayerRole", GameKernel.GetDataCenter().SkinData.CurSkinId, 0f);

	}

    /// <summary>
    /// The message content is ignored. Any message on this key switches to BrawlModeEntityState.
    /// </summary>
    private void StartSelectedGameMode(IMessage message)
    {
		
		// Set to the Default Game Mode State.
		Machine.ChangeState<BrawlModeEntityState>();

	}

	public override void OnFixedUpdate()
	{
		base.OnFixedUpdate();
	}
	public override void OnUpdate()
	{
		base.OnUpdate();
	}

	public override void OnLateUpdate()
	{
		base.OnLateUpdate();
	}

	public override void Exit()
	{
		UnRegisterEvents();
	}

}
