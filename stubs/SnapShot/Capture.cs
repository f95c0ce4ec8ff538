// Stand-in for the webcam capture library (a device): one camera, "Stand-in camera"; each Click is a plain
// generated frame (grey) of the size the capture was opened with. Opening a device number outside the list throws.
using System;
using System.Drawing;

namespace SnapShot
{
    public class Capture : IDisposable
    {
        private readonly int _width;
        private readonly int _height;

        public Capture(int device, int width, int height, short bitsPerPixel)
        {
            if (device < 0 || device >= DeviceList.Length)
                throw new ArgumentException("No capture device " + device);
            _width = width;
            _height = height;
        }

        public string[] DeviceList
        {
            get { return new string[] { "Stand-in camera" }; }
        }

        public Bitmap Click()
        {
            Bitmap frame = new Bitmap(_width, _height);
            using (Graphics graphics = Graphics.FromImage(frame))
                graphics.Clear(Color.Gray);
            return frame;
        }

        public void Dispose()
        {
        }
    }
}
