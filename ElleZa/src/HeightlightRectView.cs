/*
 * Outlines a green rectangle over the lower third of the view, with horizontal edges taken from
 * public fields that fall back to width-based defaults when left at zero.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
namespace ElleZa
{
    public class HeightlightRectView : View
    {
        /// <summary>
        /// startX and endWidth act as the left and right edges, and zero means the default computed
        /// in OnDraw applies; OnDraw overwrites startY and endHeight on every draw.
        /// </summary>
        public float startX = 0;
 public float startY=0;
 public float endWidth =0;
 public float endHeight = 0;
        public HeightlightRectView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize();
        }
 
        public HeightlightRectView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            Initialize();
        }
 
        private void Initialize()
        {
            SetWillNotDraw(false);
        }
 
        protected override void OnDraw(Android.Graphics.Canvas canvas)
        {
            SetWillNotDraw(false);
            Android.Graphics.Paint paint = new Android.Graphics.Paint();
            paint.Color = Android.Graphics.Color.Green;
            paint.StrokeWidth = 4;
 
            paint.SetStyle(Paint.Style.Stroke);
            // Integer division applies here, so a 250x300 view gives left 10, top 200, right 240
            // and bottom 288.
            if (startX == 0)
                startX = (Right - Left) / 25;
        startY=2 *(Bottom - Top) / 3;
        if(endWidth == 0)
            endWidth = (Right - Left) - (Right - Left) / 25;
        endHeight = (Bottom - Top) / 25;
            canvas.DrawRect(startX, startY, endWidth, ((Bottom - Top) - endHeight), paint); 
            base.OnDraw(canvas);
        }
 
        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            base.OnMeasure(widthMeasureSpec, heightMeasureSpec);
            SetMeasuredDimension(widthMeasureSpec, heightMeasureSpec);
        }
    }
}
