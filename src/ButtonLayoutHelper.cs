/*
 * Rebuilds grids of Android button rows: it pulls the child views out of up to six row layouts
 * found by resource id, sizes them in pixels derived from dp, and adds them back row by row in
 * their original order. After redistribution, rows past the last one used are set Gone, and
 * shorter rows get placeholder ImageButtons appended until they match the first row's child count,
 * so every row has the same number of cells. A three-row variant instead widens the last button so
 * it fills the cells left empty at the end. Screen size and device form are read from AppState,
 * and no state is kept between calls. A separate method hides and marks dots in a step indicator.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Java.Interop;

    /// <summary>
    /// Class hepler for resize layout.
    /// </summary>
    class ButtonLayoutHelper {
        /// <summary>
        /// Set layout dimension.
        /// </summary>
        /// <param name="currentView">The current view.</param>
        public static void ArrangeButtonRows(Android.Views.View currentView) {
            // Each row may be absent from the view; the collect and add steps below skip a row
            // that is not found.
            LinearLayout row1 = currentView.FindViewById<LinearLayout>(Resource.Id.array);
            LinearLayout row2 = currentView.FindViewById<LinearLayout>(Resource.Id.child);
            LinearLayout row3 = currentView.FindViewById<LinearLayout>(Resource.Id.cover);
            LinearLayout row4 = currentView.FindViewById<LinearLayout>(Resource.Id.doc_button);
            LinearLayout row5 = currentView.FindViewById<LinearLayout>(Resource.Id.photo_button);
            LinearLayout row6 = currentView.FindViewById<LinearLayout>(Resource.Id.video_button);

            // Collecting detaches every child from all six rows and keeps only the enabled,
            // visible ones in row order. Disabled or hidden children are removed here and are
            // never added back.
            List<View> buttons = new List<View>();
            CollectEnabledChildren(row1, buttons);
            CollectEnabledChildren(row2, buttons);
            CollectEnabledChildren(row3, buttons);
            CollectEnabledChildren(row4, buttons);
            CollectEnabledChildren(row5, buttons);
            CollectEnabledChildren(row6, buttons);

            int max;
            // When DeviceForm equals the looked-up string, max is the shorter screen side;
            // otherwise it is the longer side. For a 1080 by 1920 screen, the first case gives
            // 1080 and the second gives 1920.
            if (AppState.DeviceForm == StringResources.Lookup(55929)) {
                if (AppState.screenHeight > AppState.screenWidth) {
                    max = AppState.screenWidth;
                } else {
                    max = AppState.screenHeight;
                }
            } else {
                if (AppState.screenHeight > AppState.screenWidth) {
                    max = AppState.screenHeight;
                } else {
                    max = AppState.screenWidth;
                }
            }

            int width;
            // Buttons are square and 120dp on each side, which is 240 px at density 2.0.
            width = ButtonLayoutHelper.DpToPixels(120);

            int height;
            height = ButtonLayoutHelper.DpToPixels(120);

            // Integer division gives the number of whole buttons that fit across max. For example,
            // 1080 / 240 gives 4 columns. The result is capped at six, which is the number of rows
            // available.
            int numCols = max / width;

            if (numCols > 6)
                numCols = 6;

            // Each kept view's existing layout params are overwritten with the square size and
            // written back, which requests a new layout. The cast means every collected child must
            // be a Button.
            foreach (View v in buttons) {
                ViewGroup.LayoutParams w;
                w = v.LayoutParameters;

                w.Width = width;
                w.Height = height;

                v.LayoutParameters = w;
                ((Button)v).SetTextSize(Android.Util.ComplexUnitType.Sp, 14);
            }

            // This is ceiling division. With 10 buttons and 4 columns, 10 / 4 = 2, and since 8 <
            // 10 it becomes 3 rows.
            int numRows = buttons.Count / numCols;
            if ((numRows * numCols) < buttons.Count) {
                numRows++;
            }
            int row_idx = 1;
            int col_idx = 0;
            // Rows are filled in order. col_idx counts the buttons placed in the current row, and
            // once it reaches numCols the next row begins. With 10 buttons and 4 columns, rows 1
            // to 3 receive 4, 4 and 2. A button whose row index goes past 6 matches no case and is
            // left detached.
            for (int idx = 0; idx < buttons.Count; idx++) {
                col_idx++;
                switch (row_idx) {
                    case 1: if (row1 != null)
                            row1.AddView(buttons[idx]);
                        break;
                    case 2: if (row2 != null)
                            row2.AddView(buttons[idx]);
                        break;
                    case 3: if (row3 != null)
                            row3.AddView(buttons[idx]);
                        break;
                    case 4: if (row4 != null)
                            row4.AddView(buttons[idx]);
                        break;
                    case 5: if (row5 != null)
                            row5.AddView(buttons[idx]);
                        break;
                    case 6: if (row6 != null)
                            row6.AddView(buttons[idx]);
                        break;
                }
                if (col_idx == numCols) {
                    col_idx = 0;
                    row_idx++;
                }
            }

            // The rows after the last of the numRows that received buttons are hidden.
            for (int idx = (numRows + 1); idx <= 6; idx++) {
                switch (idx) {
                    case 1: row1.Visibility = ViewStates.Gone; break;
                    case 2: row2.Visibility = ViewStates.Gone; break;
                    case 3: row3.Visibility = ViewStates.Gone; break;
                    case 4: row4.Visibility = ViewStates.Gone; break;
                    case 5: row5.Visibility = ViewStates.Gone; break;
                    case 6: row6.Visibility = ViewStates.Gone; break;
                }
            }

            // A non-empty visible row with fewer children than row1 is padded with placeholders up
            // to row1's count, so its cells keep the same width as the full rows. For example, a
            // row holding 2 buttons when row1 holds 4 gets 2 placeholders. Empty rows are skipped.
            if (row2.Visibility != ViewStates.Gone) {
                if (row2.ChildCount != 0) {
                    if (row2.ChildCount < (row1.ChildCount)) {
                        for (int idx = row2.ChildCount; idx < row1.ChildCount; idx++) {
                            AppendPlaceholderButton(row2, width, height);
                        }
                    }
                }
            }

            if (row2.Visibility != ViewStates.Gone) {
                if (row3.ChildCount != 0) {
                    if (row3.ChildCount < (row1.ChildCount)) {
                        for (int idx = row3.ChildCount; idx < row1.ChildCount; idx++) {
                            AppendPlaceholderButton(row3, width, height);
                        }
                    }
                }
            }

            if (row4.Visibility != ViewStates.Gone) {
                if (row4.ChildCount != 0) {
                    if (row4.ChildCount < (row1.ChildCount)) {
                        for (int idx = row4.ChildCount; idx < row1.ChildCount; idx++) {
                            AppendPlaceholderButton(row4, width, height);
                        }
                    }
                }
            }

            if (row5.Visibility != ViewStates.Gone) {
                if (row5.ChildCount != 0) {
                    if (row5.ChildCount < (row1.ChildCount)) {
                        for (int idx = row5.ChildCount; idx < row1.ChildCount; idx++) {
                            AppendPlaceholderButton(row5, width, height);
                        }
                    }
                }
            }

            if (row6.Visibility != ViewStates.Gone) {
                if (row6.ChildCount != 0) {
                    if (row6.ChildCount < (row1.ChildCount)) {
                        for (int idx = row6.ChildCount; idx < row1.ChildCount; idx++) {
                            AppendPlaceholderButton(row6, width, height);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Set the layout item width.
        /// </summary>
        /// <param name="currentView">The current view.</param>
        public static void FitButtonWidths(Android.Views.View currentView) {
            LinearLayout row1 = currentView.FindViewById<LinearLayout>(Resource.Id.array);
            LinearLayout row2 = currentView.FindViewById<LinearLayout>(Resource.Id.child);
            LinearLayout row3 = currentView.FindViewById<LinearLayout>(Resource.Id.cover);
            LinearLayout row4 = currentView.FindViewById<LinearLayout>(Resource.Id.doc_button);
            LinearLayout row5 = currentView.FindViewById<LinearLayout>(Resource.Id.photo_button);
            LinearLayout row6 = currentView.FindViewById<LinearLayout>(Resource.Id.video_button);

            List<View> buttons = new List<View>();
            CollectEnabledChildren(row1, buttons);
            CollectEnabledChildren(row2, buttons);
            CollectEnabledChildren(row3, buttons);
            CollectEnabledChildren(row4, buttons);
            CollectEnabledChildren(row5, buttons);
            CollectEnabledChildren(row6, buttons);

            int width;
            // Three buttons share the screen width after removing 6 px and three 30dp gaps. At
            // width 1080 and density 2, (1080 - 6 - 180) / 3 = 298, which is then capped at 120dp
            // (240 px).
            width = (int)((float)(AppState.screenWidth - 6 - (ButtonLayoutHelper.DpToPixels(30) * 3)) / 3);

            if (width > ButtonLayoutHelper.DpToPixels(120)) {
                width = ButtonLayoutHelper.DpToPixels(120);
            }

            // Buttons stay square, so the height follows the capped width.
            int height = width;

            foreach (View v in buttons) {
                ViewGroup.LayoutParams w = v.LayoutParameters;

                // Only children whose current width is exactly 86dp or 174dp are resized, and any
                // other width is left unchanged. A single becomes one new width; a double becomes
                // two widths plus a 2dp gap, for example 240 * 2 + 4 = 484. The text is set to
                // 14sp only when the new width is larger than the old one.
                if (w.Width == ButtonLayoutHelper.DpToPixels(86)) {
                    w.Width = width;
                    w.Height = height;

                    if (w.Width > ButtonLayoutHelper.DpToPixels(86)) {
                        ((Button)v).SetTextSize(Android.Util.ComplexUnitType.Sp, 14);
                    }
                }
                if (w.Width == ButtonLayoutHelper.DpToPixels(174)) {
                    w.Width = width * 2 + ButtonLayoutHelper.DpToPixels(2);

                    w.Height = height;

                    if (w.Width > ButtonLayoutHelper.DpToPixels(174)) {
                        ((Button)v).SetTextSize(Android.Util.ComplexUnitType.Sp, 14);
                    }
                }

                v.LayoutParameters = w;
            }

            // The column count is fixed at three and counts views, not cells, so a double-width
            // button still uses one of the three slots in its row.
            int numCols = 3;
            int numRows = buttons.Count / numCols;
            if ((numRows * numCols) < buttons.Count)
                numRows++;

            int row_idx = 1;
            int col_idx = 0;
            for (int idx = 0; idx < buttons.Count; idx++) {
                col_idx++;
                switch (row_idx) {
                    case 1:
                        if (row1 != null)
                            row1.AddView(buttons[idx]);
                        break;
                    case 2:
                        if (row2 != null)
                            row2.AddView(buttons[idx]);
                        break;
                    case 3:
                        if (row3 != null)
                            row3.AddView(buttons[idx]);
                        break;
                    case 4:
                        if (row4 != null)
                            row4.AddView(buttons[idx]);
                        break;
                    case 5:
                        if (row5 != null)
                            row5.AddView(buttons[idx]);
                        break;
                    case 6:
                        if (row6 != null)
                            row6.AddView(buttons[idx]);
                        break;
                }
                if (col_idx == numCols) {
                    col_idx = 0;
                    row_idx++;
                }
            }

            for (int idx = (numRows + 1); idx <= 6; idx++) {
                switch (idx) {
                    case 1: row1.Visibility = ViewStates.Gone; break;
                    case 2: row2.Visibility = ViewStates.Gone; break;
                    case 3: row3.Visibility = ViewStates.Gone; break;
                    case 4: row4.Visibility = ViewStates.Gone; break;
                    case 5: row5.Visibility = ViewStates.Gone; break;
                    case 6: row6.Visibility = ViewStates.Gone; break;
                }
            }

            // The padding uses the recomputed square width, so placeholders match single buttons.
            // A double-width button in row1 still counts as one child when the counts are
            // compared.
            if (row2.Visibility != ViewStates.Gone) {
                if (row2.ChildCount != 0) {
                    if (row2.ChildCount < row1.ChildCount) {
                        for (int idx = row2.ChildCount; idx < row1.ChildCount; idx++) {
                            AppendPlaceholderButton(row2, width, height);
                        }
                    }
                }
            }

            if (row2.Visibility != ViewStates.Gone) {
                if (row3.ChildCount != 0) {
                    if (row3.ChildCount < row1.ChildCount) {
                        for (int idx = row3.ChildCount; idx < row1.ChildCount; idx++) {
                            AppendPlaceholderButton(row3, width, height);
                        }
                    }
                }
            }

            if (row4.Visibility != ViewStates.Gone) {
                if (row4.ChildCount != 0) {
                    if (row4.ChildCount < row1.ChildCount) {
                        for (int idx = row4.ChildCount; idx < row1.ChildCount; idx++) {
                            AppendPlaceholderButton(row4, width, height);
                        }
                    }
                }
            }

            if (row5.Visibility != ViewStates.Gone) {
                if (row5.ChildCount != 0) {
                    if (row5.ChildCount < row1.ChildCount) {
                        for (int idx = row5.ChildCount; idx < row1.ChildCount; idx++) {
                            AppendPlaceholderButton(row5, width, height);
                        }
                    }
                }
            }

            if (row6.Visibility != ViewStates.Gone) {
                if (row6.ChildCount != 0) {
                    if (row6.ChildCount < row1.ChildCount) {
                        for (int idx = row6.ChildCount; idx < row1.ChildCount; idx++) {
                            AppendPlaceholderButton(row6, width, height);
                        }
                    }
                }
            }

        }

        /// <summary>
        /// The placeholder is an ImageButton themed by wrapping the row's context with the style
        /// resource. It is added first so that the row gives it LinearLayout params. Those params
        /// are then read back from the last child, sized to one cell, given a 2dp left margin to
        /// match the gap between buttons, and reassigned.
        /// </summary>
        private static void AppendPlaceholderButton(LinearLayout row, int width, int height) {
            ImageButton placeholder = new ImageButton(new Android.Views.ContextThemeWrapper(row.Context, Resource.Style.caption_upload_button_sydalor), null, 0);

            row.AddView(placeholder);

            LinearLayout.LayoutParams layoutParams;
            layoutParams = (LinearLayout.LayoutParams)row.GetChildAt(row.ChildCount - 1).LayoutParameters;
            layoutParams.Width = width;
            layoutParams.Height = height;
            layoutParams.LeftMargin = ButtonLayoutHelper.DpToPixels(2);
            row.GetChildAt(row.ChildCount - 1).LayoutParameters = layoutParams;
        }

        /// <summary>
        /// Works on three given rows. It keeps every visible child whether or not it is enabled,
        /// fits them into the fewest rows that work, and widens the last button so it covers the
        /// cells left empty at the end.
        /// </summary>
        public static void DistributeAcrossRows(LinearLayout firstRow, LinearLayout secondRow, LinearLayout thirdRow) {
            List<View> buttons = new List<View>();
            CollectVisibleChildren(firstRow, buttons);
            CollectVisibleChildren(secondRow, buttons);
            CollectVisibleChildren(thirdRow, buttons);

            int count = buttons.Count;

            int max;
            // Same shorter-side or longer-side choice as in ArrangeButtonRows, keyed on a
            // different looked-up string.
            if (AppState.DeviceForm == StringResources.Lookup(54068)) {
                if (AppState.screenHeight > AppState.screenWidth) {
                    max = AppState.screenWidth;
                } else {
                    max = AppState.screenHeight;
                }
            } else {
                if (AppState.screenHeight > AppState.screenWidth) {
                    max = AppState.screenHeight;
                } else {
                    max = AppState.screenWidth;
                }
            }

            int maxPerRow;

            // This is the number of single-cell buttons of the small size (74dp) that fit across
            // max. For example, 1080 / 148 = 7 at density 2.
            maxPerRow = max / ButtonWidth(1, true);

            // When every button fits in one row, they all go into the first row and the last one
            // keeps a single-cell span.
            int perRow = count;
            int span = 1;
            // When the buttons do not fit in one row, fewer per row are tried until the last
            // button spans at most 3 columns. Example: 7 buttons, 4 per row gives 2 rows, 8 cells,
            // span 8 - 7 + 1 = 2. The search starts no lower than a third of the buttons, rounded
            // up; there the span is at most 3, so the rows never go past three and perRow never
            // reaches zero.
            if (count > maxPerRow) {
                for (perRow = Math.Max(maxPerRow, (count + 2) / 3); ; perRow--) {
                    int num_rows = (count / perRow);
                    if ((num_rows * perRow) != count)
                        num_rows++;
                    span = (num_rows * perRow) - count +
                       1;
                    if (span <= 3)
                        break;
                }
            }

            // perRow1 holds the 1-based index of the row currently being filled, and col_idx1
            // counts the buttons already placed in it.
            int perRow1 = 1;
            int col_idx1 = 0;
            // Only three rows exist here; perRow above keeps every button within three rows.
            for (int idx = 0; idx < buttons.Count; idx++) {
                col_idx1++;
                switch (perRow1) {
                    case 1:
                        if (firstRow != null)
                            firstRow.AddView(buttons[idx]);
                        break;
                    case 2:
                        if (secondRow != null)
                            secondRow.AddView(buttons[idx]);
                        break;
                    case 3:
                        if (thirdRow != null)
                            thirdRow.AddView(buttons[idx]);
                        break;
                }

                // Once a row holds perRow buttons, filling moves on to the next row. With 7
                // buttons and 4 per row, the first row gets 4 and the second gets 3.
                if (col_idx1 == perRow) {
                    col_idx1 = 0;
                    perRow1++;
                }
                // Only the last button is widened, using the small width for the computed span. A
                // span of 2 gives 150dp, which is two 74dp cells plus the 2dp gap, so it fills the
                // eighth cell in the 7-button example.
                if (idx == buttons.Count - 1) {
                    buttons[idx].LayoutParameters.Width = ButtonWidth(span, true);
                }
            }

            // Rows left empty after distribution are hidden. The first row is never hidden here.
            if (secondRow != null) {
                if (secondRow.ChildCount == 0) {
                    secondRow.Visibility = ViewStates.Gone;
                }
            }

            if (thirdRow != null) {
                if (thirdRow.ChildCount == 0) {
                    thirdRow.Visibility = ViewStates.Gone;
                }
            }


        }

        /// <summary>
        /// The loop always reads and then removes index 0, so it empties the row while keeping the
        /// children's original order. Removing each child from its parent is needed because Android
        /// refuses to add a view that already has a parent.
        /// </summary>
        private static void CollectEnabledChildren(LinearLayout row, List<View> buttons) {
            if (row != null) {
                while (row.ChildCount != 0) {
                    View child = row.GetChildAt(0);
                    if (child.Enabled) {
                        if (child.Visibility == Android.Views.ViewStates.Visible) {
                            buttons.Add(child);
                        }
                    }
                    row.RemoveViewAt(0);
                }
            }
        }

        /// <summary>
        /// Drains the row the same way, but keeps every visible child whether or not it is enabled.
        /// </summary>
        private static void CollectVisibleChildren(LinearLayout row, List<View> buttons) {
            if (row != null) {
                while (row.ChildCount != 0) {
                    View child = row.GetChildAt(0);
                    if (child.Visibility == Android.Views.ViewStates.Visible) {
                        buttons.Add(child);
                    }
                    row.RemoveViewAt(0);
                }
            }
        }

        /// <summary>
        /// Unlike the two collectors above, this one leaves the children attached to the row. It
        /// also includes Invisible children and skips only those that are Gone.
        /// </summary>
        private static void CollectShownChildren(LinearLayout row, List<View> buttons) {
            if (row != null) {
                for (int idx = 0; idx < row.ChildCount; idx++) {
                    View child = row.GetChildAt(idx);
                    if (child.Visibility != ViewStates.Gone) {
                        buttons.Add(child);
                    }
                }
            }
        }

        /// <summary>
        /// Resize every child that is not gone to the standard button size.
        /// </summary>
        /// <param name="row">The layout whose children are resized.</param>
        public static void ResizeVisibleChildren(LinearLayout row) {
            // All children get the same fixed size of 110dp by 88dp. Invisible children are
            // resized as well, since only Gone children are skipped.
            int width = DpToPixels(110);
            int height = ButtonLayoutHelper.DpToPixels(88);
            ViewGroup.LayoutParams layoutParams;

            for (int idx = 0; idx < row.ChildCount; idx++) {
                if (row.GetChildAt(idx).Visibility != ViewStates.Gone) {
                    layoutParams = row.GetChildAt(idx).LayoutParameters;
                    layoutParams.Width = width;
                    layoutParams.Height = height;

                    row.GetChildAt(idx).LayoutParameters = layoutParams;
                }
            }

        }

        /// <summary>
        /// Calculate the button width for the given number of columns.
        /// </summary>
        /// <param name="span">Number of columns the button spans.</param>
        /// <param name="small">Whether the smaller size set is used.</param>
        /// <returns></returns>
        private static int ButtonWidth(int span, bool small) {
            // Each extra column adds the cell width plus a 2dp gap. In the small set that is 74,
            // 150 (74 * 2 + 2) and 226 (74 * 3 + 4). The large set follows the same pattern from
            // 86dp. A span outside 1 to 3 matches no case and falls through to the final return.
            if (small){
                switch (span) {
                    case 1: return ButtonLayoutHelper.DpToPixels(74);
                    case 2: return ButtonLayoutHelper.DpToPixels(150);
                    case 3: return ButtonLayoutHelper.DpToPixels(226);
                }
            }
            else {
                switch (span) {
                    case 1: return ButtonLayoutHelper.DpToPixels(86);
                    case 2: return ButtonLayoutHelper.DpToPixels(174);
                    case 3: return ButtonLayoutHelper.DpToPixels(262);
                }
            }

            return 86;
        }

        /// <summary>
        /// Converts a value in dp into pixels.
        /// </summary>
        /// <returns>The pixel.</returns>
        /// <param name="dp">The value in dp.</param>
        public static int DpToPixels(int dp) {
            // Scales by the display density and adds 0.5 before truncating, which rounds to the
            // nearest pixel for positive input. For example, 74dp at density 2.625 is 194.25, plus
            // 0.5 is 194.75, truncated to 194.
            return (int)(dp * Application.Context.Resources.DisplayMetrics.Density + 0.5f);
        }

        /// <summary>
        /// Marks the given step and hides the steps from the given count on.
        /// </summary>
        /// <param name="currentView">The current view.</param>
        /// <param name="step">The step to mark, starting at 1.</param>
        /// <param name="visibleCount">Number of steps that stay visible.</param>
        public static void ShowNthImage(View currentView, int step, int visibleCount) {
            // The ten step views are listed in a fixed order, so list index i holds step i + 1.
            List<ImageView> steps = new List<ImageView> {
            currentView.FindViewById<ImageView>(Resource.Id.step1),
            currentView.FindViewById<ImageView>(Resource.Id.step2),
            currentView.FindViewById<ImageView>(Resource.Id.step3),
            currentView.FindViewById<ImageView>(Resource.Id.step4),
            currentView.FindViewById<ImageView>(Resource.Id.step5),
            currentView.FindViewById<ImageView>(Resource.Id.step6),
            currentView.FindViewById<ImageView>(Resource.Id.step7),
            currentView.FindViewById<ImageView>(Resource.Id.step8),
            currentView.FindViewById<ImageView>(Resource.Id.step9),
            currentView.FindViewById<ImageView>(Resource.Id.step10)
        };
            // Steps at and after the visibleCount position are hidden. A visibleCount of 4 hides
            // step5 through step10, and a value of 10 or more hides none.
            for (int idx = visibleCount; idx < steps.Count; idx++) {
                steps[idx].Visibility = ViewStates.Gone;
            }
            // step is 1-based, so step 3 marks list index 2. A value outside 1 to 10 throws
            // ArgumentOutOfRangeException. A step that was just hidden is still given the checked
            // image.
            steps[step - 1].SetImageResource(Resource.Drawable.checked_dot);
        }
    }
