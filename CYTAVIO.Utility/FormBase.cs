using System;
using System.Drawing;
using System.Windows.Forms;

namespace CYTAVIO.Controls
{
    /// <summary>
    /// 所有窗口的基类：无系统边框，标题栏由窗口自己绘制
    /// </summary>
    public class FormBase : Form
    {
        /// <summary>
        /// A WinForms timer ticks on the UI thread, so MoveTimerTick can set Location directly. At
        /// 15 ms that is roughly 66 position updates a second.
        /// </summary>
        private readonly Timer _moveTimer = new Timer { Interval = 15 };
        private Control _moving;
        private Point _lastCursor;

        public FormBase()
        {
            FormBorderStyle = FormBorderStyle.None;
            _moveTimer.Tick += MoveTimerTick;
        }

        /// <summary>
        /// 在鼠标按下时调用：按住左键拖动句柄对应的控件(整个窗口或面板)
        /// </summary>
        public void SetMove(IntPtr handle)
        {
            _moving = Control.FromHandle(handle);
            if (_moving == null) return;
            // The press point is stored before the timer starts, so the first tick moves by the
            // offset from where the button went down.
            _lastCursor = Cursor.Position;
            _moveTimer.Start();
        }

        /// <summary>
        /// 让句柄对应的控件获得鼠标捕获
        /// </summary>
        public void SetCapture(IntPtr handle)
        {
            var control = Control.FromHandle(handle);
            if (control != null) control.Capture = true;
        }

        // Polls the mouse instead of relying on Win32 caption messages, so dragging works under Mono too.
        private void MoveTimerTick(object sender, EventArgs e)
        {
            // Control.MouseButtons reads the global button state, so the drag ends as soon as the
            // left button is up, wherever it was released.
            if ((Control.MouseButtons & MouseButtons.Left) == 0 || _moving == null || _moving.IsDisposed)
            {
                _moveTimer.Stop();
                return;
            }
            var now = Cursor.Position;
            if (now == _lastCursor) return;
            // Only the cursor delta is applied, so screen and parent coordinates behave alike. A
            // move from (100, 100) to (110, 95) shifts the control by +10, -5.
            _moving.Location = new Point(_moving.Left + now.X - _lastCursor.X, _moving.Top + now.Y - _lastCursor.Y);
            _lastCursor = now;
        }
    }
}
