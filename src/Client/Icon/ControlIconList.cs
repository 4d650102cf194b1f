/*
 * Named indexes into one shared image list, built on the first read of ImageList and reused
 * afterward. The build loop makes one 16x16 bitmap for each index from Remove to Star, giving 22
 * images, each filled with its own grey. The loop relies on Remove being the lowest constant and
 * Star the highest, so a new constant past Star gets no image unless the bound changes.
 */
namespace PELDEBEX.Client.Icon
{
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// The icons of the controls, by index into one image list. The images are blank placeholders,
    /// each of its own shade.
    /// </summary>
    public static class ControlIconList
    {
        public const int Remove = 0;
        public const int PhoneCallList = 1;
        public const int VoicemailList = 2;
        public const int Incoming = 3;
        public const int Outgoing = 4;
        public const int Known = 5;
        public const int Unknown = 6;
        public const int CallIncoming = 7;
        public const int CallOutgoing = 8;
        public const int PhoneCall = 9;
        public const int CallIncomingComment = 10;
        public const int CallOutgoingComment = 11;
        public const int CallIncomingRecording = 12;
        public const int CallOutgoingRecording = 13;
        public const int CallIncomingRecordingComment = 14;
        public const int CallOutgoingRecordingComment = 15;
        public const int VoicemailComment = 16;
        public const int Find = 17;
        public const int Copy = 18;
        public const int Open = 19;
        public const int Comment = 20;
        public const int Star = 21;

        private static ImageList m_imageList;

        /// <summary>
        /// Gets the image list.
        /// </summary>
        public static ImageList ImageList
        {
            get
            {
                if (m_imageList == null)
                {
                    m_imageList = new ImageList { ImageSize = new Size(16, 16) };
                    // The shade is 250 minus the index: index 0 gives (250,250,250) and index 21
                    // gives (229,229,229).
                    for (var x = Remove; x <= Star; x++)
                    {
                        var image = new Bitmap(16, 16);
                        // Disposing the Graphics leaves the bitmap itself, which the list keeps.
                        using (var graphics = Graphics.FromImage(image))
                            graphics.Clear(Color.FromArgb(255, 250 - x, 250 - x, 250 - x));
                        m_imageList.Images.Add(image);
                    }
                }
                return m_imageList;
            }
        }
    }
}
