/*
 * Base for UI elements built as a Panel that holds a title label. The constructor sizes the panel,
 * adds the label and keeps the default title. Localized titles are stored by language key through
 * AddTitle. ChangeLanguage then shows the matching title, or the default one when the key is
 * absent. Subclasses must supply InitializeLayout.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace CalreRa
{
    abstract class CustomElement
    {
        protected Panel _body = new Panel();
        protected CustomLabel _lblTitle = new CustomLabel();
        protected string _title;
        protected bool _isTitleBold;
        protected Dictionary<string, string> _localeTitle = new Dictionary<string, string>();

        /// <summary>
        /// Static, so every element's title label starts with this one shared Font instance.
        /// </summary>
        static internal Font DefaultFont = new Font("Verdana", 10F);

        public CustomElement(int width, int height, string title, bool isTitleBold = false)
        {
            _lblTitle.Font = DefaultFont;
            _lblTitle.AutoSize = true;

            _lblTitle.Text = title;
            _body.Width = width;
            _body.Height = height;

            _title = title;
            _isTitleBold = isTitleBold;
            
            _body.Controls.Add(_lblTitle);
        }

        public Panel Body{
            get{ return _body; }
        }

        public string Title
        {
            get { return _title; }
        }

        public Dictionary<string, string> LocaleTitle
        {
            get 
            { 
              return _localeTitle; 
            }
        }

        /// <summary>
        /// Dictionary.Add throws ArgumentException if the key already exists, so each language can
        /// be registered only once.
        /// </summary>
        public void AddTitle(string language, string title)
        {
            _localeTitle.Add(language, title);
        }


        internal abstract void InitializeLayout();

        /// <summary>
        /// With only "en" registered, key "fr" shows _title again rather than leaving the previous
        /// text.
        /// </summary>
        internal virtual void ChangeLanguage(string languageKey)
        {
            if (_lblTitle != null)
            {
                if (_localeTitle.ContainsKey(languageKey))
                    _lblTitle.Text = _localeTitle[languageKey];
                else
                    _lblTitle.Text = _title;
            }
        }

        /// <summary>
        /// A zero or negative value leaves that dimension unchanged, so Resize(0, 40) changes only
        /// the height.
        /// </summary>
        internal virtual void Resize(int width, int height)
        {
            if (width > 0)
                _body.Width = width;
            if (height > 0)
                _body.Height = height;
        }
    }
}
