using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests {

	// The example's menu scene after its first frame.
	static MoveObject Menu () {
		FrameLoop.Clear ();
		Time.timeScale = 1;
		MoveObject menu = Scenes.Menu ();
		FrameLoop.Step ();
		return menu;
	}

	static float[] X (MoveObject menu) => menu.Objects.Select (item => item.transform.position.x).ToArray ();

	static bool[] Colliders (MoveObject menu) => menu.Objects.Select (item => item.GetComponent<BoxCollider> ().enabled).ToArray ();

	[Fact]
	public void ItemsSlideInOneAfterAnotherOnlyOnTheFirstDisplay () {
		Global.mainMenuSlidIn = false;
		MoveObject menu = Menu ();
		// After one frame only Play has started moving; Garage and Exit are still at -100, with
		// their colliders off.
		Assert.Equal (new[] { -60f, -100f, -100f }, X (menu));
		Assert.Equal (new[] { false, false, false }, Colliders (menu));
		FrameLoop.Run (5);
		Assert.Equal (new[] { 0f, -80f, -100f }, X (menu));
		Assert.False (Global.mainMenuSlidIn);
		FrameLoop.Run (12);
		Assert.Equal (new[] { 0f, 0f, 0f }, X (menu));
		Assert.Equal (new[] { true, true, true }, Colliders (menu));
		Assert.True (Global.mainMenuSlidIn);
		// A new scene built while the flag is set shows the items in place at once.
		menu = Menu ();
		Assert.Equal (new[] { 0f, 0f, 0f }, X (menu));
		Assert.Equal (new[] { true, true, true }, Colliders (menu));
	}

	[Fact]
	public void ButtonsLineTheBottomOfTheScreen () {
		// Screen sizes are static, so they stay changed for any test that runs after this one.
		Screen.width = 800;
		Screen.height = 600;
		Menu ();
		GameObject[] buttons = GameObject.Find ("ButtonBar").GetComponent<ButtonArray> ().buttonArray;
		// The buttons sit 200 apart, a quarter of the 800 width, centred on 0.
		Assert.Equal ("(-300.0, -240.0, 0.0) (-100.0, -240.0, 0.0) (100.0, -240.0, 0.0) (300.0, -240.0, 0.0)",
			string.Join (" ", buttons.Select (button => button.transform.localPosition)));
	}

	[Fact]
	public void ShowroomCarGetsOneOpaqueColourInBothTintsAndSpins () {
		Menu ();
		GameObject car = GameObject.Find ("ShowroomCar");
		Color32 tint = car.renderer.material.GetColor ("_Color");
		Assert.Equal (tint.ToString (), ((Color32)car.renderer.material.GetColor ("_Color2")).ToString ());
		Assert.Equal (255, tint.a);
		// Together with Menu's own frame, this makes ten Updates.
		FrameLoop.Run (9);
		Assert.Equal (3f, car.transform.rotation.eulerAngles.y, 3);
	}
}
