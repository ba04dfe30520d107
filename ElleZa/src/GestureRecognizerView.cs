/*
 * Draws a bitmap that one finger drags and two fingers pinch to zoom. The touch handler keeps the
 * first finger's position, the finger spacing and the finger count from the previous event. Each
 * Move with an unchanged count updates either the scale or the offset, then calls Invalidate.
 * OnDraw then scales the picture about its top-left corner and shifts it by the accumulated
 * offset.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;

namespace ElleZa
{
    // Shows a picture that one finger moves and two fingers pinch to zoom (0.5x to 5x).
    public class GestureRecognizerView : View
    {
        readonly Bitmap picture;
        float posX, posY, scale = 1f, lastX, lastY, lastSpan;
        int lastPointers;

        public GestureRecognizerView(Context context, Drawable image) : base(context)
        {
            // Only a BitmapDrawable yields a picture; any other drawable leaves it null, and
            // nothing is drawn.
            picture = (image as BitmapDrawable)?.Bitmap;
            Touch += (sender, e) =>
            {
                MotionEvent ev = e.Event;
                float x = ev.GetX(0), y = ev.GetY(0);
                float span = ev.PointerCount > 1 ? (float)Math.Sqrt(Math.Pow(ev.GetX(1) - x, 2) + Math.Pow(ev.GetY(1) - y, 2)) : 0f;
                // A move continues the gesture only with the same number of fingers as before.
                if (ev.Action == MotionEventActions.Move && ev.PointerCount == lastPointers)
                {
                    if (span > 0 && lastSpan > 0)
                        scale = Math.Clamp(scale * span / lastSpan, 0.5f, 5f);
                    else
                    {
                        posX += x - lastX;
                        posY += y - lastY;
                    }
                    Invalidate();
                }
                lastPointers = ev.Action == MotionEventActions.Up ? 0 : ev.PointerCount;
                lastX = x;
                lastY = y;
                lastSpan = span;
            };
        }

        protected override void OnDraw(Canvas canvas)
        {
            base.OnDraw(canvas);
            if (picture == null)
                return;
            Matrix matrix = new Matrix();
            matrix.PreScale(scale, scale);
            matrix.PostTranslate(posX, posY);
            canvas.DrawBitmap(picture, matrix, null);
        }
    }
}
