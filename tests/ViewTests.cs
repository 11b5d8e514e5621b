/*
 * Checks the camera scripts, the police lights, the UI viewport, the path nodes and a gizmo by
 * running engine frames with set axes and positions. It then asserts on the resulting transforms,
 * fields of view, enabled flags and node lists.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ViewTests : EngineTest
{
	static void AssertFaces(Transform camera, Vector3 target)
	{
		// A dot product above 0.999 keeps the angle between the camera's forward axis and the
		// direction to the target under about 2.6 degrees.
		Assert.True(Vector3.Dot(camera.forward, (target - camera.position).normalized) > 0.999f);
	}

	[Fact]
	public void FreeCameraLooksAtTheTargetMovesWithTheAxesZoomsAndRestoresItsFov()
	{
		GameObject target = Make("Car", 5, 0, 20);
		target.AddComponent<Rigidbody>();
		Camera camera = Make("FreeCamera").AddComponent<Camera>();
		CamSmoothLookAt look = camera.gameObject.AddComponent<CamSmoothLookAt>();
		look.target = target.transform;
		Input.SetAxis("Sideways", 1);
		Input.SetAxis("Upwards", 1);
		// Scrolling in for two seconds narrows the view to its 10-degree limit.
		Input.SetAxis("Mouse ScrollWheel", 1);
		Run(2);
		Assert.True(camera.transform.position.x > 1 && camera.transform.position.y > 1);
		Assert.Equal(10, camera.fieldOfView, 1);
		Input.SetAxis("Sideways", 0);
		Input.SetAxis("Upwards", 0);
		Input.SetAxis("Forwards", 1);
		// Scrolling out hard widens the view to 60 degrees, where it stops while maxFov is 60.
		Input.SetAxis("Mouse ScrollWheel", -10);
		float z = camera.transform.position.z;
		Run(3);
		Assert.True(camera.transform.position.z > z + 1);
		AssertFaces(camera.transform, target.transform.position);
		Assert.Equal(60, camera.fieldOfView, 1);

		look.maxFov = 80;
		Run(0.1f);
		look.enabled = false;
		// With maxFov raised to 80 the view starts to widen, and disabling the script puts it back
		// at 60.
		Assert.Equal(60, camera.fieldOfView);
	}

	[Fact]
	public void ChaseCameraSitsAboveAndBehindItsPositionFacingTheTarget()
	{
		GameObject car = Make("Car", 0, 0, 50);
		GameObject camera = Make("Camera", 30, 10, 0);
		CamSmoothLookAtFromPos chase = camera.AddComponent<CamSmoothLookAtFromPos>();
		chase.pos = chase.target = car.transform;
		Run(3);
		Transform view = camera.transform;
		// After three seconds the camera rests two units up and ten units back along its own view
		// from the car, and it faces the car.
		Assert.Equal(car.transform.position + Vector3.up * 2 + view.forward * -10, view.position);
		AssertFaces(view, car.transform.position);
	}

	[Fact]
	public void CarCamerasStartOffThenCycleAndFollowShowFixedCams()
	{
		CarCameras cameras = Make("Car").AddComponent<CarCameras>();
		cameras.FixedCameras = new[] { Make("Fixed0").AddComponent<Camera>(), Make("Fixed1").AddComponent<Camera>() };
		cameras.MirrorLeft = Make("MirrorLeft").AddComponent<Camera>();
		cameras.MirrorRear = Make("MirrorRear").AddComponent<Camera>();
		GameObject driver = Make("DriverFront");
		driver.transform.rotation = Quaternion.Euler(10, 20, 0);
		driver.AddComponent<CamFreeView>();
		cameras.DriverFront = driver.transform;
		Engine.Frame(0.02f);
		Assert.False(cameras.FixedCameras[0].enabled || cameras.FixedCameras[1].enabled);
		Assert.False(cameras.MirrorLeft.enabled || cameras.MirrorRear.enabled || driver.GetComponent<CamFreeView>().enabled);
		// getDriverViewAngles gives the driver view's Euler angles, 10 and 20 degrees as set.
		Assert.Equal(10, cameras.getDriverViewAngles().x, 3);
		Assert.Equal(20, cameras.getDriverViewAngles().y, 3);

		cameras.showFixedCams = true;
		Engine.Frame(0.02f);
		// Turning showFixedCams on enables camera 0 when startupFixedCam is left unset.
		Assert.True(cameras.FixedCameras[0].enabled);
		cameras.Next();
		Assert.True(cameras.FixedCameras[1].enabled && !cameras.FixedCameras[0].enabled);
		cameras.showFixedCams = false;
		Engine.Frame(0.02f);
		Assert.False(cameras.FixedCameras[1].enabled);
	}

	[Fact]
	public void NextStepsToNoCameraAfterTheLastThenBackToTheFirst()
	{
		CarCameras cameras = Make("Car").AddComponent<CarCameras>();
		cameras.FixedCameras = new[] { Make("Fixed0").AddComponent<Camera>(), Make("Fixed1").AddComponent<Camera>() };
		cameras.showFixedCams = true;
		cameras.startupFixedCam = 1;
		Engine.Frame(0.02f);
		cameras.Next();
		Engine.Frame(0.02f);
		// From the last camera, index 1, Next leaves no fixed camera enabled, and the following
		// Next starts again at the first, so two cameras give three steps.
		Assert.False(cameras.FixedCameras[0].enabled || cameras.FixedCameras[1].enabled);
		cameras.Next();
		Assert.True(cameras.FixedCameras[0].enabled);
	}

	[Fact]
	public void PoliceLightsSpinAndFlashInTurn()
	{
		PoliceLights lights = Make("Police").AddComponent<PoliceLights>();
		lights.speed = 40;
		lights.light1 = Make("Light1");
		lights.light2 = Make("Light2");
		lights.flash = Make("Flash");
		lights.flash1 = Make("Flash1");
		Light flash = lights.flash.AddComponent<Light>(), flash1 = lights.flash1.AddComponent<Light>();
		// Frames of 0.25 second switch the two flash lights in turn, starting with flash1.
		Engine.Frame(0.25f);
		Assert.True(!flash.enabled && flash1.enabled);
		Engine.Frame(0.25f);
		Assert.True(flash.enabled && !flash1.enabled);
		Engine.Frame(0.25f);
		Assert.True(!flash.enabled && flash1.enabled);
		// At speed 40, three frames of 0.25 second turn both lights by 40 × 0.75 = 30 degrees
		// about y.
		Assert.Equal(30, lights.light1.transform.rotation.eulerAngles.y, 3);
		Assert.Equal(30, lights.light2.transform.rotation.eulerAngles.y, 3);
	}

	[Fact]
	public void ViewportFollowsTheCornersAsTheSourceCameraSeesThem()
	{
		Screen.width = 800;
		Screen.height = 600;
		GameObject source = Make("Main Camera");
		source.tag = "MainCamera";
		source.AddComponent<Camera>();
		UIViewport viewport = Make("UICamera").AddComponent<UIViewport>();
		// The numbers assume a 60-degree vertical field of view: half the view's height at depth
		// 10 is 10 × tan 30°, about 5.77. Corners at half that height, and at 4/3 of it across for
		// an 800 by 600 screen, mark out the middle half of the screen.
		float y = 10 * (float)Math.Tan(Math.PI / 6) / 2, x = y * 4 / 3;
		viewport.topLeft = Make("TopLeft", -x, y, 10).transform;
		viewport.bottomRight = Make("BottomRight", x, -y, 10).transform;
		Engine.Frame(0.02f);
		Rect rect = viewport.camera.rect;
		Assert.Equal(new[] { 0.25f, 0.25f, 0.5f, 0.5f }, new[] { rect.x, rect.y, rect.width, rect.height }, (a, b) => Math.Abs(a - b) < 1e-4f);
		Assert.Equal(0.5f, viewport.camera.orthographicSize, 4);
	}

	[Fact]
	public void NodesLinkWithSpeedMultipliersDropDestroyedLinksAndCacheThePosition()
	{
		Node a = Make("START", 0, 0, -10).AddComponent<Node>(), b = Make("B", 0, 0, 80).AddComponent<Node>(), c = Make("C", 0, 0, 290).AddComponent<Node>();
		// a gets two links, to b 90 units ahead and to c 300 units ahead, with speed multipliers
		// 0.4 and 1.
		Assert.True(a.AddNextNode(b) && a.AddNextNode(c));
		Assert.Equal(new[] { 0.4f, 1 }, a.MaxSpeedMultiplier);
		Engine.Frame(0.02f);
		// Forty picks are enough for both links to turn up, which shows that the choice between
		// successors varies.
		Assert.Equal(new[] { 0, 1 }, Enumerable.Range(0, 40).Select(i => a.FindSingleNextNodeIndex).Distinct().OrderBy(i => i));
		a.transform.position = new Vector3(5, 0, 0);
		// Position still gives where a stood at start-up, not where it was moved.
		Assert.Equal(new Vector3(0, 0, -10), a.Position);

		UnityEngine.Object.Destroy(b.gameObject);
		// The frame lets the destroy take effect before CleanUpNodes drops the missing link and
		// its multiplier.
		Engine.Frame(0.02f);
		a.CleanUpNodes();
		Assert.Equal(new[] { c }, a.NextNodes);
		Assert.Equal(new[] { 1f }, a.MaxSpeedMultiplier);
		Assert.Equal(0, a.FindSingleNextNodeIndex);
	}

	[Fact]
	public void NodesRefuseADuplicateLinkAndReportNoSuccessor()
	{
		Node a = Make("A").AddComponent<Node>(), b = Make("B", 0, 0, 90).AddComponent<Node>();
		TextWriter errors = Console.Error;
		StringWriter log = new StringWriter();
		// The error for a node with no successors goes to Console.Error, which is captured here
		// and restored before the assert.
		Console.SetError(log);
		Assert.Equal(-1, a.FindSingleNextNodeIndex);
		Console.SetError(errors);
		Assert.Contains("none exists", log.ToString());
		a.AddNextNode(b);
		// A second link to the same node is refused and adds no multiplier.
		Assert.False(a.AddNextNode(b));
		Assert.Single(a.MaxSpeedMultiplier);
	}

	[Fact]
	public void SelectedGizmoDrawsItsIconAtTheObject()
	{
		Make("Radius", 1, 2, 3).AddComponent<RadiusGizmo>().gameObject.SendMessage("OnDrawGizmosSelected");
		// Gizmos.icons records each icon drawn with its position, so exactly one entry at the
		// object's place is expected.
		Assert.Equal((new Vector3(1, 2, 3), "Light Gizmo.tiff"), Assert.Single(Gizmos.icons));
	}
}
