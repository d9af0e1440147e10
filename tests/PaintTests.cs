/*
 * Drives the paint program end to end on one shared window. Start runs _SmallBasicProgram._Main on
 * a background thread, polls every 50 ms until a form opens and keeps that form for every test.
 * Raise, Drag and Pixel go through Invoke, because the form and its canvas belong to the thread
 * that runs the message loop. The window, canvas and program state carry over from test to test,
 * so several tests first send a release to set the state their check needs.
 */
using System;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.SmallBasic.Library;
using Xunit;

public class PaintTests
{
	private const string Red = "#FF0000", Orange = "#FFA500", Blue = "#0000FF", White = "#FFFFFF";

	private static readonly Form window = Start();

	private static Form Start()
	{
		// IsBackground lets the test process exit while this message loop still runs.
		new Thread(_SmallBasicProgram._Main) { IsBackground = true }.Start();
		while (Application.OpenForms.Count == 0)
		{
			Thread.Sleep(50);
		}
		return Application.OpenForms[0];
	}

	private static void Raise(string name, MouseButtons button, int x, int y)
	{
		// OnMouseDown, OnMouseUp and OnMouseMove are protected on Control, so reflection calls
		// them to raise the window's mouse events as a real pointer would.
		MethodInfo raise = typeof(Control).GetMethod("OnMouse" + name, BindingFlags.NonPublic | BindingFlags.Instance);
		// One click and a wheel delta of 0, at client coordinates x and y.
		window.Invoke(new Action(() => raise.Invoke(window, new object[] { new MouseEventArgs(button, 1, x, y, 0) })));
	}

	private static void Drag(int x1, int y1, int x2, int y2)
	{
		Raise("Down", MouseButtons.Left, x1, y1);
		// A single move to the end point stands in for the whole drag path.
		Raise("Move", MouseButtons.Left, x2, y2);
		Raise("Up", MouseButtons.Left, x2, y2);
	}

	private static string Pixel(int x, int y)
	{
		// GetPixel returns "#RRGGBB" text, so colours compare as strings with the constants.
		return (string)window.Invoke(new Func<string>(() => GraphicsWindow.GetPixel(x, y)));
	}

	[Fact]
	public void StartShowsAScreenSizedWindowWithTheRectangleButton()
	{
		Assert.Equal(Screen.PrimaryScreen.Bounds.Size, window.ClientSize);
		Assert.Equal("Rectangle", window.Controls[0].Text);
	}

	[Fact]
	public void LeftDragDrawsAStrokeThatKeepsItsColourAfterRelease()
	{
		Drag(100, 300, 300, 300);
		string colour = Pixel(200, 300);
		Assert.NotEqual(White, colour);
		Drag(100, 350, 300, 350);
		Assert.Equal(colour, Pixel(200, 350));
	}

	[Fact]
	public void MiddlePressDrawsNoLine()
	{
		// A left release at (120, 750) comes first to set the program's state before the middle
		// press.
		Raise("Up", MouseButtons.Left, 120, 750);
		Raise("Down", MouseButtons.Middle, 500, 400);
		Assert.Equal(White, Pixel(310, 575));
	}

	[Fact]
	public void ClickOnRectangleMakesItTheLastButton()
	{
		window.Invoke(new Action(((Button)window.Controls[0]).PerformClick));
		// lastbutton is a private static field, so it is read through reflection and boxed as a
		// Primitive.
		object lastbutton = typeof(_SmallBasicProgram).GetField("lastbutton", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
		Assert.Equal(window.Controls[0].Name, (string)(Primitive)lastbutton);
	}

	[Fact]
	public void ReleaseOverABandPicksItForPenBrushAndSwatch()
	{
		// A left release at (440, 750) is expected to pick blue, shown at (825, 125) and used by
		// the next stroke.
		Raise("Up", MouseButtons.Left, 440, 750);
		Assert.Equal(Blue, Pixel(825, 125));
		Drag(100, 400, 300, 400);
		Assert.Equal(Blue, Pixel(200, 400));
	}

	[Fact]
	public void PressRedrawsThePaletteOverAStroke()
	{
		Raise("Up", MouseButtons.Left, 120, 750);
		Drag(410, 750, 470, 750);
		Assert.Equal(Red, Pixel(440, 750));
		Raise("Down", MouseButtons.Left, 100, 450);
		Assert.Equal(Blue, Pixel(440, 750));
	}

	[Fact]
	public void RightPressDrawsALineToTheLastRelease()
	{
		// The release at (200, 750) and the move to (600, 300) set the line's start and the mouse
		// position before the right press.
		Raise("Up", MouseButtons.Left, 200, 750);
		Raise("Move", MouseButtons.None, 600, 300);
		Raise("Down", MouseButtons.Right, 600, 300);
		Assert.Equal(Orange, Pixel(400, 525));
	}
}
