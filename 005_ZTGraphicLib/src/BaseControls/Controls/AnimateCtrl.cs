/*
 * Plays a horizontal strip of equal-width frames held in Bitmap as an animation. StartAnimation
 * works out the frame count, sizes the control to one frame and starts a Windows Forms timer. Each
 * tick moves _currentFrame on and invalidates, and OnPaint draws only that frame's slice. A loop
 * count of -1 runs until StopAnimation or disposal.
 */
using System;
using System.Drawing;
using ZTGraphicLib.Controls;
using System.Windows.Forms;

namespace ZTGraphicLib.BaseControls.Controls
{
    public class AnimateCtrl : ZTControl
    {
        private int _frameWidth;

        private int _frameHeight;
        private int _frameCount;
        private int _currentFrame;
        /// <summary>
        /// -1 means loop without end; otherwise it is the number of full passes before the timer
        /// stops. _loopCounter goes up each time the frame wraps back to 0.
        /// </summary>
        private int _loopCount = -1;
        private int _loopCounter = -1;


        private Timer _loopTimer;

        public AnimateCtrl()
        {
            _loopTimer = new Timer();
            _loopTimer.Tick += new EventHandler(timer1_Tick);
           
        }

        private Bitmap _bitmap;
        public Bitmap Bitmap
        {
            get { return _bitmap; }
            set { _bitmap = value; }
        }

        /// <summary>
        /// Bitmap must be set and _fWidth nonzero, since the bitmap width is divided by it: a
        /// 400-pixel strip with _fWidth 100 gives frames 0 to 3. _currentFrame is not reset, so
        /// playback resumes from the last frame shown.
        /// </summary>
        public void StartAnimation(int _fWidth, int _delayInterval, int _loopNumber)
        {
            _frameWidth = _fWidth;
            _loopCount = _loopNumber;
            _loopCounter = 0;

            _frameCount = _bitmap.Width / _frameWidth;
            _frameHeight = _bitmap.Height;
            base.Width = _frameWidth;
            base.Height = _frameHeight;
            _loopTimer.Interval = _delayInterval;
            _loopTimer.Enabled = true;
        }

        public void StopAnimation()
        {
            _loopTimer.Enabled = false;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int xPost = _currentFrame * _frameWidth;
            Rectangle cropArea = new Rectangle(xPost, 0, _frameWidth, _frameHeight);

            using (SolidBrush brush = new SolidBrush(this.BackColor))
                e.Graphics.FillRectangle(brush, base.ClientRectangle);

            // Draws only the current frame's slice at the control's origin; before a bitmap is
            // set only the background is drawn.
            if (_bitmap != null)
                e.Graphics.DrawImage(_bitmap, 0, 0, cropArea, GraphicsUnit.Pixel);
        }

        private void timer1_Tick(object sender, EventArgs e)
        {     
            // The finite check runs before drawing, so _loopNumber 0 stops on the first tick and
            // _loopNumber 2 stops on the tick after the second wrap to frame 0.
            if (_loopCount == -1)
            {
                DrawFrame();
                return;
            }

            if (_loopCount == _loopCounter)
            {
                _loopTimer.Enabled = false;
                return;
            }

            DrawFrame();

        }

        private void DrawFrame()
        {
            if (_currentFrame < _frameCount - 1)
            {
                _currentFrame++;
            }
            else
            {
                _loopCounter++;
                _currentFrame = 0;
            }
            Invalidate();
        }

        protected override void Dispose(bool disposing)
        {
        
            _loopTimer.Enabled = false;
            _loopTimer.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // AnimateCtrl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Name = "AnimateCtrl";
            this.Transparent = true;
            this.ResumeLayout(false);

        }

    }
}
