// Stand-in for Microsoft.SmallBasic.Library, which no registry serves and which draws with WPF:
// only the members that the program calls, on Windows Forms and System.Drawing.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Microsoft.SmallBasic.Library
{
	public delegate void SmallBasicCallback();

	public struct Primitive
	{
		private string value;

		public static implicit operator Primitive(string value)
		{
			return new Primitive { value = value };
		}

		public static implicit operator Primitive(int value)
		{
			return value.ToString();
		}

		public static implicit operator string(Primitive value)
		{
			return value.value;
		}

		public static implicit operator int(Primitive value)
		{
			int.TryParse(value.value, out int number);
			return number;
		}

		public static bool ConvertToBoolean(Primitive value)
		{
			return value.value == "True";
		}
	}

	public static class Desktop
	{
		public static Primitive Width
		{
			get { return Screen.PrimaryScreen.Bounds.Width; }
		}

		public static Primitive Height
		{
			get { return Screen.PrimaryScreen.Bounds.Height; }
		}
	}

	public static class Mouse
	{
		internal static MouseButtons Buttons;

		/// <summary>
		/// Reads the buttons of the last window mouse event, so during a left release it still
		/// reports True, unlike Small Basic, which reads the live button state.
		/// </summary>
		public static Primitive IsLeftButtonDown
		{
			get { return Buttons.HasFlag(MouseButtons.Left).ToString(); }
		}

		public static Primitive IsRightButtonDown
		{
			get { return Buttons.HasFlag(MouseButtons.Right).ToString(); }
		}
	}

	public static class TextWindow
	{
		/// <summary>
		/// Returns at once in this stub, unlike Small Basic, which waits for a key while the text
		/// window is visible.
		/// </summary>
		public static void PauseIfVisible()
		{
		}
	}

	public static class Controls
	{
		public static event SmallBasicCallback ButtonClicked;

		public static Primitive LastClickedButton { get; private set; }

		public static Primitive AddButton(Primitive caption, Primitive left, Primitive top)
		{
			Button button = new Button { Text = caption, Left = left, Top = top };
			GraphicsWindow.Window.Controls.Add(button);
			button.Name = "Button" + GraphicsWindow.Window.Controls.Count;
			button.Click += (sender, e) =>
			{
				LastClickedButton = button.Name;
				ButtonClicked?.Invoke();
			};
			return button.Name;
		}
	}

	public static class GraphicsWindow
	{
		private static readonly Bitmap canvas = new Bitmap(Desktop.Width, Desktop.Height);

		private static Color pen = Color.Black, brush = Color.SlateBlue;

		internal static readonly Form Window = CreateWindow();

		public static event SmallBasicCallback MouseDown, MouseUp, MouseMove;

		public static Primitive MouseX { get; private set; }

		public static Primitive MouseY { get; private set; }

		public static Primitive Width
		{
			set { Window.ClientSize = new Size(value, Window.ClientSize.Height); }
		}

		public static Primitive Height
		{
			set { Window.ClientSize = new Size(Window.ClientSize.Width, value); }
		}

		public static Primitive Left
		{
			set { Window.Left = value; }
		}

		public static Primitive Top
		{
			set { Window.Top = value; }
		}

		public static Primitive PenColor
		{
			set { pen = ColorTranslator.FromHtml(value); }
		}

		public static Primitive BrushColor
		{
			set { brush = ColorTranslator.FromHtml(value); }
		}

		private static Form CreateWindow()
		{
			Form window = new Form { StartPosition = FormStartPosition.Manual, BackgroundImage = canvas };
			Draw(graphics => graphics.Clear(Color.White));
			window.MouseDown += (sender, e) => Raise(MouseDown, e);
			window.MouseUp += (sender, e) => Raise(MouseUp, e);
			window.MouseMove += (sender, e) => Raise(MouseMove, e);
			return window;
		}

		private static void Raise(SmallBasicCallback callback, MouseEventArgs e)
		{
			MouseX = e.X;
			MouseY = e.Y;
			Mouse.Buttons = e.Button;
			callback?.Invoke();
		}

		private static void Draw(Action<Graphics> action)
		{
			using (Graphics graphics = Graphics.FromImage(canvas))
			{
				action(graphics);
			}
			Window?.Invalidate();
		}

		public static void DrawLine(Primitive x1, Primitive y1, Primitive x2, Primitive y2)
		{
			// Square caps make a line cover its own end points.
			using (Pen line = new Pen(pen, 2) { StartCap = LineCap.Square, EndCap = LineCap.Square })
			{
				Draw(graphics => graphics.DrawLine(line, x1, y1, x2, y2));
			}
		}

		public static void FillRectangle(Primitive x, Primitive y, Primitive width, Primitive height)
		{
			using (Brush fill = new SolidBrush(brush))
			{
				Draw(graphics => graphics.FillRectangle(fill, x, y, width, height));
			}
		}

		public static void DrawImage(Primitive imageName, Primitive x, Primitive y)
		{
			using (Image image = Image.FromFile(imageName))
			{
				Draw(graphics => graphics.DrawImage(image, x, y, image.Width, image.Height));
			}
		}

		public static Primitive GetPixel(Primitive x, Primitive y)
		{
			return ColorTranslator.ToHtml(canvas.GetPixel(x, y));
		}
	}
}

namespace Microsoft.SmallBasic.Library.Internal
{
	public static class SmallBasicApplication
	{
		public static void BeginProgram()
		{
		}

		public static void EndProgram()
		{
			Application.Run(GraphicsWindow.Window);
		}
	}
}
