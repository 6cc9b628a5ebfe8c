using System;
using System.Drawing;
using System.Windows.Forms;

namespace CYTAVIO.Controls
{
    /// <summary>
    /// 图片按钮：按鼠标与状态显示不同图片，文字居中绘制
    /// </summary>
    public class ImageButton : PictureBox
    {
        public enum PbState
        {
            Normal,
            Disable
        }

        private PbState _imageState = PbState.Normal;
        private Image _imageDisabled;
        private bool _pressed;

        public Image ImageNormal { get; set; }

        public Image ImageMouseOver { get; set; }

        public Image ImageMouseDown { get; set; }

        public Image ImageDisabled
        {
            get { return _imageDisabled; }
            set
            {
                _imageDisabled = value;
                // The new image appears at once only while the button is disabled; otherwise it
                // waits for the next state change.
                if (_imageState == PbState.Disable) ShowImage(value);
            }
        }

        public Color MouseDownColor { get; set; }

        public PbState ImageState
        {
            get { return _imageState; }
            set
            {
                _imageState = value;
                // Changing state replaces the picture immediately, so re-enabling shows
                // ImageNormal even while the pointer is over the button.
                ShowImage(value == PbState.Disable ? ImageDisabled : ImageNormal);
            }
        }

        /// <summary>
        /// PictureBox hides Text from the designer; these attributes show it again and let its
        /// value be saved.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
        public override string Text
        {
            get { return base.Text; }
            set
            {
                base.Text = value;
                // The text is drawn in OnPaint, so a change needs a repaint before it appears.
                Invalidate();
            }
        }

        private void ShowImage(Image image)
        {
            // A null image leaves the current picture in place, so an unset hover or pressed image
            // simply keeps the last one.
            if (image != null) Image = image;
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            // While disabled, the mouse handlers leave the disabled picture untouched.
            if (_imageState == PbState.Normal) ShowImage(ImageMouseOver);
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            if (_imageState == PbState.Normal) ShowImage(ImageNormal);
            base.OnMouseLeave(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            _pressed = true;
            if (_imageState == PbState.Normal) ShowImage(ImageMouseDown);
            Invalidate();
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            _pressed = false;
            // MouseUp can report a point outside the button; the hover image comes back only when
            // the release is inside it.
            if (_imageState == PbState.Normal) ShowImage(ClientRectangle.Contains(e.Location) ? ImageMouseOver : ImageNormal);
            Invalidate();
            base.OnMouseUp(e);
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            // The base class paints the image first, so the text lands on top of it.
            base.OnPaint(pe);
            if (string.IsNullOrEmpty(Text)) return;
            // MouseDownColor left as Color.Empty means pressed text keeps ForeColor.
            var color = _pressed && !MouseDownColor.IsEmpty ? MouseDownColor : ForeColor;
            TextRenderer.DrawText(pe.Graphics, Text, Font, ClientRectangle, color,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }
    }
}
