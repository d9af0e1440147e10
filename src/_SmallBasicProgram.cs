/// <summary>
/// A full-screen paint canvas driven by mouse events: dragging with the left button draws freehand
/// strokes, and releasing the mouse takes the colour under the pointer as the new pen and brush
/// colour. x and y hold the last pointer position and are shared by the down and move handlers, so
/// each stroke segment starts where the previous event left it. mup_x and mup_y keep the last
/// release point, which a right-button press uses as a line end. The image drawn at (0, 700)
/// supplies colours that a release over it can pick.
/// </summary>
internal sealed class _SmallBasicProgram
{
	private static Microsoft.SmallBasic.Library.Primitive x;

	private static Microsoft.SmallBasic.Library.Primitive mup_x;

	private static Microsoft.SmallBasic.Library.Primitive button1;

	private static Microsoft.SmallBasic.Library.Primitive lastbutton;

	private static Microsoft.SmallBasic.Library.Primitive image;

	private static Microsoft.SmallBasic.Library.Primitive mup_y;

	private static Microsoft.SmallBasic.Library.Primitive y;

	internal static void _Main()
	{
		Microsoft.SmallBasic.Library.Internal.SmallBasicApplication.BeginProgram();
		// Sizing the window to the desktop and placing it at the origin gives the canvas the whole
		// screen.
		Microsoft.SmallBasic.Library.GraphicsWindow.Height = Microsoft.SmallBasic.Library.Desktop.Height;
		Microsoft.SmallBasic.Library.GraphicsWindow.Width = Microsoft.SmallBasic.Library.Desktop.Width;
		Microsoft.SmallBasic.Library.GraphicsWindow.Left = (Microsoft.SmallBasic.Library.Primitive)0;
		Microsoft.SmallBasic.Library.GraphicsWindow.Top = (Microsoft.SmallBasic.Library.Primitive)0;
		Microsoft.SmallBasic.Library.GraphicsWindow.MouseDown += new Microsoft.SmallBasic.Library.SmallBasicCallback(onmousedown);
		Microsoft.SmallBasic.Library.GraphicsWindow.MouseUp += new Microsoft.SmallBasic.Library.SmallBasicCallback(onmouseup);
		Microsoft.SmallBasic.Library.GraphicsWindow.MouseMove += new Microsoft.SmallBasic.Library.SmallBasicCallback(onmousemove);
		button1 = Microsoft.SmallBasic.Library.Controls.AddButton((Microsoft.SmallBasic.Library.Primitive)"Rectangle", (Microsoft.SmallBasic.Library.Primitive)50, (Microsoft.SmallBasic.Library.Primitive)50);
		Microsoft.SmallBasic.Library.Controls.ButtonClicked += new Microsoft.SmallBasic.Library.SmallBasicCallback(clicked);
		image = (Microsoft.SmallBasic.Library.Primitive)"Colours2.PNG";
		Microsoft.SmallBasic.Library.GraphicsWindow.DrawImage(image, (Microsoft.SmallBasic.Library.Primitive)0, (Microsoft.SmallBasic.Library.Primitive)700);
		Microsoft.SmallBasic.Library.TextWindow.PauseIfVisible();
		Microsoft.SmallBasic.Library.Internal.SmallBasicApplication.EndProgram();
	}

	internal static void clicked()
	{
		lastbutton = Microsoft.SmallBasic.Library.Controls.LastClickedButton;
	}

	internal static void onmouseup()
	{
		mup_x = Microsoft.SmallBasic.Library.GraphicsWindow.MouseX;
		mup_y = Microsoft.SmallBasic.Library.GraphicsWindow.MouseY;
		// GetPixel reads what is already on the canvas at the release point, so a release over the
		// palette or over an earlier stroke picks that colour.
		Microsoft.SmallBasic.Library.GraphicsWindow.PenColor = Microsoft.SmallBasic.Library.GraphicsWindow.GetPixel(mup_x, mup_y);
		Microsoft.SmallBasic.Library.GraphicsWindow.BrushColor = Microsoft.SmallBasic.Library.GraphicsWindow.GetPixel(mup_x, mup_y);
		// The 50 by 50 square at (800, 100) shows the picked colour as a swatch.
		Microsoft.SmallBasic.Library.GraphicsWindow.FillRectangle((Microsoft.SmallBasic.Library.Primitive)800, (Microsoft.SmallBasic.Library.Primitive)100, (Microsoft.SmallBasic.Library.Primitive)50, (Microsoft.SmallBasic.Library.Primitive)50);
	}

	internal static void onmousedown()
	{
		// The press point becomes the start of the first segment of a drag, which onmousemove
		// draws from.
		x = Microsoft.SmallBasic.Library.GraphicsWindow.MouseX;
		y = Microsoft.SmallBasic.Library.GraphicsWindow.MouseY;
		// Redrawing the palette at each press restores any colours that strokes have painted over.
		Microsoft.SmallBasic.Library.GraphicsWindow.DrawImage(image, (Microsoft.SmallBasic.Library.Primitive)0, (Microsoft.SmallBasic.Library.Primitive)700);
		if (Microsoft.SmallBasic.Library.Primitive.ConvertToBoolean(Microsoft.SmallBasic.Library.Mouse.IsLeftButtonDown))
		{
		}
		else if (Microsoft.SmallBasic.Library.Primitive.ConvertToBoolean(Microsoft.SmallBasic.Library.Mouse.IsRightButtonDown))
		{
			// Repaints the swatch with the current brush colour before the line is drawn.
			Microsoft.SmallBasic.Library.GraphicsWindow.FillRectangle((Microsoft.SmallBasic.Library.Primitive)800, (Microsoft.SmallBasic.Library.Primitive)100, (Microsoft.SmallBasic.Library.Primitive)50, (Microsoft.SmallBasic.Library.Primitive)50);
			// The line ends at mup_x/mup_y, the last release point.
			Microsoft.SmallBasic.Library.GraphicsWindow.DrawLine(x, y, mup_x, mup_y);
		}
	}

	internal static void onmousemove()
	{
		if (Microsoft.SmallBasic.Library.Primitive.ConvertToBoolean(Microsoft.SmallBasic.Library.Mouse.IsLeftButtonDown))
		{
			// Each move with the left button held draws one short segment from the previous point
			// to the current one, for example from (10, 10) to (14, 12).
			Microsoft.SmallBasic.Library.GraphicsWindow.DrawLine(x, y, Microsoft.SmallBasic.Library.GraphicsWindow.MouseX, Microsoft.SmallBasic.Library.GraphicsWindow.MouseY);
		}
		// x and y update on every move, held or not, so the next segment always starts at the
		// latest pointer position.
		x = Microsoft.SmallBasic.Library.GraphicsWindow.MouseX;
		y = Microsoft.SmallBasic.Library.GraphicsWindow.MouseY;
	}
}
