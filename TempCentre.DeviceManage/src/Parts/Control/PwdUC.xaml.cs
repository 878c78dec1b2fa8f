/*
 * A six-box entry control in which each text box is meant to hold one character. Text joins the
 * boxes on read, and on write splits a six-character string across them. The PreviewKeyUp handlers
 * move focus to the next box once a box holds one character. The key-down handlers clear their box
 * on each key, so a new keystroke replaces the old character, and a period key jumps ahead. The
 * text-changed check empties a box whose text contains no digit. Most key-down handlers wrap
 * exceptions with the shared general error message.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace TempCentre.DeviceManage.Parts.Control
{
    /// <summary>
    /// Interaction logic for PwdUC.xaml
    /// </summary>
    public partial class PwdUC : System.Windows.Controls.UserControl
    {
        #region Public properties

        /// <summary>
        /// Only the Text setter writes this property; the Text getter reads the boxes, so the
        /// stored value can differ from what the boxes show.
        /// </summary>
        public static DependencyProperty TextProperty;

        string _text;

        #endregion
        #region Constructor

        public PwdUC()
        {
            InitializeComponent();
        }

        static PwdUC()
        {
            
            TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(PwdUC));
        }

        #endregion

        #region Private methods

        /// <summary>
        /// IsMatch is not anchored, so any text containing a digit passes: "a5" is kept and "a" is
        /// emptied. The caret is then moved to the end so that typing continues after the existing
        /// text.
        /// </summary>
        void TextboxTextCheck(object sender)
        {
            TextBox _textbox = (TextBox)sender;
            string _regex = @"[0-9]\d*";

            if (!System.Text.RegularExpressions.Regex.IsMatch(_textbox.Text, _regex))
            {
                _textbox.Text = "";

            }
            _textbox.CaretIndex = _textbox.Text.Length;
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// Puts focus in the first box when the control loads, so typing starts there.
        /// </summary>
        private void IPAddressControl_Loaded(object sender, RoutedEventArgs e)
        {
            txtboxFirstPart.Focus();
        }

        private void txtbox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                TextboxTextCheck(sender);
            }
            catch (Exception exc)
            {
                throw new Exception(Constants.ErrorGeneralMessage, exc);
            }
        }

        /// <summary>
        /// A period moves focus to the second box and records that in focusMoved. Any key, period
        /// included, clears the first box.
        /// </summary>
        private void txtboxFirstPart_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.OemPeriod)
                {
                    txtboxSecondPart.Focus();
                    focusMoved = true;
                }
                else
                    focusMoved = false;

                txtboxFirstPart.Text = "";
            }
            catch (Exception exc)
            {
                throw new Exception(Constants.ErrorGeneralMessage, exc);
            }
        }

        /// <summary>
        /// Shared between the first and second boxes' handlers. After a period in the first box
        /// sets it, the next period in the second box does not advance and resets it; a later
        /// period does move to the third box.
        /// </summary>
        bool focusMoved = false;

        /// <summary>
        /// Like the other key-down handlers, this clears its box on every key so that the incoming
        /// character replaces the old one.
        /// </summary>
        private void txtboxSecondPart_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {

                if (e.Key == Key.OemPeriod && !focusMoved)
                {

                    txtboxThridPart.Focus();
                    focusMoved = true;
                }
                else
                    focusMoved = false;

                txtboxSecondPart.Text = "";
            }
            catch (Exception exc)
            {
                throw new Exception(Constants.ErrorGeneralMessage, exc);
            }
        }

        private void txtboxThridPart_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.OemPeriod)
                {

                    txtboxFourthPart.Focus();
                }

                txtboxThridPart.Text = "";
            }
            catch (Exception exc)
            {
                throw new Exception(Constants.ErrorGeneralMessage, exc);
            }
        }

        private void txtboxFourPart_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.OemPeriod)
                {
                    txtboxFivePart.Focus();
                }

                txtboxFourthPart.Text = "";
            }
            catch (Exception exc)
            {
                throw new Exception(Constants.ErrorGeneralMessage, exc);
            }
        }

        private void txtboxFivePart_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.OemPeriod)
                {
                    txtboxSixPart.Focus();
                }
            
                txtboxFivePart.Text = "";
            }
            catch (Exception exc)
            {
                throw new Exception(Constants.ErrorGeneralMessage, exc);
            }
        }

      /// <summary>
      /// Return keeps focus on the last box and exits before the clear, so Enter does not erase the
      /// final character; every other key clears it.
      /// </summary>
      private void txtboxSixPart_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Return)
                {
                    txtboxSixPart.Focus();               
                    return;
                }

                txtboxSixPart.Text = "";
            }
            catch (Exception exc)
            {
                throw new Exception(Constants.ErrorGeneralMessage, exc);
            }
        }

        #endregion

        #region Methods
        const int MaxLen = 1;
        #endregion

        #region Public properties

        /// <summary>
        /// The getter concatenates the boxes in order, so empty boxes shorten the result. For
        /// example, "1", "2", "", "4", "5", "6" yields "12456".
        /// </summary>
        public string Text
        {
            get
            {
                _text = txtboxFirstPart.Text + 
                        txtboxSecondPart.Text + 
                        txtboxThridPart.Text + 
                        txtboxFourthPart.Text + 
                        txtboxFivePart.Text + 
                        txtboxSixPart.Text;               
                return _text;
            }
            set
            {
                try
                {
                    // Any length other than 6 is ignored without effect. A null value throws
                    // inside the try and surfaces as an ArgumentException carrying
                    // ErrorInputNotIPTypeMessage.
                    if (value.Length != 6) return;

                    char[] _chars = value.ToCharArray();

                    txtboxFirstPart.Text = _chars[0].ToString();
                    txtboxSecondPart.Text = _chars[1].ToString();
                    txtboxThridPart.Text = _chars[2].ToString();
                    txtboxFourthPart.Text = _chars[3].ToString();
                    txtboxFivePart.Text = _chars[4].ToString();
                    txtboxSixPart.Text = _chars[5].ToString();

                    // The dependency property and the cached field receive the full input string
                    // even if a box's own text check later empties that box.
                    SetValue(TextProperty, value);
                    _text = value;
                }
                catch (Exception exc)
                {
                    throw new ArgumentException(Constants.ErrorInputNotIPTypeMessage, exc);
                }
            }
        }

        #endregion

        /// <summary>
        /// Each PreviewKeyUp handler advances focus once its box holds exactly one character,
        /// building a chain from box one to box six. Exceptions are swallowed, so a failure only
        /// leaves focus where it was.
        /// </summary>
        private void txtboxFirstPart_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                TextBox _tb = (TextBox)sender;
                if (1 == _tb.Text.Length)
                {
                    // 这里说明字符串已经到达最大长度了，所以焦点应该切换到下一个TextBox了
                    this.txtboxSecondPart.Focus();
                }
            }
            catch (Exception exc)
            {

            }
        }

        private void txtboxSecondPart_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                TextBox _tb = (TextBox)sender;
                if (1 == _tb.Text.Length)
                {
                    // 这里说明字符串已经到达最大长度了，所以焦点应该切换到下一个TextBox了
                    this.txtboxThridPart.Focus();
                }
            }
            catch (Exception exc)
            {

            }
        }

        private void txtboxThridPart_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                TextBox _tb = (TextBox)sender;
                if (1 == _tb.Text.Length)
                {
                    // 这里说明字符串已经到达最大长度了，所以焦点应该切换到下一个TextBox了
                    this.txtboxFourthPart.Focus();
                }
            }
            catch (Exception exc)
            {

            }
        }

        private void txtboxFourPart_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                TextBox _tb = (TextBox)sender;
                if (1 == _tb.Text.Length)
                {
                    // 这里说明字符串已经到达最大长度了，所以焦点应该切换到下一个TextBox了
                    this.txtboxFivePart.Focus();
                }
            }
            catch (Exception exc)
            {

            }
        }

        private void txtboxFivePart_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                TextBox _tb = (TextBox)sender;
                if (1 == _tb.Text.Length)
                {
                    // 这里说明字符串已经到达最大长度了，所以焦点应该切换到下一个TextBox了
                    this.txtboxSixPart.Focus();
                }
            }
            catch (Exception exc)
            {

            }
        }

        /// <summary>
        /// The sixth box has no following box, so this handler does nothing.
        /// </summary>
        private void txtboxSixPart_PreviewKeyUp(object sender, KeyEventArgs e)
        {
        }

  

     
    }
}
