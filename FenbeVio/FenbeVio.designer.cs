using System;
using ZenriVel;
using LORDotNetShared;
using System.Windows.Forms;
namespace FenbeVio
{

	public class PaletteClass : SharedObjectBase
	{
		private System.Collections.Generic.List<int> listActiveColors = new System.Collections.Generic.List<int>();
		private System.Collections.Generic.List<ColorPair> listColors = new System.Collections.Generic.List<ColorPair>();

		public PaletteClass() : base(null)
		{
		}

		public PaletteClass(string newid) : base(newid)
		{
		}

		public bool StartEndColors
		{
			get;
			set;
		}

		public void Clear()
		{
			listActiveColors.Clear();
			listColors.Clear();
		}

		public void AddEntry(System.Drawing.Color newStartColor, System.Drawing.Color newEndColor, bool active)
		{
			if (active)
			{
				listActiveColors.Add(listColors.Count);
			}
			listColors.Add(new ColorPair(newStartColor, newEndColor));
		}

		public int ActiveColorCount
		{
			get
			{
				return Math.Max(listActiveColors.Count, 1);
			}
		}

		public int TotalColorCount
		{
			get
			{
				return listColors.Count;
			}
		}

		public System.Drawing.Color GetColor(int activeColorIndex, double timeRatio)
		{
			if (activeColorIndex < 0 || activeColorIndex >= listActiveColors.Count)
			{
				return System.Drawing.Color.White;
			}

			int i = listActiveColors[activeColorIndex % listActiveColors.Count];
			if (StartEndColors)
			{
				return ColorUtils.Get2ColorBlend(listColors[i], timeRatio);
			}
			else
			{
				return listColors[i].startColor;
			}
		}

		public bool GetEntry(int allColorIndex, out System.Drawing.Color startColor, out System.Drawing.Color endColor, out bool active)
		{
			if (0 <= allColorIndex && allColorIndex < listColors.Count)
			{
				startColor = listColors[allColorIndex].startColor;
				endColor = listColors[allColorIndex].endColor;
				active = listActiveColors.Contains(allColorIndex);
				return true;
			}

			startColor = System.Drawing.Color.Black;
			endColor = System.Drawing.Color.Black;
			active = false;
			return false;
		}

		private string Colors2String()
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			for (int i = 0; i < listColors.Count; i++)
			{
				if (sb.Length > 0)
				{
					sb.Append(";");
				}
				sb.Append(listColors[i].startColor.ToArgb().ToString("X") + "," + listColors[i].endColor.ToArgb().ToString("X") + "," + (listActiveColors.Contains(i) ? "1" : "0"));
			}

			return sb.ToString();
		}

		/// <returns>data in the palette</returns>
		public string Palette2String()
		{
			return this.Colors2String() + (StartEndColors ? ";1" : ";0");
		}

		/// <summary>
		/// Given input string "XXXXX,XXXXX,0;XXXXXX,XXXXXX,1;1", load palette data.
		/// </summary>
		public void String2Palette(string paletteString)
		{
			Clear();
			string[] arColors = paletteString.Split(new char[] {';'});
			foreach (string sColor in arColors)
			{
				string[] arBits = sColor.Split(new char[] {','});
				if (arBits.Length == 3) // color
				{
					this.AddEntry(System.Drawing.Color.FromArgb(System.Convert.ToInt32(arBits[0], 16)), System.Drawing.Color.FromArgb(System.Convert.ToInt32(arBits[1], 16)), arBits[2].Equals("1"));
				}
				else if (arBits.Length == 1) // StartEndColors
				{
					this.StartEndColors = arBits[0].Equals("1");
				}
			}
		}

		public override void WriteXmlCollections(System.Xml.XmlWriter writer)
		{
			string colorString = this.Colors2String();

			writer.WriteAttributeString("colors", colorString);
		}

		public override void ReadXmlCollections(System.Xml.XmlReader reader)
		{
			string colorString = reader.GetAttribute("colors");
			if (!string.IsNullOrEmpty(colorString))
			{
				String2Palette(colorString);
			}
		}
	}

	public class SparkleClass
	{
		private int[,] arSparkle = new int[0, 0];

		public void InitBuffer(int newWidth, int newHeight)
		{
			arSparkle = new int[newWidth, newHeight];
			for (int x = 0; x < newWidth; x++)
			{
				for (int y = 0; y < newHeight; y++)
				{
					arSparkle[x, y] = random.Next(10000);
				}
			}
		}

		public int FetchAndIncr(int x, int y)
		{
			int i = arSparkle[x, y];
			arSparkle[x, y] += 1;
			return i;
		}

		public int width
		{
			get
			{
				return arSparkle.GetLength(0);
			}
		}

		public int height
		{
			get
			{
				return arSparkle.GetLength(1);
			}
		}

		protected static System.Random random = new System.Random();

	}

	public class rgbArrayClass_OLD : System.IDisposable
	{
		private RGBValue[,] arRGB = new RGBValue[0, 0];

		public void InitBuffer(int newWidth, int newHeight)
		{
			arRGB = new RGBValue[newWidth, newHeight];
		}

		public void SetRGB(int x, int y, byte newR, byte newG, byte newB)
		{
			arRGB[x, y].SetRGB(newR, newG, newB);
		}

		public void SetHue(int x, int y, double newHue)
		{
			arRGB[x, y].SetHue(newHue);
		}

		public void SetHSV(int x, int y, HSVValue hsv)
		{
			arRGB[x, y].SetHSV(hsv);
		}

		public void CheckThenSetHSV(int x, int y, HSVValue hsv)
		{
			if (x >= 0 && x < width && y >= 0 && y < height)
			{
				SetHSV(x, y, hsv);
			}
		}
		public void CheckThenSetColor(int x, int y, System.Drawing.Color color)
		{
			if (x >= 0 && x < width && y >= 0 && y < height)
			{
				SetColor(x, y, color);
			}
		}

		public System.Drawing.Color GetColor(int x, int y)
		{
			return arRGB[x, y].GetColor();
		}

		public void SetColor(int x, int y, System.Drawing.Color color)
		{
			arRGB[x, y].SetColor(color);
		}

		public bool IsBlack(int x, int y)
		{
			return arRGB[x, y].IsBlack();
		}

		public int width
		{
			get
			{
				return arRGB.GetLength(0);
			}
		}

		public int height
		{
			get
			{
				return arRGB.GetLength(1);
			}
		}

		public int NumPixels
		{
			get
			{
				return this.width * this.height;
			}
		}

		public double DiagLen
		{
			get
			{
				return Math.Sqrt((double) this.height * this.height + this.width * this.width);
			}
		}

		public void Clear(System.Drawing.Color color)
		{
			int newWidth = width;
			int newHeight = height;
			for (int x = 0; x < newWidth; x++)
			{
				for (int y = 0; y < newHeight; y++)
				{
					SetColor(x, y, color);
				}
			}
		}

		public void LoadBitmap(System.Drawing.Bitmap bmp)
		{
			// y coordinates in the image are flipped in the x,y model
			int minHeight = Math.Min(bmp.Height, this.height);
			int minWidth = Math.Min(bmp.Width, this.width);
			for (int x = 0; x < minWidth; x++)
			{
				for (int y = 0; y < minHeight; y++)
				{
					this.SetColor(x, minHeight - y - 1, bmp.GetPixel(x, y));
				}
			}
		}

		public void LoadBitmapOffset(System.Drawing.Bitmap bmp, int dx, int dy)
		{
			// y coordinates in the image are flipped in the x,y model
			int imageX, imageY;
			for (int x = 0; x < this.width; x++)
			{
				for (int y = 0; y < this.height; y++)
				{
					imageX = x - dx;
					imageY = y - dy;
					if (0 <= imageX && imageX < bmp.Width && 0 <= imageY && imageY < bmp.Height)
					{
						this.SetColor(x, this.height - y - 1, bmp.GetPixel(imageX, imageY));
					}
				}
			}
		}

		public void Dispose()
		{
			arRGB = null;
		}

	}

	public enum BarsDirection
	{
		up,
		down,
		V_expand,
		V_compress,
		left,
		right,
		H_expand,
		H_compress,
		block_up,
		block_down,
		block_left,
		block_right
	}

	public enum ButterflyColors
	{
		rainbow,
		palette
	}

	public enum ButterflyDirection
	{
		normal,
		reverse
	}

	public enum ButterflyStyle
	{
		linear,
		radial,
		blocks,
		corner
	}

	public enum CurtainEdge
	{
		left,
		center,
		right,
		bottom,
		middle,
		top
	}

	public enum CurtainMovement
	{
		open,
		close,
		open_then_close,
		close_then_open
	}

	public enum FireworksPattern
	{
		normal,
		cross
	}

	public enum FireworksRateChange
	{
		continuous,
		all_at_beginning,
		increase,
		decrease
	}

	public enum GarlandFill
	{
		bottom_to_top,
		top_to_bottom,
		left_to_right,
		right_to_left
	}

	public enum MeteorsColorScheme
	{
		rainbow,
		range,
		palette
	}

	public enum MeteorsType
	{
		down,
		up,
		left,
		right,
		implode,
		explode,
		icicles
	}

	public enum PinwheelColorMode
	{
		color_per_arm,
		inner_and_outer
	}

	public enum RectangleMovement
	{
		none,
		left,
		right,
		up,
		down,
		up_left,
		down_left,
		up_right,
		down_right,
		peekaboo_bottom,
		peekaboo_left,
		peekaboo_top,
		peekaboo_right
	}

	public enum RepeatMode
	{
		repeat_at_speed,
		once_at_speed,
		once_fit_to_duration
	}

	public enum SpiralDirection
	{
		left_to_right,
		right_to_left
	}
}
