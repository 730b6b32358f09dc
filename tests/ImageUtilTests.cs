/*
 * Checks ImageUtil's resizing and its list of images loaded from the test assembly's embedded
 * resources.
 */
using System.Drawing;
using taltaLor.Core.Util;
using Xunit;

namespace Tests
{
    public class ImageUtilTests
    {
        [Fact]
        public void ResizeImgGivesTheRequestedSize()
        {
            using (var image = new Bitmap(4, 4))
            {
                // Going from 4 by 4 to 7 by 5 shows that the aspect ratio is not kept.
                Assert.Equal(new Size(7, 5), ImageUtil.ResizeImg(image, 7, 5).Size);
            }
        }

        [Fact]
        public void AddImageLoadsAnEmbeddedImageOnce()
        {
            var assembly = typeof(ImageUtilTests).Assembly;
            var util = new ImageUtil(assembly);

            util.AddImage("tiny.png");
            util.AddImage("tiny.png", assembly);
            util.AddImage("unknown.png");

            // Adding tiny.png twice, once with the assembly given explicitly, stores it once, and
            // the unknown resource adds nothing.
            Assert.Single(util.ImageList.Images);
            Assert.Equal(0, util.IndexOf("tiny.png"));
            // A name that was never loaded gives -1 from IndexOf, and an empty name gives null
            // from GetImage.
            Assert.Equal(-1, util.IndexOf("unknown.png"));
            Assert.Equal(new Size(2, 3), util.GetImage("tiny.png").Size);
            Assert.Null(util.GetImage(string.Empty));
        }
    }
}
