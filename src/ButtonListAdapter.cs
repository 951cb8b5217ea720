/*
 * Binds each photo entry to a row with an image and a delete button, and removes an entry when its
 * button is pressed. A click reads the row's position from the button tag, reports the entry's
 * caption through ItemAction, removes the entry from the same list object the creator passed in,
 * and calls NotifyDataSetChanged so the list redraws.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Graphics;
using Android.Views;
using Android.Widget;

class ButtonListAdapter : BaseAdapter<PhotoEntry>
{
    //============================ DATI DI SCAMBIO
    public delegate void ItemActionCallback(string value);
    /// <summary>
    /// Optional; when it is null the pressed entry is still removed and only the caption report is
    /// skipped.
    /// </summary>
    public ItemActionCallback ItemAction;
    List<PhotoEntry> items;
    Activity context;
    public ButtonListAdapter(Activity context, List<PhotoEntry> items)
    {
        this.context = context;
        this.items = items;
    }

    public override long GetItemId(int position)
    {
        return position;
    }
    public override PhotoEntry this[int position]
    {
        get { return items[position]; }
    }
    public override int Count
    {
        get { return items.Count; }
    }

    public override View GetView(int position, View convertView, ViewGroup parent)
    {
        var item = items[position];
        View view = convertView;

        if (view == null)
        {
            view = context.LayoutInflater.Inflate(Resource.Layout.row_button_list, null);
        }

        var button = view.FindViewById<Button>(Resource.Id.btnElimina);

        var image = view.FindViewById<ImageView>(Resource.Id.immagine);
        image.SetImageBitmap(item.Photo);
        // The image and button are made non-focusable so the ListView row itself keeps receiving
        // focus and item clicks.
        image.Focusable = false;
        image.FocusableInTouchMode = false;
        image.Clickable = true;

        button.Focusable = false;
        button.FocusableInTouchMode = false;
        button.Clickable = true;
        // The tag holds the position at bind time and the handler reads it at click time; a
        // recycled row already has its one handler, so only a new row gets it.
        button.Tag = position;
        if (convertView != null)
        {
            return view;
        }

        button.Click += (object sender, EventArgs e) =>
        {
            // The entry is read before it is removed, so the callback below still gets the caption
            // of the entry that was pressed.
            PhotoEntry pressed = items[(int)button.Tag];
            if (ItemAction != null)
            {
                context.RunOnUiThread(() =>
                {
                    ItemAction(pressed.Caption);
                });
            }
            items.Remove(pressed);
            context.RunOnUiThread(() =>
            {
                NotifyDataSetChanged();
            });
        };

        return view;
    }
}
