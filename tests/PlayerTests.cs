/*
 * Exercises the player: running, jumping, crouching, hovering and dying on the Runner test ground.
 * It then checks that motor settings load from PlayerPrefs and save back, and that the slider
 * label formats numbers. It finishes with pause, the background blur and the inventory animation
 * flags. Runner builds the shared scene, and input comes from the JumpController and held keys.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using UnitySampleAssets.CrossPlatformInput;
using Xunit;

/// <summary>Run, jump, crouch, hover; tune the player; pause and blur.</summary>
public class PlayerTests : EngineReset
{
	/// <summary>
	/// Builds 60 units of ground centred at x 20, the player at y 0.5, its effects and a following
	/// camera. The jump button is placed at y 100, out of the way.
	/// </summary>
	static GameObject Runner(out JumpController jump)
	{
		Scenes.AddAll();
		GameObject player = null;
		JumpController button = null;
		Engine.Build(() => {
			Scenes.Block("Ground", new Vector3(20, -0.5f), new Vector2(60, 1));
			player = Scenes.Player(new Vector3(0, 0.5f));
			Scenes.PlayerEffects();
			Scenes.FollowCamera(player);
			GameObject ui = new GameObject("JumpButton", typeof(BoxCollider2D), typeof(JumpController));
			ui.transform.position = new Vector3(0, 100);
			button = ui.GetComponent<JumpController>();
		});
		jump = button;
		return player;
	}

	[Fact]
	public void PlayerRunsJumpsLandsAndDiesInATrigger()
	{
		GameObject player = Runner(out JumpController jump);
		Engine.Build(() => Scenes.Trigger("Pit", new Vector3(20, 0.5f), new Vector2(1, 2), typeof(DieTrigger)));
		PlatformerMoveMotor motor = player.GetComponent<PlatformerMoveMotor>();
		Rigidbody2D body = player.GetComponent<Rigidbody2D>();

		Run(0.4f);
		Assert.Equal(0f, body.velocity.x);
		Run(0.6f);
		// The player stands for the first 0.4 s, then runs at half of the 13 maximum speed by 1 s.
		Assert.Equal(0.5f * 13f, body.velocity.x, 3);
		Assert.True(motor.m_grounded);

		// Pressing the button's Jump state makes the player leave the ground.
		jump.SetDownState("Jump");
		Run(0.2f);
		Assert.False(motor.m_grounded);
		Assert.True(player.transform.position.y > 1.5f);
		Run(1.2f);
		Assert.True(motor.m_grounded);
		// The player lands back at y 0.5 within 1.4 s of the jump.
		Assert.Equal(0.5f, player.transform.position.y, 1);

		Run(1.6f);
		// Running into the pit trigger at x 20 deactivates the player and records a death.
		Assert.False(player.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("Deaths"));
	}

	[Fact]
	public void CrouchSlowsTheStepThatStandsUpAndHoverLiftsWhileAwarded()
	{
		GameObject player = Runner(out JumpController jump);
		Rigidbody2D body = player.GetComponent<Rigidbody2D>();
		AudioSource sound = GameObject.Find("PlayerEffects").GetComponent<AudioSource>();
		Run(1f);

		Input.Hold(KeyCode.LeftControl);
		Run(0.1f);
		Assert.True(player.GetComponent<Animator>().GetBool("Crouch"));
		Input.Release(KeyCode.LeftControl);
		Engine.Step(0.02f);
		// The first step after releasing crouch runs at 0.36 of maximum speed, and the next step
		// returns to 0.5.
		Assert.Equal(0.36f * 13f, body.velocity.x, 3);
		Engine.Step(0.02f);
		Assert.Equal(0.5f * 13f, body.velocity.x, 3);

		player.SendMessage("Hover", 2f);
		// The hover clips run in order: HoverStart on the award, HoverJump while Jump is held and
		// the player climbs, HoverEnd after landing.
		Assert.Equal("HoverStart", sound.clip.name);
		jump.SetDownState("Jump");
		Run(0.5f);
		Assert.Equal("HoverJump", sound.clip.name);
		Assert.True(player.transform.position.y > 2f);
		Assert.True(body.velocity.y > 0);
		jump.SetUpState("Jump");
		Run(2f);
		Assert.Equal("HoverEnd", sound.clip.name);
		Assert.True(player.GetComponent<PlatformerMoveMotor>().m_grounded);
	}

	[Fact]
	public void MotorSettingsComeFromPlayerPrefsAndDefaultsAreSaved()
	{
		PlayerPrefs.SetFloat("GravityScale", 3f);
		PlayerPrefs.SetFloat("JumpForce", -1f);
		PlayerPrefs.SetFloat("MaxSpeed", 20f);
		PlayerPrefs.SetInt("UseInAirControl", 1);
		GameObject player = Runner(out JumpController jump);
		PlatformerMoveMotor motor = player.GetComponent<PlatformerMoveMotor>();
		Assert.Equal(3f, player.GetComponent<Rigidbody2D>().gravityScale);
		// The invalid JumpForce of -1 is replaced with 33, while the other stored values are used
		// as given.
		Assert.Equal(33f, motor.m_jumpForce);
		Assert.Equal(20f, motor.m_maxSpeed);
		Assert.True(motor.m_useInAirControl);

		Toggle toggle = null;
		Engine.Build(() => toggle = new GameObject("AirControl", typeof(Toggle), typeof(SetToggleOnAwake)).GetComponent<Toggle>());
		// SetToggleOnAwake sets the toggle from UseInAirControl.
		Assert.True(toggle.isOn);

		motor.UpdateMaxMoveSpeed(15f);
		player.SetActive(false);
		// Deactivating the player saves the updated MaxSpeed.
		Assert.Equal(15f, PlayerPrefs.GetFloat("MaxSpeed"));
		motor.ResetToPlayerDefaults();
		// ResetToPlayerDefaults writes 6, 33, 13 and 0.
		Assert.Equal(6f, PlayerPrefs.GetFloat("GravityScale"));
		Assert.Equal(33f, PlayerPrefs.GetFloat("JumpForce"));
		Assert.Equal(13f, PlayerPrefs.GetFloat("MaxSpeed"));
		Assert.Equal(0, PlayerPrefs.GetInt("UseInAirControl"));

		ShowSliderNumber label = new GameObject("Label", typeof(Text), typeof(ShowSliderNumber)).GetComponent<ShowSliderNumber>();
		label.UpdateLabel(6f);
		Assert.Equal("Value: 6.00", label.GetComponent<Text>().text);
		label.showAsFloat = false;
		label.UpdateLabel(5.6f);
		// With showAsFloat false the label rounds, so 5.6 shows as 6; otherwise it shows two
		// decimals.
		Assert.Equal("Value: 6", label.GetComponent<Text>().text);
	}

	[Fact]
	public void PauseBlursAndStopsTimeAndTheInventoryPlaysItsAnimation()
	{
		BlurOptimized blur = null;
		Engine.Build(() => {
			blur = Scenes.MainCamera(typeof(BlurOptimized)).GetComponent<BlurOptimized>();
			blur.enabled = false;
			new GameObject("StartupScreen", typeof(StartupScreen));
		});
		StartupScreen screen = Object.FindObjectOfType<StartupScreen>();
		screen.TogglePause();
		// TogglePause stops time and enables the camera blur, and a second call undoes both.
		Assert.Equal(0f, Time.timeScale);
		Assert.True(blur.enabled);
		screen.TogglePause();
		Assert.Equal(1f, Time.timeScale);
		Assert.False(blur.enabled);

		GameObject menu = new GameObject("Menu", typeof(BlurBackgroundOnEnable));
		// BlurBackgroundOnEnable keeps the blur on only while its object is active.
		Assert.True(blur.enabled);
		menu.SetActive(false);
		Assert.False(blur.enabled);

		UIBehaviors ui = new GameObject("Canvas", typeof(Animator), typeof(UIBehaviors)).GetComponent<UIBehaviors>();
		ui.m_canvasUI = ui.GetComponent<Animator>();
		ui.ShowInventory(true);
		// ShowInventory sets PlayForward or PlayReverse on the canvas animator.
		Assert.True(ui.m_canvasUI.GetBool("PlayForward"));
		Assert.False(ui.m_canvasUI.GetBool("PlayReverse"));
		ui.ShowInventory(false);
		Assert.True(ui.m_canvasUI.GetBool("PlayReverse"));
	}
}
