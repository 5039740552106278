/*
 * Drives one enemy through an EnemyMotor, using a TargetViewer to see its target. Start waits for
 * the motor to become active, records that spot as home and starts moving. Update then runs a
 * small state machine: on deactivation it stops and targets home, and on reactivation it restarts.
 * While active, it either waits out a timed retreat, or chases the visible target, jumping or
 * retreating by distance, or halts in place when the target is lost.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class GhostBehaviour : MonoBehaviour
{
	public float itsJumpDistance;

	public float itsJumpAngle;

	private Transform itsTransform;

	private EnemyMotor itsEnemyMotor;

	private TargetViewer itsTargetViewer;

	private Vector3 itsHomePosition;

	private bool isCharacterActive;

	private bool isTargetInSight;

	private bool isHomeTaken;

	/// <summary>
	/// A value of -1 means no retreat is running; a positive value is the Time.time at which the
	/// retreat ends.
	/// </summary>
	private float itsGoawayTime;

	public virtual void Awake()
	{
		itsTransform = transform;
		itsEnemyMotor = GetComponent<EnemyMotor>();
		itsTargetViewer = GetComponent<TargetViewer>();
		isCharacterActive = false;
		isTargetInSight = false;
		itsGoawayTime = -1f;
	}

	public virtual IEnumerator Start()
	{
		while (!itsEnemyMotor.IsActive())
		{
			yield return new WaitForSeconds(0.1f);
		}
		itsHomePosition = itsTransform.position;
		isHomeTaken = true;
		// Home is recorded once, here, and isHomeTaken guards the restart branch in Update against
		// running before it is set.
		itsEnemyMotor.SetMoveTarget(itsHomePosition);
		itsEnemyMotor.CommandStart();
		isCharacterActive = true;
	}

	public virtual void Update()
	{
		if (!isCharacterActive || !itsEnemyMotor.IsActive())
		{
			if (isCharacterActive)
			{
				itsEnemyMotor.CommandStop();
				itsEnemyMotor.SetMoveTarget(itsHomePosition);
				itsEnemyMotor.CommandAway(false);
				isCharacterActive = false;
				isTargetInSight = false;
				itsGoawayTime = -1f;
			}
			// Once the motor is active again, it walks home and takes up the chase.
			else if (isHomeTaken && itsEnemyMotor.IsActive())
			{
				itsEnemyMotor.CommandStart();
				isCharacterActive = true;
			}
		}
		else if (0f < itsGoawayTime)
		{
			if (!(itsGoawayTime >= Time.time))
			{
				itsEnemyMotor.CommandAway(false);
				itsGoawayTime = -1f;
			}
		}
		else if (itsTargetViewer.IsTargetInSight())
		{
			if (!isTargetInSight)
			{
				isTargetInSight = true;
			}
			Vector3 thePosition = itsTargetViewer.GetTargetPosition();
			itsEnemyMotor.SetMoveTarget(thePosition);
			Vector2 theDirection = itsTargetViewer.GetTargetDirection();
			// A jump needs the target within itsJumpAngle of straight up and below y = 1; with
			// itsJumpDistance 4, a distance of 3 jumps and a distance of 1 retreats for three
			// seconds.
			if (!(Vector2.Angle(theDirection, Vector2.up) >= itsJumpAngle) && !(thePosition.y >= 1f))
			{
				float theDistance = theDirection.magnitude;
				if (!(theDistance >= itsJumpDistance))
				{
					if (!(1.2f >= theDistance))
					{
						itsEnemyMotor.CommandJump();
					}
					else
					{
						GoAway(3f);
					}
				}
			}
		}
		else if (isTargetInSight)
		{
			isTargetInSight = false;
			// Targeting its own position stops the chase where it is.
			itsEnemyMotor.SetMoveTarget(itsTransform.position);
		}
	}

	private void GoAway(float theTime)
	{
		itsGoawayTime = Time.time + theTime;
		itsEnemyMotor.CommandAway(true);
	}
}
