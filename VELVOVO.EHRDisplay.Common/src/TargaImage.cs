/*
 * Decodes a Targa (.tga) image into a GDI+ bitmap. Pfim reads the file (plain or run-length
 * encoded, any origin) into rows of raw pixels; each pixel is turned into a Color here, the
 * 16-bit ones through Utilities.GetColorFrom2Bytes. Returns null for a pixel format Targa files
 * do not use.
 */
using System.Drawing;
using System.IO;
using Pfim;

namespace VELVOVO.EHRDisplay.Common
{
	public static class TargaImage
	{
		public static Bitmap LoadImage(Stream stream)
		{
			IImage image = Targa.Create(stream, new PfimConfig());
			int bytesPerPixel;
			switch (image.Format)
			{
				case ImageFormat.Rgb8: bytesPerPixel = 1; break;
				case ImageFormat.R5g5b5:
				case ImageFormat.R5g5b5a1: bytesPerPixel = 2; break;
				case ImageFormat.Rgb24: bytesPerPixel = 3; break;
				case ImageFormat.Rgba32: bytesPerPixel = 4; break;
				default: return null;
			}

			byte[] data = image.Data;
			Bitmap bitmap = new Bitmap(image.Width, image.Height);
			for (int y = 0; y < image.Height; y++)
			{
				for (int x = 0; x < image.Width; x++)
				{
					int i = y * image.Stride + x * bytesPerPixel;
					Color color;
					switch (bytesPerPixel)
					{
						case 1:
							color = Color.FromArgb(data[i], data[i], data[i]);
							break;
						case 2:
							// Little-endian: the second byte holds the alpha bit, red and the top of green.
							color = Utilities.GetColorFrom2Bytes(data[i + 1], data[i]);
							if (image.Format == ImageFormat.R5g5b5)
								color = Color.FromArgb(255, color);
							break;
						case 3:
							color = Color.FromArgb(data[i + 2], data[i + 1], data[i]);
							break;
						default:
							color = Color.FromArgb(data[i + 3], data[i + 2], data[i + 1], data[i]);
							break;
					}
					bitmap.SetPixel(x, y, color);
				}
			}
			return bitmap;
		}
	}
}
