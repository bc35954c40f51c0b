/*
 * Moves and turns the tower's pivot in response to the level flow and to input. PlayStartAnimation
 * drives a spin and a rise through OnAnimation. After OnReadyToStart sets ready, Update eases the
 * height toward Tower.GetLimit() and the angle toward targetAngle, which OnDrag changes. A press
 * with no drag becomes a shot through Shooter. After a win the pivot spins slowly, and the drag
 * demo overrides both.
 */
using UnityEngine;

public sealed class Pivot : Singleton<Pivot> {
	Animatronic.Value startAnimation;
	float targetHeight;
	float spinAngle;

	bool ready = false;
	float currentAngle = 0.0f;
	float targetAngle = 0.0f;

	bool wantsPivot = false;
	float lastPointerPosition;
	bool endGameRotate = false;
	bool dragDemo = false;
	float dragTime;

	protected override void Awake ()
	{
		base.Awake ();
		startAnimation = new Animatronic.Value(Parameters.START_GAME_ANIMATION_SPEED, Animatronic.Value.LerpType.EaseInOut, OnAnimation);
	}

	protected override void OnRefresh(Level level)
	{
		transform.eulerAngles = new Vector3 (0.0f, 0.0f, 0.0f);
		transform.position = new Vector3 (0.0f, 0.0f, 0.0f);
		currentAngle = 0.0f;
		targetAngle = 0.0f;
		ready = false;
		endGameRotate = false;
	}

	protected override void OnReadyToStart()
	{
		ready = true;
	}

	protected override void OnLevelEnded(bool won)
	{
		if (won)
		{
			endGameRotate = true;
		}
	}

	public void PlayStartAnimation(float y, int spinCount)
	{
		targetHeight = y;
		// These are negative full turns: a spinCount of 2 gives -720 degrees, which is reached
		// together with targetHeight when OnAnimation receives a value of 1.
		spinAngle = spinCount * -360.0f;
		startAnimation.PlayForward();
	}

	void OnAnimation(float value)
	{
		transform.eulerAngles = new Vector3(0.0f, spinAngle * value, 0.0f);
		transform.position = new Vector3(0.0f, targetHeight * value, 0.0f);
	}

	void Update ()
	{
		if (ready)
		{
			// Each frame closes 10 times the frame time of the gap to Tower.GetLimit(), about 17%
			// of the gap at 60 frames per second.
			transform.position = new Vector3(0.0f, transform.position.y + (Tower.GetLimit() - transform.position.y) * 10.0f * Time.deltaTime, 0.0f);
		}

		if(dragDemo)
		{
			// This is a four-second loop. Phases 0–1 and 3–4 hold at 20 degrees. Between them,
			// time runs from 0 to 2, so the cosine swings from 20 to -20 and back; phase 2 gives
			// cos(pi) = -1.
			float time = (Time.time - dragTime) % 4;

			if (time >= 3.0f || time <= 1.0f)
			{
				time = 0.0f;
			}
			else
			{
				time -= 1.0f;
			}
			targetAngle = Mathf.Cos (time * Mathf.PI) * 20.0f;
			// Keeping currentAngle in step lets the eased rotation resume from here without a jump
			// once the demo stops.
			currentAngle = targetAngle;
			transform.eulerAngles = new Vector3(0.0f, currentAngle, 0.0f);
		}
		else if (endGameRotate)
		{
			transform.Rotate(new Vector3(0.0f, Parameters.END_GAME_SLOW_ROTATION_SPEED * Time.deltaTime, 0.0f));
		}
		else if (ready)
		{
			currentAngle += (targetAngle - currentAngle) * Parameters.DRAG_SHARPEN * Time.deltaTime;
			transform.eulerAngles = new Vector3(0.0f, currentAngle, 0.0f);
		}
	}

	protected override void OnDrag(Vector2 pointerPosition)
	{
		if (!ready || endGameRotate)
		{
			return;
		}

		// The first drag event of a press only records the pointer x, so no step is measured from
		// an earlier press. Later events add diff * 450 / Screen.width degrees, so 100 pixels on a
		// 1080-wide screen gives about 41.7 degrees.
		if (wantsPivot)
		{
			float diff = Input.mousePosition.x - lastPointerPosition;
			targetAngle += diff * Parameters.SENSITIVITY / Screen.width;
		}
		else
		{
			wantsPivot = true;
		}

		lastPointerPosition = Input.mousePosition.x;
	}

	public void DemonstrateDrag()
	{
		dragDemo = true;
		dragTime = Time.time;
	}

	public void StopDemonstrateDrag()
	{
		dragDemo = false;
	}

	protected override void OnTap(Vector2 pointerPosition)
	{
		if (!ready)
		{
			return;
		}

		Shooter.i.AnticipateShoot ();
	}

	protected override void OnRelease(Vector2 pointerPosition)
	{
		if (!ready)
		{
			return;
		}
		// A release that ends a drag only clears the flag; a press that never dragged fires a
		// shot.
		if (wantsPivot)
		{
			wantsPivot = false;
		}
		else
		{
			Shooter.i.Shoot ();
		}
	}
}
