/*
 * An Android view that draws a progress ring. Each frame has three parts: a full track circle, a
 * progress arc, and a filled inner circle. Except for TrackShader, the properties only store
 * values. Those values reach the Paint objects and the arc rectangle when the view is attached to
 * a window. Two modes share the angle field. In spinning mode, a Handler loop moves a fixed-length
 * arc forward by StepAngle on each tick. Otherwise, the arc grows clockwise from the top to angle
 * degrees, set by CircleRadius or Rotate.
 */
using System;
using Android.Animation;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;

class CircleProgressView : View
{
    int fillRadius;
    int sweepAngle;
    int strokeWidth;
    int textSize;
    int topMargin;
    int bottomMargin;
    int leftOffset;
    int rightOffset;
    Color progressColor;
    Color fillColor;
    Color trackColor;

    private Color textColor;
    private int stepAngle;
    private int arcPadding;
    private int frameDelay;
    /// <summary>
    /// The starting value of 100 is replaced when InitBounds runs.
    /// </summary>
    private int outerRadius = 100;
    private Paint progressPaint = new Paint();
    private Paint fillPaint = new Paint();
    private Paint trackPaint = new Paint();
    private Paint textPaint = new Paint();
    private RectF bounds = new RectF();

    /// <summary>
    /// Measured in degrees. While spinning, it is the arc's start offset from the top; otherwise,
    /// it is the length of the arc.
    /// </summary>
    private int angle = 0;
    private bool spinning;
    private CallbackHandler handler;
    /// <summary>
    /// Read once, at construction, to decide whether CircleRadius animates.
    /// </summary>
    private BuildVersionCodes sdkVersion = Build.VERSION.SdkInt;

    public CircleProgressView(Context context)
        : this(context, null, 0)
    { }

    public CircleProgressView(Context context, IAttributeSet attrs)
        : this(context, attrs, 0)
    { }

    public CircleProgressView(Context context, IAttributeSet attrs, int defStyle)
        : base(context, attrs, defStyle)
    {
        // InitBounds replaces this value once the view is attached, so this default never reaches
        // the screen.
        this.FillRadius = 80;
        this.SweepAngle = 60;

        this.StrokeWidth = 20;
        this.ArcPadding = 20;
        this.TextSize = 20;

        this.TopMargin = 5;
        this.BottomMargin = 5;
        this.LeftOffset = 5;
        this.RightOffset = 5;

        this.ProgressColor = Color.White;
        this.FillColor = Color.Transparent;
        this.TrackColor = Color.Gray;
        this.TextColor = Color.White;

        // With a delay of 0, ticks are posted back to back, each moving 2 degrees. The angle runs
        // 0, 2, …, 360, and then 362 wraps to 0, so one turn takes 181 ticks.
        this.StepAngle = 2;
        this.FrameDelay = 0;

        // OnTick runs on the thread whose looper this Handler binds to, which is the thread that
        // constructs the view.
        this.handler = new CallbackHandler(OnTick);
    }

    public int FillRadius
    {
        get { return this.fillRadius; }
        set { this.fillRadius = value; }
    }

    public int SweepAngle
    {
        get { return this.sweepAngle; }
        set { this.sweepAngle = value; }
    }

    public int StrokeWidth
    {
        get { return this.strokeWidth; }
        set { this.strokeWidth = value; }
    }

    public int TextSize
    {
        get { return this.textSize; }
        set { this.textSize = value; }
    }

    public int TopMargin
    {
        get { return this.topMargin; }
        set { this.topMargin = value; }
    }

    public int BottomMargin
    {
        get { return this.bottomMargin; }
        set { this.bottomMargin = value; }
    }

    public int LeftOffset
    {
        get { return this.leftOffset; }
        set { this.leftOffset = value; }
    }

    public int RightOffset
    {
        get { return this.rightOffset; }
        set { this.rightOffset = value; }
    }

    public Color ProgressColor
    {
        get { return this.progressColor; }
        set { this.progressColor = value; }
    }

    public Color FillColor
    {
        get { return this.fillColor; }
        set { this.fillColor = value; }
    }

    public Color TrackColor
    {
        get { return this.trackColor; }
        set { this.trackColor = value; }
    }

    /// <summary>
    /// Unlike the other style properties, this one is applied to trackPaint at once instead of on
    /// attach.
    /// </summary>
    public Shader TrackShader
    {
        get { return this.trackPaint.Shader; }
        set { this.trackPaint.SetShader(value); }
    }

    public Color TextColor
    {
        get { return this.textColor; }
        set { this.textColor = value; }
    }

    public int StepAngle
    {
        get { return this.stepAngle; }
        set { this.stepAngle = value; }
    }

    public int ArcPadding
    {
        get { return this.arcPadding; }
        set { this.arcPadding = value; }
    }

    public int FrameDelay
    {
        get { return this.frameDelay; }
        set { this.frameDelay = value; }
    }

    public bool IsSpinning
    {
        get { return this.spinning; }
    }

    protected override void OnAttachedToWindow()
    {
        base.OnAttachedToWindow();
        // Paints and bounds are built only here, so property changes made after attaching do not
        // show until the view is attached again.
        InitPaints();
        InitBounds();
        Invalidate();
    }

    protected override void OnDetachedFromWindow()
    {
        // A view taken off the screen while spinning would otherwise keep posting ticks.
        StopSpinning();
        base.OnDetachedFromWindow();
    }

    private void InitPaints()
    {
        this.progressPaint.Color = this.ProgressColor;
        this.fillPaint.Color = this.FillColor;
        this.textPaint.Color = this.TextColor;
        this.progressPaint.StrokeWidth = this.StrokeWidth;
        this.textPaint.TextSize = this.TextSize;
        this.trackPaint.Color = this.TrackColor;
        this.progressPaint.AntiAlias = true;
        this.progressPaint.SetStyle(Paint.Style.Stroke);
        this.fillPaint.AntiAlias = true;
        this.fillPaint.SetStyle(Paint.Style.Fill);
        this.trackPaint.AntiAlias = true;
        this.trackPaint.SetStyle(Paint.Style.Stroke);
        // The track ring uses ArcPadding as its width, not StrokeWidth, so it can differ in
        // thickness from the progress arc.
        this.trackPaint.StrokeWidth = this.ArcPadding;
        this.textPaint.SetStyle(Paint.Style.Fill);
        this.textPaint.AntiAlias = true;
    }

    private void InitBounds()
    {
        // Width and Height are read from LayoutParameters as pixel values, not from the measured
        // size. For example, with width 200, RightOffset 5 and StrokeWidth 20, the radius is 175/2
        // = 87 and the fill radius is 68. The bounds then run from x=25 to x=175.
        this.outerRadius = (LayoutParameters.Width - this.RightOffset - this.StrokeWidth) / 2;
        this.bounds = new RectF(this.LeftOffset + StrokeWidth, TopMargin + StrokeWidth,
            LayoutParameters.Width - this.RightOffset - this.StrokeWidth,
            LayoutParameters.Height - BottomMargin - StrokeWidth);
        this.FillRadius = this.outerRadius - this.StrokeWidth + 1;
    }

    protected override void OnDraw(Canvas canvas)
    {
        base.OnDraw(canvas);
        // A start of 360 with a sweep of 360 draws the whole circle.
        canvas.DrawArc(this.bounds, 360.0f, 360.0f, false, this.trackPaint);
        if (this.spinning)
        {
            // Android angles start at three o'clock and run clockwise, so subtracting 90 puts 0 at
            // the top.
            canvas.DrawArc(this.bounds, this.angle - 90, this.SweepAngle, false,
                this.progressPaint);
        }
        else
        {
            // For example, an angle of 90 draws a quarter arc from twelve o'clock to three
            // o'clock.
            canvas.DrawArc(this.bounds, -90, this.angle, false, this.progressPaint);
        }
        // With the 200-pixel example, the bounds are 150 wide, so the centre x is 75 + 20 + 5 =
        // 100.
        canvas.DrawCircle(this.bounds.Width() / 2.0f + this.ArcPadding + this.LeftOffset,
            this.bounds.Height() / 2.0f + this.ArcPadding + TopMargin, this.FillRadius, this.fillPaint
        );
    }

    /// <summary>
    /// Spinning is not stopped here, so a running loop simply carries on from 0.
    /// </summary>
    public void Reset()
    {
        this.angle = 0;
        Invalidate();
    }

    /// <summary>
    /// Removing the pending message 0 breaks the OnTick chain. No redraw is requested, so the last
    /// frame stays on screen until something else invalidates the view.
    /// </summary>
    public void StopSpinning()
    {
        this.spinning = false;
        this.angle = 0;
        this.handler.RemoveMessages(0);
    }

    public void StartSpinning()
    {
        this.spinning = true;
        this.handler.SendEmptyMessage(0);
    }

    /// <summary>
    /// Because spinning is cleared, the message produces exactly one redraw, showing the arc one
    /// degree longer.
    /// </summary>
    public void Rotate()
    {
        this.spinning = false;
        this.angle++;
        this.handler.SendEmptyMessage(0);
    }

    public void CircleRadius(int percent)
    {
        // For example, 25 percent gives 90 degrees. With 33 percent, 118.8 truncates to 118.
        int target = (int) (percent / 100.0f * 360.0f);
        this.spinning = false;
        if (this.sdkVersion >= BuildVersionCodes.Honeycomb)
        {
            // The animation runs from the current angle to the target over 250 ms, and every frame
            // sets angle and redraws.
            ValueAnimator animator = ValueAnimator.OfInt(this.angle, target).SetDuration(250L);
            animator.Update += OnAnimationUpdate;
            animator.Start();
        }
        else
        {
            this.angle = target;
            Invalidate();
        }
        // Since spinning is false, this message yields a single redraw and does not restart the
        // loop.
        this.handler.SendEmptyMessage(0);
    }

    private void OnTick(Message message)
    {
        Invalidate();
        if (this.spinning)
        {
            angle += StepAngle;
            if (angle > 360)
            {
                angle = 0;
            }
            // Each tick reposts itself, so the loop lasts until spinning is cleared or
            // StopSpinning removes the pending message.
            handler.SendEmptyMessageDelayed(0, FrameDelay);
        }
    }

    private void OnAnimationUpdate(Object sender, ValueAnimator.AnimatorUpdateEventArgs e)
    {
        // OfInt produces boxed int values, which makes this cast valid.
        this.angle = (int) e.Animation.AnimatedValue;
        Invalidate();
    }

    /// <summary>
    /// The message's What value is never checked, so every message sent to this handler reaches the
    /// callback.
    /// </summary>
    private class CallbackHandler : Handler
    {
        private Action<Message> callback;

        public CallbackHandler(Action<Message> callback)
        {
            this.Callback = callback;
        }

        public Action<Message> Callback
        {
            get { return this.callback; }
            private set { this.callback = value; }
        }

        public override void HandleMessage(Message message)
        {
            this.Callback.Invoke(message);
        }
    }
}
