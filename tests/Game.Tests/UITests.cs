using System.Collections.Generic;
using A;
using UnityEngine;
using Xunit;

// Hit tests of the controls (the bounders) and the pointer poll (ML) that the buttons read.
public class UITests
{
    [Fact]
    public void RectBounderIncludesItsEdgesOnly()
    {
        RectBounder rect = new RectBounder(new ZP(XP.D(100), XP.D(50)), XP.D(40), XP.D(20));
        Assert.True(rect.Contains(100, 50));
        Assert.True(rect.Contains(80, 40));
        Assert.True(rect.Contains(120, 60));
        Assert.False(rect.Contains(121, 50));
        Assert.False(rect.Contains(79, 50));
        Assert.False(rect.Contains(100, 61));
        Assert.False(new RectBounder().Contains(1, 0));
    }

    // The pointer poll: the mouse position turns top-down and stays on screen; a press inside the
    // disabled area or while disabled is an attempt, not a press.
    [Fact]
    public void PointerPollFlipsClampsAndHonoursTheDisabledArea()
    {
        Screen.width = 1024;
        Screen.height = 768;
        Stage.InitResolution();
        ML stylus = new ML();
        try
        {
            Input.mousePosition = new Vector3(100, 68, 0);
            Input.SetMouseButton(0, true);
            stylus.UpdateDoubleTouches();
            Assert.Equal((100, 699), (stylus.PosX, stylus.PosY));
            Assert.True(stylus.IsDown);

            stylus.DisabledClickArea = new YP(XP.D(50), XP.D(650), XP.D(100), XP.D(100));
            stylus.UpdateDoubleTouches();
            Assert.True(stylus.ClickAttempt);
            Assert.False(stylus.IsDown);

            stylus.DisabledClickArea = default(YP);
            stylus.Enabled = false;
            stylus.UpdateDoubleTouches();
            Assert.False(stylus.IsDown);

            stylus.Enabled = true;
            Input.mousePosition = new Vector3(5000, -40, 0);
            stylus.UpdateDoubleTouches();
            Assert.Equal((1023, 767), (stylus.PosX, stylus.PosY));
            Input.SetMouseButton(0, false);
            stylus.UpdateDoubleTouches();
            Assert.False(stylus.IsDown);
            Assert.False(stylus.ClickAttempt);
        }
        finally
        {
            Input.SetMouseButton(0, false);
            Input.mousePosition = Vector3.zero;
        }
    }
}
