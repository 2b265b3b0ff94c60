using System;
using System.Drawing;
using System.Windows.Forms;

namespace DrabeNex.ClientUpdate
{
    /// <summary>
    /// 图片按钮：鼠标进入、按下、离开时切换背景图片
    /// </summary>
    public class ExtButton : Button
    {
        /// <summary>
        /// 默认图片
        /// </summary>
        public Image DefaultImage { get; set; }
        /// <summary>
        /// 鼠标进入时的图片
        /// </summary>
        public Image MouseEnterImange { get; set; }
        /// <summary>
        /// 鼠标按下时的图片
        /// </summary>
        public Image MouseDownImange { get; set; }

        protected override void OnMouseEnter(EventArgs e)
        {
            if (this.MouseEnterImange != null)
                this.BackgroundImage = this.MouseEnterImange;
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            if (this.DefaultImage != null)
                this.BackgroundImage = this.DefaultImage;
            base.OnMouseLeave(e);
        }

        protected override void OnMouseDown(MouseEventArgs mevent)
        {
            if (this.MouseDownImange != null)
                this.BackgroundImage = this.MouseDownImange;
            base.OnMouseDown(mevent);
        }

        protected override void OnMouseUp(MouseEventArgs mevent)
        {
            if (this.MouseEnterImange != null)
                this.BackgroundImage = this.MouseEnterImange;
            base.OnMouseUp(mevent);
        }
    }
}
