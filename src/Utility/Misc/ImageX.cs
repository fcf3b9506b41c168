/*
 * Loads, resizes and converts images between System.Drawing and WPF types. ShowImageLoadDialog
 * lets the user pick a file, loads it with LoadImage and scales it with Resize, remembering the
 * chosen folder in the application settings. The WPF helpers convert a Drawing image to a
 * BitmapSource through an in-memory BMP. They also encode and decode byte arrays as JPEG, build a
 * one-pixel white bitmap and produce grayscale views. The Size enum holds the square edge lengths
 * behind SizeBig, SizeMedium and SizeSmall.
 */
namespace Prideno.Source.Utility.Misc
{
    using System;
    using System.Windows.Media.Imaging;

    using Prideno.Properties;

    /// <summary>
    /// ImageX 
    /// </summary>
    /// 
    class ImageX
    {

        /// <summary>
        /// Values are pixel edge lengths; each Size method below builds a square
        /// System.Drawing.Size from one of them.
        /// </summary>
        public enum Size
        {
            Big = 1024,
            Medium = 640,
            Small = 200
        }


        /// <summary>
        /// ShowImageLoadDialog
        /// </summary>
        public static System.Drawing.Image ShowImageLoadDialog(string msgActionLoad, string msgFilters, System.Drawing.Size reqSize)
        {
            System.Drawing.Image image = null;
        
            System.Windows.Forms.OpenFileDialog fileDialog = new System.Windows.Forms.OpenFileDialog();
            try
            {
               // msgActionLoad is appended to the application name for the dialog title, and
               // msgFilters is a format string whose {0} receives App.ImageFileExtensions.
               fileDialog.Title = App.ApplicationName + msgActionLoad;
               fileDialog.Filter = String.Format(msgFilters, App.ImageFileExtensions);
               fileDialog.FileName = "";
               fileDialog.InitialDirectory = Settings.Default.LastFilePath;
               fileDialog.Multiselect = false;

                // Failures in the dialog or in loading are swallowed, so a null result means
                // either a cancel or an error.
                if (fileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    try
                    {
                        image = ImageX.LoadImage(fileDialog.FileName);
                    }
                    catch
                    {
                    }

                    if (image != null)
                    {
                        // Scaling targets the 200-pixel SizeSmall edge.
                        image = ImageX.Resize(image, ImageX.SizeSmall());
                    }
                }
            }
            catch
            {
            }
            finally
            {
                // FileName was cleared before the dialog opened, so it is non-empty only when a
                // file was chosen. The folder is stored in the in-memory settings only and is not
                // saved here.
                if (!string.IsNullOrEmpty(fileDialog.FileName))
                {
                    Settings.Default.LastFilePath = new System.IO.FileInfo(fileDialog.FileName).DirectoryName;
                }
            }

            return image;
        }

        /// <summary>
        /// LoadImage
        /// </summary>
        public static System.Drawing.Image LoadImage(string fileName)
        {
            // Image.FromFile keeps the file locked until the returned image is disposed.
            return System.Drawing.Image.FromFile(fileName);
        }

        /// <summary>
        /// Resize
        /// </summary>
        public static System.Drawing.Image Resize(System.Drawing.Image image, System.Drawing.Size reqSize)
        {
            // Only the width of reqSize is read; it becomes the target length of the longer side.
            int reqDim = reqSize.Width;
           
            // No Resize necessary
            if (image.Width == reqDim || image.Height == reqDim)
            {
                return image;
            }

            // Calculate Resize
            int newWidth = 0;
            int newHeight = 0;
            // The longer side becomes reqDim and the shorter one scales by the same ratio: 800x600
            // with a target of 200 gives 200x150. Square images take the else branch.
            if (image.Width > image.Height)
            {
                newHeight = System.Convert.ToInt32(((float)reqDim / (float)image.Width) * image.Height);
                newWidth = reqDim;
                int dy = (reqDim - newHeight) / 2;
            }
            else
            {
                newWidth = System.Convert.ToInt32(((float)reqDim / (float)image.Height) * image.Width);
                newHeight = reqDim;
                int dx = (reqDim - newWidth) / 2;
            }

            // The new bitmap has exactly the scaled size, so the white fill shows only where the
            // source has transparent pixels.
            System.Drawing.Bitmap newImage = new System.Drawing.Bitmap(newWidth, newHeight);
            System.Drawing.Graphics gfx = System.Drawing.Graphics.FromImage(newImage);
            gfx.Clear(System.Drawing.Color.White);
            gfx.DrawImage(image, new System.Drawing.Rectangle(0, 0, newWidth, newHeight));

            return newImage;
        }

        //========================================================================================================
        // ImageSource Stuff
        //========================================================================================================

        /// <summary>
        /// CreateWhiteDummyBitmapSource
        /// </summary>
        public static System.Windows.Media.Imaging.BitmapSource CreateWhiteDummyBitmapSource()
        {
            // Create White Image
            System.Windows.Media.PixelFormat pf = System.Windows.Media.PixelFormats.Bgr32;
            // Bgr32 uses 32 bits per pixel, so (32 + 7) / 8 = 4 bytes make the single-pixel row.
            // The first three bytes are blue, green and red set to 255, and the fourth byte is
            // unused.
            int stride = (pf.BitsPerPixel + 7) / 8;
            byte[] pixels = new byte[stride];
            pixels[0] = pixels[1] = pixels[2] = 255;
            return BitmapSource.Create(1, 1, 96, 96,
              System.Windows.Media.PixelFormats.Bgr32,
              null, pixels, stride);
        }

        /// <summary>
        /// ConvertImageToGrayScaleImage
        /// </summary>
        public static System.Windows.Media.Imaging.BitmapSource ConvertImageToGrayScaleImage(System.Windows.Media.Imaging.BitmapSource image)
        {
            // FormatConvertedBitmap must be configured between BeginInit and EndInit; it turns the
            // source into 8-bit grayscale.
            System.Windows.Media.Imaging.FormatConvertedBitmap src = new System.Windows.Media.Imaging.FormatConvertedBitmap();
            src.BeginInit();
            src.Source = image;
            src.DestinationFormat = System.Windows.Media.PixelFormats.Gray8;
            src.EndInit();

            return src;
        }

        /// <summary>
        /// ConvertImageToMediaSource
        /// </summary>
        public static System.Windows.Media.Imaging.BitmapSource ConvertImageToMediaSource(System.Drawing.Image imageSrc)
        {
            BitmapImage bi = new BitmapImage();
            bi.BeginInit();
            // Save leaves the stream positioned at its end, so it is rewound before BitmapImage
            // reads it.
            System.IO.MemoryStream ms = new System.IO.MemoryStream();
            imageSrc.Save(ms, System.Drawing.Imaging.ImageFormat.Bmp);
            ms.Seek(0, System.IO.SeekOrigin.Begin);
            bi.StreamSource = ms;
            bi.EndInit();
            return bi;
        }

        /// <summary>
        /// ConvertByteArrayToMediaSource
        /// </summary>
        public static System.Windows.Media.Imaging.BitmapSource ConvertByteArrayToMediaSource(byte[] imageSrc)
        {
            return BitmapImageFromBuffer(imageSrc);
        }

        /// <summary>
        /// ConvertMediaSourceToByteArray
        /// </summary>
        public static byte[] ConvertMediaSourceToByteArray(System.Windows.Media.Imaging.BitmapSource imageSrc)
        {
            return BufferFromBitmapImage(imageSrc);
        }

        /// <summary>
        /// GetImageSourceFromResource
        /// </summary>
        public static System.Windows.Media.ImageSource GetImageSourceFromResource(string psAssemblyName, string psResourceName)
        {
            // Builds a WPF pack URI from the assembly name and the resource path inside that
            // assembly, so the image must be compiled into that assembly as a resource.
            Uri oUri = new Uri("pack://application:,,,/" + psAssemblyName + ";component/" + psResourceName
                                , UriKind.RelativeOrAbsolute);
            return System.Windows.Media.Imaging.BitmapFrame.Create(oUri);
        }


       
        /// <summary>
        /// BitmapImageFromBuffer
        /// </summary>
        private static BitmapSource BitmapImageFromBuffer(byte[] bytes)
        {
            // A read-only stream over the caller's array; a JpegBitmapDecoder reads it, so the
            // bytes must hold JPEG data.
            System.IO.MemoryStream stream = new System.IO.MemoryStream(bytes,false);
            stream.Seek(0, System.IO.SeekOrigin.Begin);

            // BitmapCacheOption.OnLoad decodes all pixels at once, which is what allows the stream
            // to be closed right after taking the first frame.
            System.Windows.Media.Imaging.JpegBitmapDecoder decoder = new JpegBitmapDecoder(
                stream,
                System.Windows.Media.Imaging.BitmapCreateOptions.PreservePixelFormat,
                System.Windows.Media.Imaging.BitmapCacheOption.OnLoad);

            BitmapSource bitmapSource = decoder.Frames[0];
                        
            stream.Close();
            stream.Dispose();

            return bitmapSource;
        }

        /// <summary>
        /// BufferFromBitmapImage
        /// </summary>
        private static byte[] BufferFromBitmapImage(BitmapSource imageSource)
        {
            var stream = new System.IO.MemoryStream();

            var encoder = new JpegBitmapEncoder
            {
                Frames = { BitmapFrame.Create(imageSource) }
            };

            encoder.Save(stream);

            // GetBuffer returns the stream's internal array, whose length can exceed the encoded
            // JPEG by unused trailing capacity.
            return stream.GetBuffer();
        }

        /// <summary>
        /// SizeBig
        /// </summary>
        public static System.Drawing.Size SizeBig()
        {
            return new System.Drawing.Size((int)Size.Big, (int)Size.Big);
        }

        /// <summary>
        /// SizeMedium
        /// </summary>
        public static System.Drawing.Size SizeMedium()
        {
            return new System.Drawing.Size((int)Size.Medium, (int)Size.Medium);
        }

        /// <summary>
        /// SizeSmall
        /// </summary>
        public static System.Drawing.Size SizeSmall()
        {
            return new System.Drawing.Size((int)Size.Small, (int)Size.Small);
        }


    }

   
}
