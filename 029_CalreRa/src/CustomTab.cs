/*
 * Tab header whose look switches whenever Selected is set, because the setter reruns
 * InitializeLayout. A selected tab gets a bold title, selected colors, a taller body and a border
 * drawn by BodyPaint, with no hover effect. An unselected tab is not bold, uses the interactive
 * cursor and highlights while the mouse is over it. TargetPanel only holds a CustomPanel
 * reference.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CalreRa
{
    class CustomTab : CustomElement
    {
        /// <summary>
        /// Tracks whether the hover handlers are attached, so they are added or removed at most
        /// once and never stack.
        /// </summary>
        bool _hasEventHandler;
        bool _isSelected;

        CustomPanel _targetPanel;

        public CustomTab(int width, int height, string title, bool isTitleBold = false) : 
              base(width, height, title, isTitleBold)
        {
            _body.Top = 2;

            _lblTitle.Enabled = false;

            // Together with the +20 added to the width in InitializeLayout, this leaves 10 px on
            // each side of the title.
            _lblTitle.Left = 10;
            _lblTitle.Top = 3;
        }

        public bool Selected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                _isSelected = value;
                // Runs even when the value is unchanged, which reapplies the whole look.
                InitializeLayout();
            }
        }

        public CustomPanel TargetPanel
        {
            get { return _targetPanel;  }
            set { _targetPanel = value; }
        }

        internal override void InitializeLayout()
        {
            if (_isSelected)
            {
                _lblTitle.Font = new Font(_lblTitle.Font, _lblTitle.Font.Style | FontStyle.Bold);
                _lblTitle.ForeColor = Constants.COLOR_TAB_ITEM_TEXT_SELECTED;

                _body.BackColor = Constants.COLOR_TAB_ITEM_SELECTED;

                // Two pixels taller than the unselected height. A 16 px label gives 25 here and 23
                // when not selected.
                _body.Height = _lblTitle.Height + 6 + 2 + 1;

                // Removing before adding keeps BodyPaint attached at most once, however often
                // Selected is set.
                _body.Paint -= BodyPaint;
                _body.Paint += BodyPaint;

                // Without this removal, OnBodyMouseLeave would paint a selected tab in the
                // not-selected color.
                if (_hasEventHandler)
                {
                    _body.MouseEnter -= OnBodyMouseEnter;
                    _body.MouseLeave -= OnBodyMouseLeave;
                    _hasEventHandler = false;
                }

                _body.Cursor = Constants.CURSOR_DEFAULT;
            }
            else
            {
                // The XOR below would add bold if it were absent, so it runs only when bold is
                // set.
                if ((_lblTitle.Font.Style & FontStyle.Bold) == FontStyle.Bold)
                {
                    _lblTitle.Font = new Font(_lblTitle.Font, _lblTitle.Font.Style ^ FontStyle.Bold);
                }

                _lblTitle.ForeColor = Constants.COLOR_TAB_ITEM_TEXT_NOT_SELECTED;

                _body.BackColor = Constants.COLOR_TAB_ITEM_NOT_SELECTED;

                _body.Height = _lblTitle.Height + 6 + 1;

                _body.Paint -= BodyPaint;

                if (!_hasEventHandler)
                {
                    _body.MouseEnter += OnBodyMouseEnter;
                    _body.MouseLeave += OnBodyMouseLeave;
                    _hasEventHandler = true;
                }

                _body.Cursor = Constants.CURSOR_INTERACTIVE;
            }

            // A 60 px wide label gives an 80 px tab.
            _body.Width = _lblTitle.Width + 20;
        }

        void OnBodyMouseEnter(object sender, EventArgs e)
        {
            _body.BackColor = Constants.COLOR_TAB_ITEM_HIGHLIGHT;
        }

        void OnBodyMouseLeave(object sender, EventArgs e)
        {
            _body.BackColor = Constants.COLOR_TAB_ITEM_NOT_SELECTED;
        }

        void BodyPaint(object sender, PaintEventArgs e)
        {
            // The rectangle's bottom edge lies at y = Height, one pixel beyond the panel, so only
            // the top and sides show.
            e.Graphics.DrawRectangle(new Pen(Constants.COLOR_PANEL_BORDER), 0, 0, _body.Width - 1, _body.Height);
        }
    }
}
