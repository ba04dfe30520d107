// Stand-in for the Android host: the screen printer and the user's finger, for the Launcher and the tests (not Android API).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Webkit;
using Android.Widget;

namespace HostRuntime
{
    public static class Screen
    {
        /// <summary>One line per shown view that has an id or text (adapter views always, with their rows), indented by nesting.
        /// Lays the tree out first, as the phone does before drawing.</summary>
        public static List<string> Describe(View root)
        {
            var lines = new List<string>();
            if (root == null) return lines;
            Layout(root);
            Describe(root, 0, lines);
            return lines;
        }

        /// <summary>The view whose id is named idName (a field of Resource.Id, or "#number"); a shown one first; null if none.</summary>
        public static View Find(View root, string idName)
        {
            if (root == null) return null;
            Layout(root);
            // "-N" names the N-th view without an id (from 1) in the order the screen prints them.
            if (idName.Length > 1 && idName[0] == '-' && int.TryParse(idName.Substring(1), out int n))
            {
                var printed = new List<View>();
                Describe(root, 0, new List<string>(), printed);
                return printed.Where(v => v.Id == -1).ElementAtOrDefault(n - 1);
            }
            var all = new List<View>();
            Collect(root, all);
            // "-" names a text box without an id (one the code built and set on a dialog), as the screen prints it.
            var matches = all.Where(v => v.Id != -1 ? IdName(v.Id) == idName : idName == "-" && v is EditText).ToList();
            return matches.FirstOrDefault(Shown) ?? matches.FirstOrDefault();
        }

        /// <summary>The layout pass: adapter views make their rows, spinners report a new selection, views get a size.</summary>
        public static void Layout(View root)
        {
            var metrics = new DisplayMetrics();
            Layout(root, metrics.WidthPixels, metrics.HeightPixels);
        }

        /// <summary>A finger down and up on the view: its touch listener, then (unless consumed) a click; a check box toggles.</summary>
        public static void Tap(View view)
        {
            Reachable(view);
            Host.CurrentActivity?.OnUserInteraction();
            view.RequestFocus();
            view.DispatchTouchEvent(new MotionEvent(MotionEventActions.Down));
            view.DispatchTouchEvent(new MotionEvent(MotionEventActions.Up));
        }

        /// <summary>A finger down at the first point, moving through the others, up at the last.</summary>
        public static void Draw(View view, IList<(float X, float Y)> points)
        {
            Reachable(view);
            Host.CurrentActivity?.OnUserInteraction();
            view.DispatchTouchEvent(new MotionEvent(MotionEventActions.Down, points[0].X, points[0].Y));
            foreach (var (x, y) in points.Skip(1).Take(points.Count - 2))
                view.DispatchTouchEvent(new MotionEvent(MotionEventActions.Move, x, y));
            view.DispatchTouchEvent(new MotionEvent(MotionEventActions.Up, points[^1].X, points[^1].Y));
        }

        public static void LongTap(View view)
        {
            Reachable(view);
            view.PerformLongClick();
        }

        /// <summary>Types text into a text view (replacing its text); a final "\n" presses the keyboard's Done key.
        /// On a seek bar the text is the new progress.</summary>
        public static void Type(View view, string text)
        {
            Reachable(view);
            Host.CurrentActivity?.OnUserInteraction();
            if (view is SeekBar seek) { seek.SetProgress(int.Parse(text.Trim()), true); return; }
            var edit = view as TextView ?? throw new InvalidOperationException(Label(view) + " is not a text view");
            edit.RequestFocus();
            bool done = text.EndsWith("\n");
            edit.Text = done ? text.Substring(0, text.Length - 1) : text;
            if (done) edit.OnEditorAction(ImeAction.Done);
        }

        public static void Select(View view, int position)
        {
            Reachable(view);
            var spinner = view as AbsSpinner ?? throw new InvalidOperationException(Label(view) + " is not a spinner");
            if (position < 0 || position >= spinner.Count) throw new InvalidOperationException(Label(view) + " has no item " + position);
            spinner.SetSelection(position);
            Layout(spinner);
        }

        /// <summary>A tap on row N of a list or grid (ItemClick).</summary>
        public static void Item(View view, int position)
        {
            Reachable(view);
            var list = view as AdapterView ?? throw new InvalidOperationException(Label(view) + " is not a list");
            Layout(list);
            if (view is AbsSpinner || position < 0 || position >= list.ChildCount) throw new InvalidOperationException(Label(view) + " has no row " + position);
            list.PerformItemClick(list.GetChildAt(position), position, list.RawAdapter.GetItemId(position));
        }

        static void Layout(View view, int width, int height)
        {
            view.Left = view.Top = 0;
            view.Right = width;
            view.Bottom = height;
            (view as AdapterView)?.LayoutRows();
            if (view is not ViewGroup group) return;
            foreach (View child in group.Children.ToList())
            {
                if (child.Visibility == ViewStates.Gone) continue; // a gone view is not laid out, as on the phone
                var lp = child.LayoutParameters;
                Layout(child, lp != null && lp.Width > 0 ? lp.Width : width,
                    lp != null && lp.Height > 0 ? lp.Height : lp?.Height == ViewGroup.LayoutParams.MatchParent ? height : 96);
            }
        }

        // The lines, and (given views) the views they were printed for, in the same order.
        static void Describe(View view, int depth, List<string> lines, List<View> views = null)
        {
            if (view.Visibility != ViewStates.Visible) return;
            string line = Line(view);
            if (line != null)
            {
                lines.Add(new string(' ', 2 * depth++) + line);
                views?.Add(view);
            }
            if (view is AbsSpinner || view is not ViewGroup group) return;
            for (int i = 0; i < group.ChildCount; i++)
            {
                if (view is AdapterView) lines.Add(new string(' ', 2 * depth) + "[" + i + "]");
                Describe(group.GetChildAt(i), view is AdapterView ? depth + 1 : depth, lines, views);
            }
        }

        static string Line(View view)
        {
            string id = view.Id == -1 ? null : IdName(view.Id);
            string text = (view as TextView)?.Text;
            if (id == null && string.IsNullOrEmpty(text) && view is not AdapterView && view is not EditText) return null;
            var sb = new StringBuilder(id ?? "-").Append(' ').Append(view.GetType().Name);
            if (!string.IsNullOrEmpty(text)) sb.Append(' ').Append(Quote(text));
            else if (view is TextView { Hint: not null } hinted) sb.Append(" hint=").Append(Quote(hinted.Hint));
            if (view is CompoundButton button) sb.Append(button.Checked ? " [x]" : " [ ]");
            if (view is ImageView { Drawable: not null } image) sb.Append(" img=").Append(Image(image.Drawable));
            if (view is ProgressBar bar) sb.Append(bar.Indeterminate ? " busy" : " " + bar.Progress + "/" + bar.Max);
            if (view is AbsSpinner { Count: 0 }) sb.Append(" empty");
            else if (view is AbsSpinner spinner)
            {
                string shown = (spinner.GetChildAt(0) as TextView)?.Text ?? spinner.SelectedItem?.ToString();
                var items = Enumerable.Range(0, Math.Min(spinner.Count, 12)).Select(i => spinner.GetItemAtPosition(i)?.ToString());
                sb.Append(' ').Append(Quote(shown ?? "")).Append(' ').Append(spinner.SelectedItemPosition).Append('/').Append(spinner.Count)
                  .Append(" {").Append(string.Join("|", items)).Append(spinner.Count > 12 ? "|...}" : "}");
            }
            else if (view is AdapterView list) sb.Append(' ').Append(list.Count).Append(" rows");
            if (view is WebView web) sb.Append(web.Data != null ? " page=" + Quote(Regex.Replace(web.Data, @"(<[^>]*>|\s)+", " ").Trim()) : " url=" + web.Url);
            if (!view.Enabled) sb.Append(" disabled");
            if (view.BackgroundColor != null) sb.Append(" bg=").Append(view.BackgroundColor.Value.ToString());
            return sb.ToString();
        }

        static string IdName(int id) => AppResources.Name(id) ?? "#" + id;

        static string Label(View view) => (view.Id == -1 ? "" : IdName(view.Id) + " ") + view.GetType().Name;

        static string Quote(string text)
        {
            text = text.Replace("\n", "\\n");
            return "\"" + (text.Length > 80 ? text.Substring(0, 77) + "..." : text) + "\"";
        }

        static string Image(Drawable drawable) => drawable is BitmapDrawable bitmap
            ? "bitmap " + bitmap.Bitmap.Width + "x" + bitmap.Bitmap.Height
            : drawable.ResourceId != 0 ? AppResources.Name(drawable.ResourceId) ?? "#" + drawable.ResourceId : drawable.GetType().Name;

        static void Collect(View view, List<View> all)
        {
            all.Add(view);
            if (view is ViewGroup group)
                foreach (View child in group.Children) Collect(child, all);
        }

        static bool Shown(View view) => view.Visibility == ViewStates.Visible && (view.ParentGroup == null || Shown(view.ParentGroup));

        static void Reachable(View view)
        {
            if (view == null) throw new InvalidOperationException("no such view");
            if (!Shown(view)) throw new InvalidOperationException(Label(view) + " is not shown");
            if (!view.Enabled) throw new InvalidOperationException(Label(view) + " is disabled");
        }
    }
}
