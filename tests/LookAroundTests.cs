/*
 * Attaches FreeLook to the main camera with a 30 degree clamp and a 2 second delay, turns the view
 * first with a mouse drag and then with the arrow keys, and checks yaw, pitch and roll after each.
 * After input stops, the panel is expected to hide and the hint to glow.
 */
using UnityEngine;
using Xunit;
using static Scenes;

public class LookAroundTests : SceneTest
{
    [Fact]
    public void DragAndArrowKeysTurnTheCameraWithinTheClampThenThePanelHidesAndTheHintGlows()
    {
        FreeLook look = null;
        Host.Build(() =>
        {
            look = MainCamera().gameObject.AddComponent<FreeLook>();
            look.delay = 2f;
            look.clampAngle = 30f;
            look.panel = Make("Panel");
            look.plsc = Hint();
        });
        Host.Step();
        Transform camera = Camera.main.transform;

        // About 3 degrees of yaw to the left and 3 of pitch down a frame: 90 of pitch unclamped.
        Host.MouseButton(0, true);
        Host.Axis("Mouse X", 6.4f);
        Host.Axis("Mouse Y", 7.2f);
        Host.Run(0.5f);
        Host.MouseButton(0, false);
        Host.Step();
        Vector3 dragged = camera.rotation.eulerAngles;
        // Pitch ends between 24 and 30, inside the 30 degree clamp despite the larger unclamped
        // drag; yaw has moved left into 180–359 and roll stays at 0, which can read just under
        // 360.
        Assert.InRange(dragged.x, 24f, 30f);
        Assert.InRange(dragged.y, 180f, 359f);
        Assert.True(dragged.z < 0.01f || dragged.z > 359.99f);
        // After the button is released the yaw holds still.
        Host.Run(0.1f);
        Assert.Equal(dragged.y, camera.rotation.eulerAngles.y, 3);

        Host.PressKey(KeyCode.RightArrow);
        Host.PressKey(KeyCode.UpArrow);
        Host.Run(0.5f);
        Host.ReleaseKey(KeyCode.RightArrow);
        Host.ReleaseKey(KeyCode.UpArrow);
        Host.Step();
        Vector3 keyed = camera.rotation.eulerAngles;
        // Half a second of the right and up arrows raises yaw by 4 to 6 degrees and lowers pitch
        // by 2 to 3.
        Assert.InRange(keyed.y - dragged.y, 4f, 6f);
        Assert.InRange(dragged.x - keyed.x, 2f, 3f);
        Assert.True(keyed.z < 0.01f || keyed.z > 359.99f);
        // Right after the keys the panel still shows and the hint is dark; only after another
        // second without input does the panel hide and the hint glow.
        Assert.True(look.panel.activeSelf);
        Assert.Equal(0f, look.plsc.glowImage.color.a);

        Host.Run(1f);
        Assert.Equal(keyed.y, camera.rotation.eulerAngles.y, 3);
        Assert.False(look.panel.activeSelf);
        Assert.True(look.plsc.glowImage.color.a > 0f);
    }
}
