/*
 * Collects the game's tuning values in one static class: plain constants for animation, camera,
 * input and tower layout, Sampler objects built from Controller.GetLevelFloat plus flat number
 * lists, hex color strings, and vibration kinds for game events. The static constructor turns the
 * two hex palettes into parallel Color arrays and an id array, all sized by the normal palette.
 */
using UnityEngine;

public static class Parameters
{
	// Animations
	public const float START_GAME_ANIMATION_SPEED 				= 0.28f;
	public const float END_GAME_DEZOOM_SPEED					= 4.0f;
	public const float END_GAME_TRANSITION_SPEED				= 1.0f;
	/// <summary>
	/// Degrees per second about the vertical axis that Pivot applies every frame after a won level;
	/// the minus sign sets the direction of the turn.
	/// </summary>
	public const float END_GAME_SLOW_ROTATION_SPEED				= -10.0f;
	public const float EXPLOSION_CAMERA_SHAKE_AMPLITUDE			= 0.005f;
	public const float EXPLOSION_CAMERA_SHAKE_FREQUENCY			= 40.0f;
	public const float EXPLOSION_CAMERA_SHAKE_FADE_SPEED		= 0.02f;
	// Camera
	public const float CAMERA_OFFSET							= 3.0f;
	public const float CAMERA_END_OFFSET_MULTIPLIER				= 2.0f;
	// Levels
	public const int START_LEVEL 								= 1;
	// Swiping & Shooting
	public const float SENSITIVITY 								= 450.0f; // influences how much you need to swipe to rotate the tower
	/// <summary>
	/// Pivot moves its angle this many times the frame time of the remaining gap toward the target
	/// each frame: at 60 frames per second that is 8/60, about 13% of the gap per frame.
	/// </summary>
	public const float DRAG_SHARPEN 							= 8.0f; // higher = drag will stop faster
	public const float BALL_SIZE 								= 0.1f; // in Unity's units
	public const int EXTRA_BALLS_ON_CONTINUE					= 3;
	public const float TIME_TO_REACH_TOWER						= 0.4f;
	// Tower
	public const float EXPLODE_CHAIN_DELAY						= 0.05f;
	public static readonly Sampler EXPLODE_RADIUS_EFFECT 		= new Sampler (Controller.GetLevelFloat,
		1.0f, 0.02f, 50.0f, 0.015f
	);

	public const float TOWER_RADIUS 							= 0.45f;
	public const float NEXT_FLOOR_ROTATION_OFFSET 				= 0.5f;
	public static readonly Sampler FLOOR_HEIGHT					= new Sampler (Controller.GetLevelFloat,
		1.0f, 0.18f, 20.0f, 0.18f
	);

	public static readonly Sampler NB_OF_BLOCK_PER_FLOOR 		= new Sampler (Controller.GetLevelFloat,
		1.0f, 15.0f, 20.0f, 15.0f
	);

	/// <summary>
	/// Like the other Sampler fields, this one receives Controller.GetLevelFloat and a flat list
	/// laid out in pairs, whose first numbers rise 1, 2, 5, 6, 11, 12, 19, 20.
	/// </summary>
	public static readonly Sampler NB_OF_FLOORS 					= new Sampler (Controller.GetLevelFloat,
		1.0f, 10.0f,
		2.0f, 15.0f,
		5.0f, 15.0f,
		6.0f, 18.0f,
		11.0f, 18.0f,
		12.0f, 20.0f,
		19.0f, 20.0f,
		20.0f, 22.0f
	);

	public static readonly Sampler TOWER_FLOORS_PLAYABLE		= new Sampler (Controller.GetLevelFloat,
		1.0f, 10.0f,
		2.0f, 8.0f
	);

	public const float TIME_BEFORE_LOSE							= 3.0f;

	public static readonly Sampler START_BALL_COUNT				= new Sampler (Controller.GetLevelFloat,
		1.0f, 10.0f,
		2.0f, 15.0f,
		5.0f, 15.0f,
		6.0f, 20.0f,
		11.0f, 20.0f,
		12.0f, 22.0f,
		19.0f, 22.0f,
		20.0f, 24.0f
	);

	public static readonly Sampler TOWER_COLOR_MIN_COUNT			= new Sampler (Controller.GetLevelFloat,
		1.0f, 2.0f,
		2.0f, 3.0f,
		5.0f, 3.0f,
		6.0f, 3.0f,
		11.0f, 3.0f,
		12.0f, 4.0f,
		19.0f, 4.0f,
		20.0f, 4.0f
	);

	public static readonly Sampler TOWER_COLOR_MAX_COUNT			= new Sampler (Controller.GetLevelFloat,
		1.0f, 2.0f,
		2.0f, 3.0f,
		5.0f, 3.0f,
		6.0f, 3.0f,
		11.0f, 4.0f,
		12.0f, 4.0f,
		19.0f, 4.0f,
		20.0f, 5.0f
	);

	public static readonly Sampler CLEAN_PERCENT_TO_PASS_LEVEL		= new Sampler (Controller.GetLevelFloat,
		1.0f, 0.8f,
		2.0f, 0.88f,
		5.0f, 0.88f,
		6.0f, 0.895f,
		11.0f, 0.895f,
		12.0f, 0.905f,
		19.0f, 0.905f,
		20.0f, 0.915f
	);


	// Game Logic
	public const float COLOR_ADAPTATION_SPEED 					= 5;

	// Colors
	public const string BLOCK_LOCKED_COLOR						= "353535";
	public const string BASE_COLOR								= "353535";

	/// <summary>
	/// Set from the length of the normal palette, so the colorblind palette needs at least as many
	/// entries or the copy loop throws an IndexOutOfRangeException.
	/// </summary>
	public static readonly int BLOCK_COLOR_COUNT;

	private static readonly string[] NORMAL_BLOCK_COLORS_HEX		= {
		"F05A5A",
		"FCD92A",
		"39FDBA",
		"58A6FC",
		"F160F2",
		"8353D2",
	};

	private static readonly string[] COLORBLIND_BLOCK_COLORS_HEX		= {
		"575739",
		"EEEF33",
		"EBEBBD",
		"44449F",
		"A7A6F7",
		"A6A64B",
	};

	/// <summary>
	/// TUTORIAL_START_BALL_COLOR is a const, so using it above its declaration is fine; the array
	/// holds ids 3 and 4.
	/// </summary>
	public static readonly int[] TUTORIAL_BLOCK_COLOR_IDS		= {
		TUTORIAL_START_BALL_COLOR + 3, TUTORIAL_START_BALL_COLOR + 4
	};

	public const int TUTORIAL_START_BALL_COLOR					= 0; // index

	public static readonly int[] BLOCK_COLOR_IDS;
	public static readonly Color[] NORMAL_BLOCK_COLORS;
	public static readonly Color[] COLORBLIND_BLOCK_COLORS;

	// Game's juice
	public static readonly Vibration VIBRATION_ON_LOSE 					= Vibration.Failure;
	public static readonly Vibration VIBRATION_ON_WIN 					= Vibration.Success;
	public static readonly Vibration VIBRATION_ON_BALL_BLOCK_COLLISION	= Vibration.Light;
	public static readonly Vibration VIBRATION_ON_BALL_BLOCK_WRONG_COLLISION = Vibration.Warning;
	public static readonly Vibration VIBRATION_ON_BLOCK_EXPLODES		= Vibration.Micro;
	public static readonly Vibration VIBRATION_ON_LOCK_BLOCKS			= Vibration.Micro;
	public static readonly Vibration VIBRATION_ON_UNLOCK_BLOCKS			= Vibration.Medium;

	/// <summary>
	/// Runs once, after the field initializers. For each index i it stores i as the id and converts
	/// entry i of both hex palettes with Utility.HexToColor, so index i names the same block in all
	/// three arrays; with six entries the ids are 0 to 5.
	/// </summary>
	static Parameters()
	{
		BLOCK_COLOR_COUNT			= NORMAL_BLOCK_COLORS_HEX.Length;
		BLOCK_COLOR_IDS				= new int[BLOCK_COLOR_COUNT];
		NORMAL_BLOCK_COLORS			= new Color[BLOCK_COLOR_COUNT];
		COLORBLIND_BLOCK_COLORS		= new Color[BLOCK_COLOR_COUNT];

		for (int i = 0; i < BLOCK_COLOR_COUNT; i++)
		{
			BLOCK_COLOR_IDS[i]		= i;
			NORMAL_BLOCK_COLORS[i]	= Utility.HexToColor(NORMAL_BLOCK_COLORS_HEX[i]);
			COLORBLIND_BLOCK_COLORS[i]	= Utility.HexToColor(COLORBLIND_BLOCK_COLORS_HEX[i]);
		}
	}
}
