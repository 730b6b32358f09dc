/*
 * Loads images embedded as manifest resources of an assembly and collects them in an ImageList,
 * with a static helper to resize an image. AddImage fetches through GetImage, which builds the
 * resource name from the assembly's simple name, and appends the image only when it loaded and its
 * name is new. imageNames is kept parallel to the ImageList, so IndexOf returns the image's
 * position in the list. The one-argument overloads use the assembly passed to the constructor.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
namespace taltaLor.Core.Util
{
	public class ImageUtil
	{
		private readonly Assembly callingAssembly;
		/// <summary>
		/// Draws the whole source into a new width×height bitmap with bicubic interpolation, so the
		/// aspect ratio is not kept; a 100×50 image resized to 32×32 is stretched vertically.
		/// </summary>
		public static Image ResizeImg(Image image, int width, int height)
		{
			Image result = new Bitmap(width, height);
			using (Graphics graphics = Graphics.FromImage(result))
			{
				graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
				graphics.DrawImage(image, 0, 0, width, height);
				graphics.Dispose();
			}
			return result;
		}
		private readonly ImageList imageList = new ImageList();
		/// <summary>
		/// Names are stored in the same order as imageList.Images, so an index found here addresses
		/// the matching image.
		/// </summary>
		private readonly ArrayList imageNames = new ArrayList();
		public ImageList ImageList
		{
			get
			{
				this.imageList.ColorDepth = ColorDepth.Depth32Bit;
				return this.imageList;
			}
		}
		public ImageUtil(Assembly callingAssembly)
		{
			this.callingAssembly = callingAssembly;
		}
		public void AddImage(string imageName, Assembly assembly)
		{
			Image image = this.GetImage(imageName, assembly);
			// Duplicate names and images that failed to load are skipped, which keeps both lists
			// the same length.
			if (!this.imageNames.Contains(imageName) && image != null)
			{
				this.imageNames.Add(imageName);
				this.imageList.Images.Add(image);
			}
		}
		public void AddImage(string imageName)
		{
			// If there is no calling assembly, nothing is added.
			if (this.callingAssembly != null)
			{
				this.AddImage(imageName, this.callingAssembly);
			}
		}
		private static Bitmap ConvertTo24bpp(Image img)
		{
			Bitmap bitmap = new Bitmap(img.Width, img.Height, PixelFormat.Format24bppRgb);
			using (Graphics graphics = Graphics.FromImage(bitmap))
			{
				graphics.DrawImage(img, new Rectangle(0, 0, img.Width, img.Height));
			}
			return bitmap;
		}
		public int IndexOf(string imageName)
		{
			return this.imageNames.IndexOf(imageName);
		}
		public Image GetImage(string imageName)
		{
			return this.GetImage(imageName, this.callingAssembly);
		}
		private Image GetImage(string imageName, Assembly assembly)
		{
			if (string.IsNullOrEmpty(imageName))
			{
				return null;
			}
			Image result = null;
			// Any exception, including one from a null assembly, leaves result null, so a missing
			// resource and an unreadable one look the same to callers.
			try
			{
				string name = assembly.GetName().Name;
				// The assembly "Lib" with imageName "Icons.open.png" looks up
				// "Lib.Icons.open.png".
				Stream manifestResourceStream = assembly.GetManifestResourceStream(name + "." + imageName);
				if (manifestResourceStream != null)
				{
					result = Image.FromStream(manifestResourceStream);
				}
			}
			catch (Exception)
			{
			}
			return result;
		}
	}
}
