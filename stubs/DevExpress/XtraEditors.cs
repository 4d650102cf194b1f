// Stand-in for DevExpress.XtraEditors (DevExpress is not served here): only the members that the project
// calls. Repository items are plain property bags: the grid shows images and text by itself.
using System.ComponentModel;

namespace DevExpress.XtraEditors.Controls
{
    public enum BorderStyles { Default, NoBorder }

    public enum PictureSizeMode { Clip, Stretch, Zoom }
}

namespace DevExpress.XtraEditors.Repository
{
    using Controls;

    public class RepositoryItem : Component, ISupportInitialize
    {
        public string Name;

        public bool IsLoading { get; private set; }

        public void BeginInit() { IsLoading = true; }

        public void EndInit() { IsLoading = false; }
    }

    public class RepositoryItemProgressBar : RepositoryItem
    {
    }

    public class RepositoryItemPictureEdit : RepositoryItem
    {
        public BorderStyles BorderStyle;
        public PictureSizeMode SizeMode;
    }
}
