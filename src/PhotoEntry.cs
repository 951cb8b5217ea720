/*
 * Pairs a caption with an Android Bitmap reference, stored as given and never recycled here.
 */
using Android.Graphics;

class PhotoEntry
{
    private string _Caption;
    private Bitmap _Photo;

    public string Caption
    {
        get { return _Caption; }
        set { _Caption = value; }
    }

    public Bitmap Photo
    {
        get { return _Photo; }
        set { _Photo = value; }
    }
}
