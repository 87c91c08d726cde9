/*
 * Covers the in-race components by building each object in the scene, calling Play, stepping time
 * with Host.Frame or Host.Run and asserting on the resulting values. Covered areas are menu
 * return, camera mode, blur and screen filters, chassis and neck motion, rider animation, auto
 * acceleration and sensitivity, slow-down zones, waypoint seeking, mirrored tracks, weather, tree
 * meshes, labels and the garage camera. Values that ease over time are checked against ranges or
 * rounded places rather than exact numbers.
 */
using System;
using System.Collections.Generic;
using RGSK;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class RaceTests : GameTest
{
	/// <summary>
	/// Two unit quaternions give the same rotation when the absolute value of their dot product is
	/// close to 1. The absolute value accepts q and -q, which encode the same rotation.
	/// </summary>
	static void Same(Quaternion a, Quaternion b)
	{
		Assert.True(Mathf.Abs(a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w) > 0.9999f);
	}

	[Fact]
	public void BackMenuRestoresTimeAndLoadsTheMenu()
	{
		InGameButtons buttons = Add<InGameButtons>("Buttons");
		Play();
		// A paused time scale goes back to 1 at once. One frame later the Menu scene is active and
		// the buttons object is destroyed, so Unity's bool conversion yields false.
		Time.timeScale = 0f;
		buttons.BackMenu();
		Assert.Equal(1f, Time.timeScale);
		Host.Frame();
		Assert.False(buttons);
		Assert.Equal("Menu", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void CameraChoiceTogglesAndIsRemembered()
	{
		PlayerCamera pc = Add<PlayerCamera>("MainCamera");
		Camera cam = pc.gameObject.AddComponent<Camera>();
		GameObject hand = Make("Hand");
		hand.tag = "SteeringHand";
		GameObject body = Make("Body");
		body.tag = "Body";
		ChangeCamera change = Add<Button>("CameraButton").gameObject.AddComponent<ChangeCamera>();
		Play();
		// Chase view hides the steering hand, shows the body and uses near clip 2.3. A tap
		// switches to first person with near clip 0.2 and the visibility swapped.
		change.Init();
		Assert.Equal(PlayerCamera.CameraMode.Chase, pc.cameraMode);
		Assert.False(hand.activeSelf);
		Assert.True(body.activeSelf);
		Assert.Equal(2.3f, cam.nearClipPlane);

		Tap(change);
		Assert.Equal(PlayerCamera.CameraMode.FirstPerson, pc.cameraMode);
		Assert.True(hand.activeSelf);
		Assert.False(body.activeSelf);
		Assert.Equal(0.2f, cam.nearClipPlane);

		// Init reapplies the remembered mode, overriding a direct set to Chase. After a re-enable
		// a tap still toggles, back to Chase.
		pc.cameraMode = PlayerCamera.CameraMode.Chase;
		change.Init();
		Assert.Equal(PlayerCamera.CameraMode.FirstPerson, pc.cameraMode);
		Assert.True(hand.activeSelf);

		change.gameObject.SetActive(false);
		change.gameObject.SetActive(true);
		Tap(change);
		Assert.Equal(PlayerCamera.CameraMode.Chase, pc.cameraMode);
	}

	[Fact]
	public void SpeedBlurRisesToMaxThenFades()
	{
		CameraFilterPack_Blur_Radial_Fast blur = Add<CameraFilterPack_Blur_Radial_Fast>("Camera");
		blur.gameObject.AddComponent<BlurManager>();
		Play();
		Car_Controller car = Add<Car_Controller>("Car");
		car.tag = "Player";
		car.currentSpeed = 100f;
		Host.Frame();
		// With the player at speed 100, OnBlur raises the intensity partway within 0.05 s and
		// holds it at 0.015 after 0.5 s. OffBlur brings it back to 0.
		BlurManager.OnBlur();
		Host.Run(0.05f);
		Assert.InRange(blur.Intensity, 0.0005f, 0.0145f);
		Host.Run(0.5f);
		Assert.Equal(0.015f, blur.Intensity);
		BlurManager.OffBlur();
		Host.Run(0.5f);
		Assert.Equal(0f, blur.Intensity);
	}

	[Fact]
	public void RadialBlurFadesInAndOut()
	{
		CameraFilterPack_Blur_Radial_Fast blur = Add<CameraFilterPack_Blur_Radial_Fast>("Camera");
		BlurController controller = blur.gameObject.AddComponent<BlurController>();
		Play();
		// BlurOn is partway at 1 s and capped at 0.125 by 3 s; BlurOff returns it to 0 within 3 s.
		controller.BlurOn();
		Host.Run(1f);
		Assert.InRange(blur.Intensity, 0.01f, 0.12f);
		Host.Run(2f);
		Assert.Equal(0.125f, blur.Intensity);
		controller.BlurOff();
		Host.Run(3f);
		Assert.Equal(0f, blur.Intensity);
	}

	[Fact]
	public void BloodFilterBlitsWithItsShaderAndValues()
	{
		Camera cam = Add<Camera>("Camera");
		CameraFilterPack_AAA_Blood blood = cam.gameObject.AddComponent<CameraFilterPack_AAA_Blood>();
		blood.Broken_Small = 5f;
		blood.LightReflect = 0.003f;
		cam.targetTexture = new RenderTexture();
		Play();
		// Rendering blits with the AAA_Blood shader: LightReflect lands in _Value, Broken_Small in
		// _Value2, and _Value5 reads 1.
		cam.Render();
		Material material = cam.targetTexture.blitMaterial;
		Assert.Equal("CameraFilterPack/AAA_Blood", material.shader.name);
		Assert.Equal(0.003f, material.GetFloat("_Value"));
		Assert.Equal(5f, material.GetFloat("_Value2"));
		Assert.Equal(1f, material.GetFloat("_Value5"));
	}

	[Fact]
	public void TvDistortionSpikesAfterItsWaitThenEasesBack()
	{
		CameraFilterPack_TV_Distorted filter = Add<CameraFilterPack_TV_Distorted>("Camera");
		filter.Distortion = 0.05f;
		filter.gameObject.AddComponent<RandomDistortion>();
		Play();
		// Distortion holds at 0.05 for 4.9 s. The loop then runs up to 1050 frames and stops once
		// a spike above 0.0501 has been seen and the value has come back below it.
		Host.Run(4.9f);
		Assert.Equal(0.05f, filter.Distortion);
		float peak = 0f;
		for (int i = 0; i < 1050 && (peak <= 0.0501f || filter.Distortion > 0.0501f); i++)
		{
			Host.Frame();
			peak = Math.Max(peak, filter.Distortion);
		}
		// The spike must be at most 3, and the value must settle to 0.05 to three places.
		Assert.InRange(peak, 0.0501f, 3f);
		Assert.Equal(0.05f, filter.Distortion, 3);
	}

	[Fact]
	public void ChassisShakesNeckTurnsWithinLimitsAndWheelRotationIsCopied()
	{
		Car_Controller car = scene.AddComponent<Car_Controller>();
		car.currentSpeed = 20f;
		car.FL_WheelCollider = Add<WheelCollider>("WheelFL");
		car.FL_WheelCollider.steerAngle = 40f;
		Add<RaceManager>("Race");
		Add<PlayerCamera>("MainCamera");
		Transform chassis = Add<ChasixShake>("Chassis").transform;
		Transform neck = Add<TurnNeck>("Neck").transform;
		GameObject wheel = Make("Wheel");
		wheel.transform.eulerAngles = new Vector3(15f, 30f, 20f);
		CopyRotation copy = Add<CopyRotation>("WheelMesh");
		copy.wheel = wheel;
		Play();
		Host.Run(0.2f);
		// After 0.2 s the chassis has risen by 0.001 to 0.0125 and the neck turns 25 degrees for a
		// 40-degree steer. The wheel mesh copies the wheel's y and z angles, with x fixed at -90.
		Assert.InRange(chassis.localPosition.y, 0.001f, 0.0125f);
		Assert.Equal(25f, neck.localEulerAngles.y, 2);
		Same(Quaternion.Euler(-90f, 30f, 20f), copy.transform.rotation);

		// Steering -40 turns the neck to -25, which eulerAngles reports as 335.
		car.FL_WheelCollider.steerAngle = -40f;
		Host.Frame();
		Assert.Equal(335f, neck.localEulerAngles.y, 2);
	}

	[Fact]
	public void RiderAnimationsFollowTheBike()
	{
		Motorbike_Controller bike = Add<Motorbike_Controller>("Bike");
		Animator anim = bike.gameObject.AddComponent<Animator>();
		bike.gameObject.AddComponent<AnimationManager>().anim = anim;
		Play();
		// Left steer sets TiltLeft. Right steer clears it and sets TiltRight, reverse input sets
		// Reversing, and speed 150 sets EndStateRev and HighSpeed.
		bike.steerInput = -1f;
		Host.Frame();
		Assert.True(anim.GetBool("TiltLeft"));
		bike.steerInput = 1f;
		bike.reverseInput = true;
		Host.Frame();
		Assert.False(anim.GetBool("TiltLeft"));
		Assert.True(anim.GetBool("TiltRight"));
		Assert.True(anim.GetBool("Reversing"));
		bike.reverseInput = false;
		bike.currentSpeed = 150f;
		Host.Frame();
		Assert.True(anim.GetBool("EndStateRev"));
		Assert.True(anim.GetBool("HighSpeed"));
	}

	[Fact]
	public void AutoAccelerationSpawnsAndPauseSavesSensitivity()
	{
		Car_Controller car = Add<Car_Controller>("Player");
		car.tag = "Player";
		car.sensitivityFactor = 0.7f;
		PlayerControl control = car.gameObject.AddComponent<PlayerControl>();
		car.gameObject.AddComponent<AuxAutoAcceleration>();
		Add<RaceManager>("Race");
		Slider slider = Add<Slider>("Sensitivity");
		slider.gameObject.AddComponent<SensitivityController>();
		int spawned = 0;
		// Counts VehicleSpawned during Play only; the handler comes off again so the static event
		// keeps no hold on this test.
		AuxAutoAcceleration.RaceHandler count = () => spawned++;
		AuxAutoAcceleration.VehicleSpawned += count;
		Play();
		AuxAutoAcceleration.VehicleSpawned -= count;
		// Auto acceleration is on, the event fired once, and the slider starts at the car's 0.7.
		Assert.True(control.autoAcceleration);
		Assert.Equal(1, spawned);
		Assert.Equal(0.7f, slider.value);

		// Pausing copies the slider's 1.4 into the car and writes "1.4" to the Sensitivity file.
		slider.value = 1.4f;
		RaceManager.instance.PauseRace();
		Assert.Equal(1.4f, car.sensitivityFactor);
		Assert.Equal("1.4", SerializationManager.ReadFileString("Sensitivity", null));
	}

	[Fact]
	public void SlowDownZoneBrakesAboveItsLimitUntilLeft()
	{
		Car_Controller car = scene.AddComponent<Car_Controller>();
		car.topSpeed = 200f;
		car.currentSpeed = 150f;
		GameObject sensor = Make("Sensor");
		sensor.AddComponent<ReduceSpeedArea>();
		Collider zone = Add<Collider>("Zone");
		zone.gameObject.AddComponent<ReduceArea>();
		Play();
		// Inside the zone the car brakes only above its limit: at 150 of 200 brakeInput is 0, at
		// 180 it is 1. After leaving the zone it stays 0 even at 180.
		sensor.SendMessage("OnTriggerEnter", zone);
		Host.Frame();
		Assert.Equal(0f, car.brakeInput);
		car.currentSpeed = 180f;
		Host.Frame();
		Assert.Equal(1f, car.brakeInput);

		car.brakeInput = 0f;
		sensor.SendMessage("OnTriggerExit", zone);
		Host.Frame();
		Assert.Equal(0f, car.brakeInput);
	}

	[Fact]
	public void SeekerTurnsAnOffCourseCarButNotOneOnCourseAcrossZero()
	{
		// Builds a seeker marked as off course, facing the given yaw, with a single path node.
		Transform Car(float yaw, Vector3 node)
		{
			WaypointSeeker seeker = Add<WaypointSeeker>("Car" + yaw);
			seeker.isOut = true;
			seeker.transform.eulerAngles = new Vector3(0f, yaw, 0f);
			Transform point = Make("Node" + yaw).transform;
			point.position = node;
			seeker.gameObject.AddComponent<Statistics>().path.Add(point);
			return seeker.transform;
		}
		// The first car faces 90 with its node straight ahead on +z, and must turn to within 50
		// degrees of 0 in a second. The second faces 350 with its node about 20 degrees away
		// across 0, and must stay at 350.
		Transform off = Car(90f, new Vector3(0f, 0f, 100f));
		Transform on = Car(350f, new Vector3(17.4f, 0f, 98.5f));
		Add<RaceManager>("Race").raceStarted = true;
		Play();
		Host.Run(1f);
		Assert.InRange(Mathf.DeltaAngle(0f, off.eulerAngles.y), -50f, 50f);
		Assert.Equal(350f, on.eulerAngles.y, 2);
	}

	[Fact]
	public void MirrorStageUsesTheMirroredTrack()
	{
		MirrorSetter mirror = Add<MirrorSetter>("Mirror");
		mirror.pathContainer = Make("Path").transform;
		mirror.spawnContainer = Make("Spawn").transform;
		mirror.lineasSalidaContainer = Make("Lines");
		mirror.pathMirrorContainer = Make("PathMirror", null, false).transform;
		mirror.spawnMirrorContainer = Make("SpawnMirror", null, false).transform;
		mirror.lineasSalidaMirrorContainer = Make("LinesMirror", null, false);
		Add<RaceManager>("Race");
		Play();
		// For stages[2], Init points RaceManager at the mirror path and spawn containers and swaps
		// the start lines. For stages[0] it restores the normal set.
		StageManager.currentStage = GuiManager.stages[2];
		mirror.Init();
		Assert.Same(mirror.pathMirrorContainer, RaceManager.instance.pathContainer);
		Assert.Same(mirror.spawnMirrorContainer, RaceManager.instance.spawnpointContainer);
		Assert.True(mirror.spawnMirrorContainer.gameObject.activeSelf);
		Assert.False(mirror.pathContainer.gameObject.activeSelf);
		Assert.False(mirror.lineasSalidaContainer.activeSelf);
		Assert.True(mirror.lineasSalidaMirrorContainer.activeSelf);

		StageManager.currentStage = GuiManager.stages[0];
		mirror.Init();
		Assert.True(mirror.pathContainer.gameObject.activeSelf);
		Assert.True(mirror.lineasSalidaContainer.activeSelf);
		Assert.False(mirror.pathMirrorContainer.gameObject.activeSelf);
		Assert.False(mirror.lineasSalidaMirrorContainer.activeSelf);
	}

	[Fact]
	public void WeatherComesOnlyAsOftenAsItsProbability()
	{
		RenderSettings.skybox = null;
		List<ParticleSystem> fx = new List<ParticleSystem> { Add<ParticleSystem>("Rain", null, false), Add<ParticleSystem>("Snow", null, false) };
		WeatherManager weather = Add<WeatherManager>("Weather");
		weather.weatherFx = fx;
		weather.skyboxes = new List<Material> { new Material(null), new Material(null) };
		weather.ambientColor = new List<Color> { Color.grey, Color.red };
		Play();
		// With the probability left at its initial value, 1000 re-enables never activate an effect
		// or set a skybox.
		for (int i = 0; i < 1000; i++)
		{
			weather.gameObject.SetActive(false);
			weather.gameObject.SetActive(true);
		}
		Assert.DoesNotContain(fx, f => f.gameObject.activeSelf);
		Assert.Null(RenderSettings.skybox);

		// At 100, exactly one effect is active and looping, and the skybox and ambient colour at
		// its index are used with flat ambient mode.
		weather.weatherFxProbability = 100;
		weather.gameObject.SetActive(false);
		weather.gameObject.SetActive(true);
		ParticleSystem on = Assert.Single(fx, f => f.gameObject.activeSelf);
		int index = fx.IndexOf(on);
		Assert.True(on.main.loop);
		Assert.Same(weather.skyboxes[index], RenderSettings.skybox);
		Assert.Equal(weather.ambientColor[index], RenderSettings.ambientLight);
		Assert.Equal(UnityEngine.Rendering.AmbientMode.Flat, RenderSettings.ambientMode);
	}

	[Fact]
	public void TreesGetOneOfTheFirstFourMeshesOnce()
	{
		TreesAsigner asigner = Add<TreesAsigner>("Trees");
		// Six trees and five meshes are given. After Play, assign is cleared and every tree holds
		// one of meshes 0 to 3.
		asigner.trees = AddMany<MeshFilter>("Tree", 6).ToArray();
		asigner.treesMesh = new[] { new Mesh(), new Mesh(), new Mesh(), new Mesh(), new Mesh() };
		asigner.assign = true;
		Play();
		Assert.False(asigner.assign);
		Assert.All(asigner.trees, t => Assert.InRange(Array.IndexOf(asigner.treesMesh, t.mesh), 0, 3));
	}

	[Fact]
	public void RaceLabelsShowTrackNameAndLiftRacerNames()
	{
		// The CircuitName label shows the TrackName pref. The racer name clone moves from y 7 to y
		// 2, keeping x and z.
		PlayerPrefs.SetString("TrackName", "Harbor Mirror");
		Text circuit = Add<Text>("CircuitName");
		circuit.gameObject.AddComponent<UIAux>();
		UIAux racer = Add<UIAux>("RacerNameV3 (Clone)");
		racer.transform.position = new Vector3(3f, 7f, 1f);
		Play();
		Assert.Equal("Harbor Mirror", circuit.text);
		Assert.Equal("(3, 2, 1)", racer.transform.position.ToString());
	}

	[Fact]
	public void GarageCameraTurnsTheShortWayAcrossZero()
	{
		GarageCamManager manager = Add<GarageCamManager>("GarageCam");
		manager.cam = Make("Camera").transform;
		// Turning from 350 to 10 must pass near 0 at 0.5 s rather than sweep 340 degrees the other
		// way, and must reach 10 by 1.5 s.
		manager.cam.eulerAngles = new Vector3(0f, 350f, 0f);
		manager.garagePoint = Make("GaragePoint").transform;
		manager.garagePoint.position = new Vector3(10f, 0f, 0f);
		manager.garagePoint.eulerAngles = new Vector3(0f, 10f, 0f);
		manager.speed = 10f;
		Play();
		manager.SetGarageCam();
		Host.Run(0.5f);
		Assert.InRange(Mathf.DeltaAngle(0f, manager.cam.eulerAngles.y), -3f, 3f);
		Host.Run(1f);
		Assert.Equal(10f, manager.cam.eulerAngles.y, 2);
	}
}
