/*
 * Builds 120x120 preview images. A file is read fully into memory and decoded by WPF's decoder;
 * only if that throws is it decoded as Targa, letterboxed onto a black square with GDI+ and
 * re-encoded as JPEG so both paths return a BitmapImage. DICOM files go through an external
 * dcmj2pnm.exe process that writes the preview to a destination path, and Convert writes a loaded
 * thumbnail back to disk as a JPEG. Errors are swallowed and reported as null or false, so callers
 * must check the result.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Interop;
using System.Windows.Media.Imaging;

namespace VELVOVO.EHRDisplay.Common
{
    public static class ThumbnailMaker
    {
        /// <summary>
        /// Frees the GDI handle made by Bitmap.GetHbitmap, which the garbage collector does not
        /// release.
        /// </summary>
        [DllImport("gdi32.dll")]
        public static extern bool DeleteObject(IntPtr hObject);

        private static readonly int ThumbnailWidth = 120;
        private static readonly int ThumbnailHeight = 120;

        /// <summary>
        /// Shared brush that paints the bands left around a letterboxed Targa thumbnail.
        /// </summary>
        private static readonly Brush ThumbnailBGBrush = new SolidBrush(Color.Black);

        /// <summary>
        /// Returns null when the file cannot be read or neither decoder accepts its bytes; only the
        /// read error is logged.
        /// </summary>
        public static BitmapImage Create(string imageFilePath)
        {
            BitmapImage image = null;
            try
            {
                using (var byteStream = new MemoryStream())
                {
                    // Copying into memory lets the bytes be rewound and decoded twice, and closes
                    // the file before any decoding starts.
                    using (var ms = File.OpenRead(imageFilePath))
                    {
                        ms.CopyTo(byteStream);
                    }
                    // The Targa path runs only when the WPF decode threw and left image null.
                    if ((image = LoadAsJpeg(byteStream)) == null)
                        image = LoadAsTarga(byteStream);
                }
            }
            catch (Exception e)
            {
                Logger.Write("Error creating thumbnail image. {0}", e.Message);
            }
            return image;
        }

        private static BitmapImage LoadAsJpeg(MemoryStream byteStream)
        {
            BitmapImage image = null;
            try
            {
                // Rewind, because the copy left the position at the end.
                byteStream.Seek(0, System.IO.SeekOrigin.Begin);

                image = new BitmapImage();
                image.BeginInit();
                // OnLoad decodes during EndInit, so the image no longer needs byteStream after
                // Create disposes it; a format WPF cannot read throws here and leads to the Targa
                // path.
                image.CacheOption = BitmapCacheOption.OnLoad;
                // With both sizes set, the decoder scales to exactly 120x120, so non-square
                // pictures are stretched rather than letterboxed.
                image.DecodePixelWidth = ThumbnailWidth;
                image.DecodePixelHeight = ThumbnailHeight;
                image.StreamSource = byteStream;
                image.EndInit();
            }
            catch (Exception)
            {
                image = null;
            }
            return image;
        }

        private static BitmapImage LoadAsTarga(MemoryStream byteStream)
        {
            BitmapImage image = null;
            try
            {
                byteStream.Seek(0, System.IO.SeekOrigin.Begin);
                // A null bitmap skips the drawing and leaves image null.
                Bitmap bitmap = TargaImage.LoadImage(byteStream);
                if (bitmap != null)
                {
                    // Picks the smaller scale so the picture fits inside the square with its
                    // aspect ratio kept; e.g. 640x480 gives min(0.1875, 0.25)=0.1875, so it is
                    // drawn 120x90 at (0,15) with black bands above and below.
                    var ratio = Math.Min((float)ThumbnailWidth / bitmap.Width, (float)ThumbnailHeight / bitmap.Height);
                    var destWidth = (int)(bitmap.Width * ratio);
                    var destHeight = (int)(bitmap.Height * ratio);
                    var thumbnail = new Bitmap(ThumbnailWidth, ThumbnailHeight);
                    using (var graphics = Graphics.FromImage(thumbnail))
                    {
                        graphics.FillRectangle(ThumbnailBGBrush, new Rectangle(0, 0,
                            ThumbnailWidth, ThumbnailHeight));
                        graphics.DrawImage(bitmap, new Rectangle((ThumbnailWidth - destWidth) / 2,
                            (ThumbnailHeight - destHeight) / 2, destWidth, destHeight));
                    }

                    // The GDI+ bitmap reaches WPF through a GDI handle, which the finally block
                    // frees with both bitmaps even if conversion or encoding throws.
                    var hBitmap = thumbnail.GetHbitmap();
                    try
                    {
                        var bitmapSource = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap
                        (hBitmap, IntPtr.Zero, System.Windows.Int32Rect.Empty,
                         BitmapSizeOptions.FromEmptyOptions());
                        // Encoding to JPEG and decoding again yields a BitmapImage, the same type
                        // the first path returns.
                        JpegBitmapEncoder encoder = new JpegBitmapEncoder();
                        using (MemoryStream imageStream = new MemoryStream())
                        {
                            encoder.Frames.Add(BitmapFrame.Create(bitmapSource));
                            encoder.Save(imageStream);

                            image = new BitmapImage();
                            image.BeginInit();
                            // The bytes are copied into a stream that is never disposed, so it
                            // stays a valid source after imageStream is closed, since no OnLoad is
                            // set here.
                            image.StreamSource = new MemoryStream(imageStream.ToArray());
                            image.EndInit();
                            imageStream.Close();
                        }
                    }
                    finally
                    {
                        DeleteObject(hBitmap);
                        thumbnail.Dispose();
                        bitmap.Dispose();
                    }
                }
            }
            catch (Exception)
            {
                image = null;
            }
            return image;
        }

        /// <summary>
        /// Saves a GDI+ bitmap as JPEG in memory and decodes it back at 120x120; OnLoad lets the
        /// result outlive the disposed stream, and any failure returns null.
        /// </summary>
        public static BitmapImage CreateIcon(System.Drawing.Bitmap bitmap)
        {
            BitmapImage image = null;
            try
            {
                using (var thumbnailStream = new MemoryStream())
                {
                    bitmap.Save(thumbnailStream, ImageFormat.Jpeg);
                    thumbnailStream.Position = 0;

                    image = new BitmapImage();
                    image.BeginInit();
                    image.CacheOption = BitmapCacheOption.OnLoad;
                    image.DecodePixelWidth = ThumbnailWidth;
                    image.DecodePixelHeight = ThumbnailHeight;
                    image.StreamSource = thumbnailStream;
                    image.EndInit();
                }
            }
            catch (Exception)
            {
                image = null;
            }
            return image;
        }

        public static bool ConvertDicomToJpeg(string imageFilePath, string destinationFilePath)
        {
            bool ret = false;
            try
            {
                var processStartInfo = new ProcessStartInfo();
                processStartInfo.CreateNoWindow = true;
                processStartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                processStartInfo.UseShellExecute = false;
                processStartInfo.RedirectStandardOutput = true;
                processStartInfo.RedirectStandardError = true;
                // The converter must sit in the application's base directory.
                processStartInfo.FileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "dcmj2pnm.exe");
                // With the values filled in this yields e.g. +oj --min-max-window +Sxv 120 +Sxv
                // 120 "in.dcm" "out.jpg"; the quotes keep paths with spaces intact.
                processStartInfo.Arguments = string.Format("{0} +Sxv {1} +Sxv {2} \"{3}\" \"{4}\"", "+oj --min-max-window", ThumbnailWidth, ThumbnailHeight, imageFilePath, destinationFilePath);

                Process process = new Process();
                process.StartInfo = processStartInfo;
                // Both pipes are redirected and read asynchronously so the child cannot stall on a
                // full pipe; the handlers discard every line.
                process.OutputDataReceived += CaptureOutput;
                process.ErrorDataReceived += CaptureError;
                process.Start();
                process.BeginOutputReadLine();
                process.BeginErrorReadLine();
                // Returns true once the process exits, whatever its exit code; false only when
                // starting or waiting throws.
                process.WaitForExit();
                process.Dispose();
                ret = true;
            }
            catch (Exception)
            {

            }
            return ret;
        }

        private static void CaptureOutput(object sender, DataReceivedEventArgs e)
        {
        }

        private static void CaptureError(object sender, DataReceivedEventArgs e)
        {
        }

        /// <summary>
        /// Writes the thumbnail from Create to the destination at full JPEG quality, replacing any
        /// existing file; returns false when Create gives null or writing throws.
        /// </summary>
        public static bool Convert(string imageFilePath, string destinationFilePath)
        {
            try
            {
                var thumbnail = Create(imageFilePath);
                if (thumbnail != null)
                {
                    using (var stream = new FileStream(destinationFilePath, FileMode.Create))
                    {
                        var encoder = new JpegBitmapEncoder
                        {
                            QualityLevel = 100,
                            Rotation = Rotation.Rotate0,
                            Frames = { BitmapFrame.Create(thumbnail) }
                        };
                        encoder.Save(stream);
                        stream.Close();
                    }
                    return true;
                }
            }
            catch (Exception)
            {

            }
            return false;
        }
    }
}
