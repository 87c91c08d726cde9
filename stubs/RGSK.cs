// Stand-in for the RGSK racing kit: the race itself is the kit's and is not rebuilt. Its components
// hold the values the game's scripts read and set; Motorbike_Controller raises its rider events from
// its own inputs, and RaceManager raises OnPause when the race is paused.
using System.Collections.Generic;
using UnityEngine;

namespace RGSK
{
	/// <summary>
	/// These fields only hold values; nothing here moves a car, unlike the kit's controller, which
	/// drives it.
	/// </summary>
	public class Car_Controller : MonoBehaviour
	{
		public float currentSpeed;
		public float topSpeed;
		public float brakeInput;
		public float sensitivityFactor;
		public float boost;
		public float brakeForce;
		public WheelCollider FL_WheelCollider;
	}

	public class Motorbike_Controller : MonoBehaviour
	{
		public delegate void EventHandler();
		public event EventHandler OnTiltLeft;
		public event EventHandler OnEndTiltLeft;
		public event EventHandler OnTiltRight;
		public event EventHandler OnEndTiltRight;
		public event EventHandler OnReversing;
		public event EventHandler OnEndReversing;
		public event EventHandler OnHighSpeed;
		public event EventHandler OnEndHighSpeed;

		public float steerInput;
		public float currentSpeed;
		public bool reverseInput;
		public float highSpeed = 100f;

		bool tiltingLeft;
		bool tiltingRight;
		bool reversing;
		bool fast;

		void Update()
		{
			Raise(ref tiltingLeft, steerInput < 0, OnTiltLeft, OnEndTiltLeft);
			Raise(ref tiltingRight, steerInput > 0, OnTiltRight, OnEndTiltRight);
			Raise(ref reversing, reverseInput, OnReversing, OnEndReversing);
			Raise(ref fast, currentSpeed >= highSpeed, OnHighSpeed, OnEndHighSpeed);
		}

		static void Raise(ref bool state, bool now, EventHandler begin, EventHandler end)
		{
			if (state == now)
				return;
			state = now;
			(now ? begin : end)?.Invoke();
		}
	}

	public class PlayerControl : MonoBehaviour
	{
		public bool autoAcceleration;
	}

	public class PlayerCamera : MonoBehaviour
	{
		public enum CameraMode { Chase, FirstPerson }

		public CameraMode cameraMode;
	}

	public class RaceManager : MonoBehaviour
	{
		public enum RaceState { StartingGrid, Racing, Paused, Complete }

		public delegate void EventHandler();
		public static event EventHandler OnPause;

		public static RaceManager instance;

		public RaceState _raceState;
		public bool raceStarted;
		public bool raceCompleted;
		public Transform pathContainer;
		public Transform spawnpointContainer;

		void Awake()
		{
			instance = this;
		}

		public void PauseRace()
		{
			_raceState = RaceState.Paused;
			OnPause?.Invoke();
		}
	}

	public class Statistics : MonoBehaviour
	{
		public List<Transform> path = new List<Transform>();
		public int currentNodeNumber;
	}
}
