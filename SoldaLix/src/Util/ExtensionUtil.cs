/*
 * Converts GDI icons into WPF image sources and picks names that don't collide, either with .xls
 * files already on disk or with sheet names already recorded in a dictionary. Both naming helpers
 * try the plain name first, then append " (2)", " (3)" and so on until a free name is found.
 */
namespace SoldaLix.Util
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.IO;
    using System.Windows.Interop;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;

    internal static class ExtensionUtil
    {
        [System.Runtime.InteropServices.DllImport("gdi32.dll", EntryPoint = "DeleteObject", SetLastError = true)]
        private extern static bool DeleteObject(IntPtr hObject);

        public static ImageSource ToImageSource(this System.Drawing.Icon icon)
        {
            // GetHbitmap creates a GDI bitmap handle owned by the caller; it is freed with
            // DeleteObject after WPF has copied the pixels.
            var bitmap = icon.ToBitmap().GetHbitmap();
            var source = Imaging.CreateBitmapSourceFromHBitmap(bitmap, IntPtr.Zero, System.Windows.Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());

            if (!DeleteObject(bitmap))
            {
                // The parameterless Win32Exception reports the last Win32 error, which
                // SetLastError on the import keeps available.
                throw new Win32Exception();
            }

            return source;
        }

        public static string GetXlsName(string name)
        {
            var result = name + ".xls";
            var count = 2;

            while (true)
            {
                if (!File.Exists(result))
                {
                    break;
                }

                // For example, if "Report.xls" and "Report (2).xls" exist, the loop ends with
                // "Report (3).xls".
                result = string.Format("{0} ({1}).xls", name, count++);
            }

            return result;
        }

        public static string GetExcelSheetName(this Dictionary<string, int> sheetNames, string name)
        {
            var result = name;
            var count = 2;

            while (true)
            {
                if (!sheetNames.ContainsKey(result))
                {
                    break;
                }

                result = string.Format("{0} ({1})", name, count++);
            }

            // Recording the chosen name means a later call with the same base name skips it; the
            // stored value is not read here.
            sheetNames[result] = 1;

            return result;
        }
    }
}
