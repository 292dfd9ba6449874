// Properties.Resources: the images the forms name. The art is a blank placeholder.
using System.Drawing;
using System.Resources;

namespace EZContactBook.Properties
{
    /// <summary>
    /// Gives typed access to the images embedded in the assembly's resources.
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// The base name must match the embedded resource's name; otherwise no image can be found.
        /// </summary>
        private static readonly ResourceManager resourceMan = new ResourceManager("EZContactBook.Properties.Resources", typeof(Resources).Assembly);

        /// <summary>
        /// Looks the name up on every call. GetObject yields null for an unknown name, and the cast
        /// passes null through, so a missing image reaches the caller as null.
        /// </summary>
        private static Bitmap Image(string name) { return (Bitmap)resourceMan.GetObject(name); }

        internal static Bitmap About { get { return Image("About"); } }
        internal static Bitmap Copy16 { get { return Image("Copy16"); } }
        internal static Bitmap Font { get { return Image("Font"); } }
        internal static Bitmap Personal { get { return Image("Personal"); } }
        internal static Bitmap TableHS { get { return Image("TableHS"); } }
        internal static Bitmap cog { get { return Image("cog"); } }
        internal static Bitmap delete_x24_h { get { return Image("delete_x24_h"); } }
        internal static Bitmap information1 { get { return Image("information1"); } }
        internal static Bitmap new_document16_h { get { return Image("new_document16_h"); } }
        internal static Bitmap print16_h { get { return Image("print16_h"); } }
        internal static Bitmap print_preview16_h { get { return Image("print_preview16_h"); } }
        internal static Bitmap save16_h { get { return Image("save16_h"); } }
        internal static Bitmap wi0062_161 { get { return Image("wi0062_161"); } }
    }
}
