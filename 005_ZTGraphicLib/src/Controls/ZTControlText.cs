/*
 * Lays out and paints a text label that can also show an image, on top of the ZTControl base,
 * which holds the image fields and the off-screen buffers. AdjustSize is the layout pass. It
 * measures the text with GetTextSize, which can wrap it into lines through SplitText,
 * MeasureTextToSplit and IndexOfOccurence. It then places text and image by writing offsets in
 * SetTextOffsets and SetImageOffsets, at times forcing one alignment onto the other's row or
 * column. FillStringSecondaryBuffer later draws from the state that pass left: textSize, the text
 * offsets, and the parallel lines, lineSizes and lineLeftOffset. The layout must therefore run
 * after text, font, size or image change and before painting; the Image setter and OnAssignXmlData
 * both call it.
 */
using CommonUtilities;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ZTGraphicLib.GraphicsObjects;

namespace ZTGraphicLib.Controls
{
    public class ZTControlText : ZTControl
    {
        /// <summary>
        /// Alignments are read as a three-by-three grid: the first word is the row (Top, Middle,
        /// Bottom) and the second the column (Left, Center, Right), and every switch in this class
        /// groups the nine values that way.
        /// </summary>
        public enum ContentAlignment { TopLeft, TopCenter, TopRight, MiddleLeft, MiddleCenter, MiddleRight, BottomLeft, BottomCenter, BottomRight };
        /// <summary>
        /// None and Text blank the image before the background is painted. Text and ImageAndText
        /// are the styles that draw text. None gets no offsets set in AdjustSize.
        /// </summary>
        public enum DisplayStyles { None, Text, Image, ImageAndText };
        /// <summary>
        /// Consulted only when DisplayStyle is ImageAndText. Every value but Overlay places image
        /// and text next to each other along one axis and forces the other element onto a matching
        /// row or column.
        /// </summary>
        public enum TextImageRelations { Overlay, ImageAboveText, TextAboveImage, ImageBeforeText, TextBeforeImage };
        /// <summary>
        /// With None and Multiline false the text is measured and drawn as one block. Char and Word
        /// break it where the accumulated width passes the available width.
        /// </summary>
        public enum TextWrapMode { None, Char, Word };
        /// <summary>
        /// Selects the family used by SetBaseFont; a value not listed there falls back to Open
        /// Sans.
        /// </summary>
        public enum FontName { OpenSans, OpenSansLight };

        /// <summary>
        /// Break inserted by SplitText and used by GetTextSize to cut the text into lines, so
        /// breaks already present in the text also start new lines.
        /// </summary>
        private const char LINE_BREAK_CHAR = '\n';

        private System.ComponentModel.IContainer components;

        #region VARIABLES

        /// <summary>
        /// Top-left corner of the whole text block in control coordinates, written by
        /// SetTextOffsets and read when drawing. It can be negative when the block is larger than
        /// the control or pushed aside by an image.
        /// </summary>
        protected int textLeftOffset;
        protected int textTopOffset;
        /// <summary>
        /// Size of the text block: either the single measured string, or the widest line by the
        /// summed line heights. It is also the width each line is aligned within.
        /// </summary>
        protected Size textSize = new Size();

        private bool _autoSizeWidthToText;
        private bool _autoSizeHeightToText;
        private ContentAlignment _textAlign = ContentAlignment.MiddleCenter;
        private FontDimension _textDimension = FontDimension.XLarge;
        private FontName _fontName;
        private bool _multiline;
        private TextWrapMode _textWrapMode;
        private string _text;
        private Font _font;
        /// <summary>
        /// Added once to the top of each wrapped line; it is not multiplied by the line index.
        /// </summary>
        private short lineSpace = 1;
        /// <summary>
        /// Cap on the wrapped lines kept; zero or less keeps them all.
        /// </summary>
        private int max_number_of_lines;
        /// <summary>
        /// lineLeftOffset, lines and lineSizes are parallel by index. GetTextSize fills them
        /// together and drawing reads them together, so they must keep the same length.
        /// </summary>
        private List<int> lineLeftOffset = new List<int>();
        private string[] lines;
        private List<Size> lineSizes = new List<Size>();

        /// <summary>
        /// Defaults show image and text together, with the image middle-left and placed before the
        /// text.
        /// </summary>
        private DisplayStyles _displayStyle = DisplayStyles.ImageAndText;
        private ContentAlignment _imageAlign = ContentAlignment.MiddleLeft;
        private TextImageRelations _textImageRelation = TextImageRelations.ImageBeforeText;
        /// <summary>
        /// Gap between image and text when one sits beside or above the other; it is also taken off
        /// the wrapping width.
        /// </summary>
        private int _textImageSeparator;

        #endregion VARIABLES

        /// <summary>
        /// Wrapping starts off; the font is not built here but on first read of Font.
        /// </summary>
        public ZTControlText()
        {
            InitializeComponent();
            _textWrapMode = TextWrapMode.None;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }

        #region Properties

        /// <summary>
        /// Hidden as protected so colour is set from outside through HexForeColor; reads and writes
        /// still go to the base property.
        /// </summary>
        protected new Color ForeColor
        {
            get { return base.ForeColor; }
            set { base.ForeColor = value; }
        }

        /// <summary>
        /// Converts between the colour and a string via ColorsFunctions.
        /// </summary>
        public string HexForeColor
        {
            get { return ColorsFunctions.GetRGBFromColor(ForeColor); }
            set
            {
                // rePaint is raised before Refresh, so the flag is already set when the refresh
                // runs.
                rePaint = true;
                ForeColor = ColorsFunctions.GetColorFromRGB(value);
                Refresh();
            }
        }

        /// <summary>
        /// Built on first read by SetBaseFont from the current family and dimension; assigning null
        /// makes the next read build it again.
        /// </summary>
        protected Font Font
        {
            get
            {
                if (_font == null)
                    SetBaseFont();

                return _font;
            }
            set { _font = value; }
        }

        public override string Text
        {
            // Unset or null text reads as empty, as a Control's Text does: the window is created
            // with it as caption.
            get { return _text ?? string.Empty; }
            // Assigning an equal string does nothing, so repeating the same text causes no redraw.
            set
            {
                var redraw = _text != value;

                if (redraw)
                {
                    _text = value;
                    Redraw(true);
                }
            }
        }

        /// <summary>
        /// AdjustSize may replace this with a forced value when the image sits above or before the
        /// text.
        /// </summary>
        public ContentAlignment TextAlign
        {
            get { return _textAlign; }
            set
            {
                _textAlign = value;
                Redraw(true);
            }
        }

        /// <summary>
        /// Rebuilds the font at once; the new size shows up in the next measurement by AdjustSize.
        /// </summary>
        public FontDimension TextDimension
        {
            get { return _textDimension; }
            set
            {
                _textDimension = value;
                SetBaseFont();
            }
        }

        public FontName TextFontName
        {
            get { return _fontName; }
            set
            {
                _fontName = value;
                SetBaseFont();
            }
        }

        /// <summary>
        /// Read at the end of AdjustSize, where Width is set to the measured text width outside
        /// design time.
        /// </summary>
        public bool AutosizeWidthToText
        {
            get { return _autoSizeWidthToText; }
            set { _autoSizeWidthToText = value; }
        }

        public bool AutosizeHeightToText
        {
            get { return _autoSizeHeightToText; }
            set { _autoSizeHeightToText = value; }
        }

        /// <summary>
        /// Either this or a wrap mode other than None turns on the line-by-line measuring and
        /// drawing path.
        /// </summary>
        public bool Multiline
        {
            get { return _multiline; }
            set { _multiline = value; }
        }

        /// <summary>
        /// Stored only; the change takes effect at the next AdjustSize.
        /// </summary>
        public DisplayStyles DisplayStyle
        {
            get { return _displayStyle; }
            set { _displayStyle = value; }
        }

        /// <summary>
        /// For a different image, the setter resolves it through FormFactor and records its size,
        /// or 0x0 when it resolves to nothing. It lays out next and only then stores the image in
        /// the base, so during that layout base.Image still holds the previous one.
        /// </summary>
        public new ZTStoredImage Image
        {
            get { return base.Image; }
            set
            {
                if (base.Image != value)
                {
                    _realImage = FormFactor.GetImage(value);

                    if (_realImage != null)
                        imageSize = _realImage.Size;
                    else
                        imageSize = new Size(0, 0);

                    AdjustSize();

                    base.Image = value;
                }
            }
        }

        /// <summary>
        /// AdjustSize may replace this with a forced value when the text sits above or before the
        /// image.
        /// </summary>
        public ContentAlignment ImageAlign
        {
            get { return _imageAlign; }
            set
            {
                _imageAlign = value;
                Redraw(true);
            }
        }

        /// <summary>
        /// Stored only; the change takes effect at the next AdjustSize.
        /// </summary>
        public TextImageRelations TextImageRelation
        {
            get { return _textImageRelation; }
            set { _textImageRelation = value; }
        }

        /// <summary>
        /// Stored only; the gap is applied at the next AdjustSize.
        /// </summary>
        public int TextImageSeparator
        {
            get { return _textImageSeparator; }
            set { _textImageSeparator = value; }
        }

        public TextWrapMode WrapMode
        {
            get { return _textWrapMode; }
            set
            {
                _textWrapMode = value;
                Redraw(true);
            }
        }

        /// <summary>
        /// Count from the last multi-line measurement. The single-line path of GetTextSize leaves
        /// it untouched, and it is 0 before any multi-line measurement.
        /// </summary>
        public int NumberOfLines
        {
            get
            {
                if (lines != null)
                    return lines.Length;
                else
                    return 0;
            }
        }

        public int MaxNumberOfLines
        {
            get { return max_number_of_lines; }
            set { max_number_of_lines = value; }
        }

        #endregion Properties

        /// <summary>
        /// Maps the family name, then asks FormFactor for the size that matches the current
        /// dimension, and replaces _font with the result.
        /// </summary>
        private void SetBaseFont()
        {
            string _family = string.Empty;
            var _size = 50f;

            switch (_fontName)
            {
                case FontName.OpenSans:
                default: _family = "Open Sans"; break;
                case FontName.OpenSansLight: _family = "Open Sans Light"; break;
            }

            _size = FormFactor.GetLabelFontSize(_textDimension);

            _font = new Font(_family, _size, FontStyle.Regular);
        }

        /// <summary>
        /// Returns how far a line is shifted right inside the text block to follow the column of
        /// _textAlign. For example a 60-wide line in a 100-wide block gets 0 for Left, 20 for
        /// Center and 40 for Right. It reads textSize.Width, so the block width must be final
        /// first.
        /// </summary>
        private int CalculateLineOffset(int lineWidth)
        {
            var _offset = 0;

            switch (_textAlign)
            {
                case ContentAlignment.TopLeft:
                case ContentAlignment.MiddleLeft:
                case ContentAlignment.BottomLeft:
                    break;
                case ContentAlignment.MiddleCenter:
                case ContentAlignment.TopCenter:
                case ContentAlignment.BottomCenter:
                    _offset = (textSize.Width - lineWidth) / 2;
                    break;
                case ContentAlignment.TopRight:
                case ContentAlignment.MiddleRight:
                case ContentAlignment.BottomRight:
                    _offset = textSize.Width - lineWidth;
                    break;
            }

            return _offset;
        }

        /// <summary>
        /// Keeps the column of _currentAlignment and takes the row from _forcedAlignment; for
        /// example MiddleRight forced with TopLeft gives TopRight. Each result stays in the column
        /// just tested, so a later test in the same case never matches it again.
        /// </summary>
        private ContentAlignment ForceVerticalAlignment(ContentAlignment _currentAlignment, ContentAlignment _forcedAlignment)
        {
            switch (_forcedAlignment)
            {
                case ContentAlignment.TopLeft:
                case ContentAlignment.TopCenter:
                case ContentAlignment.TopRight:

                    if (_currentAlignment == ContentAlignment.TopLeft ||
                        _currentAlignment == ContentAlignment.MiddleLeft ||
                        _currentAlignment == ContentAlignment.BottomLeft)
                        _currentAlignment = ContentAlignment.TopLeft;

                    if (_currentAlignment == ContentAlignment.TopCenter ||
                        _currentAlignment == ContentAlignment.MiddleCenter ||
                        _currentAlignment == ContentAlignment.BottomCenter)
                        _currentAlignment = ContentAlignment.TopCenter;

                    if (_currentAlignment == ContentAlignment.TopRight ||
                        _currentAlignment == ContentAlignment.MiddleRight ||
                        _currentAlignment == ContentAlignment.BottomRight)
                        _currentAlignment = ContentAlignment.TopRight;

                    break;
                case ContentAlignment.MiddleLeft:
                case ContentAlignment.MiddleCenter:
                case ContentAlignment.MiddleRight:

                    if (_currentAlignment == ContentAlignment.TopLeft ||
                        _currentAlignment == ContentAlignment.MiddleLeft ||
                        _currentAlignment == ContentAlignment.BottomLeft)
                        _currentAlignment = ContentAlignment.MiddleLeft;

                    if (_currentAlignment == ContentAlignment.TopCenter ||
                        _currentAlignment == ContentAlignment.MiddleCenter ||
                        _currentAlignment == ContentAlignment.BottomCenter)
                        _currentAlignment = ContentAlignment.MiddleCenter;

                    if (_currentAlignment == ContentAlignment.TopRight ||
                        _currentAlignment == ContentAlignment.MiddleRight ||
                        _currentAlignment == ContentAlignment.BottomRight)
                        _currentAlignment = ContentAlignment.MiddleRight;

                    break;
                case ContentAlignment.BottomLeft:
                case ContentAlignment.BottomCenter:
                case ContentAlignment.BottomRight:

                    if (_currentAlignment == ContentAlignment.TopLeft ||
                        _currentAlignment == ContentAlignment.MiddleLeft ||
                        _currentAlignment == ContentAlignment.BottomLeft)
                        _currentAlignment = ContentAlignment.BottomLeft;

                    if (_currentAlignment == ContentAlignment.TopCenter ||
                        _currentAlignment == ContentAlignment.MiddleCenter ||
                        _currentAlignment == ContentAlignment.BottomCenter)
                        _currentAlignment = ContentAlignment.BottomCenter;

                    if (_currentAlignment == ContentAlignment.TopRight ||
                        _currentAlignment == ContentAlignment.MiddleRight ||
                        _currentAlignment == ContentAlignment.BottomRight)
                        _currentAlignment = ContentAlignment.BottomRight;

                    break;
            }

            return _currentAlignment;
        }

        /// <summary>
        /// Keeps the row of _currentAlignment and takes the column from _forcedAlignment; for
        /// example BottomCenter forced with TopLeft gives BottomLeft.
        /// </summary>
        private ContentAlignment ForceHorizontalAlignment(ContentAlignment _currentAlignment, ContentAlignment _forcedAlignment)
        {
            switch (_forcedAlignment)
            {
                case ContentAlignment.TopLeft:
                case ContentAlignment.MiddleLeft:
                case ContentAlignment.BottomLeft:
                    if (_currentAlignment == ContentAlignment.TopLeft ||
                        _currentAlignment == ContentAlignment.TopCenter ||
                        _currentAlignment == ContentAlignment.TopRight)
                        _currentAlignment = ContentAlignment.TopLeft;

                    if (_currentAlignment == ContentAlignment.MiddleLeft ||
                        _currentAlignment == ContentAlignment.MiddleCenter ||
                        _currentAlignment == ContentAlignment.MiddleRight)
                        _currentAlignment = ContentAlignment.MiddleLeft;

                    if (_currentAlignment == ContentAlignment.BottomLeft ||
                        _currentAlignment == ContentAlignment.BottomCenter ||
                        _currentAlignment == ContentAlignment.BottomRight)
                        _currentAlignment = ContentAlignment.BottomLeft;

                    break;
                case ContentAlignment.TopCenter:
                case ContentAlignment.MiddleCenter:
                case ContentAlignment.BottomCenter:
                    if (_currentAlignment == ContentAlignment.TopLeft ||
                        _currentAlignment == ContentAlignment.TopCenter ||
                        _currentAlignment == ContentAlignment.TopRight)
                        _currentAlignment = ContentAlignment.TopCenter;

                    if (_currentAlignment == ContentAlignment.MiddleLeft ||
                        _currentAlignment == ContentAlignment.MiddleCenter ||
                        _currentAlignment == ContentAlignment.MiddleRight)
                        _currentAlignment = ContentAlignment.MiddleCenter;

                    if (_currentAlignment == ContentAlignment.BottomLeft ||
                        _currentAlignment == ContentAlignment.BottomCenter ||
                        _currentAlignment == ContentAlignment.BottomRight)
                        _currentAlignment = ContentAlignment.BottomCenter;

                    break;
                case ContentAlignment.TopRight:
                case ContentAlignment.MiddleRight:
                case ContentAlignment.BottomRight:
                    if (_currentAlignment == ContentAlignment.TopLeft ||
                        _currentAlignment == ContentAlignment.TopCenter ||
                        _currentAlignment == ContentAlignment.TopRight)
                        _currentAlignment = ContentAlignment.TopRight;

                    if (_currentAlignment == ContentAlignment.MiddleLeft ||
                        _currentAlignment == ContentAlignment.MiddleCenter ||
                        _currentAlignment == ContentAlignment.MiddleRight)
                        _currentAlignment = ContentAlignment.MiddleRight;

                    if (_currentAlignment == ContentAlignment.BottomLeft ||
                        _currentAlignment == ContentAlignment.BottomCenter ||
                        _currentAlignment == ContentAlignment.BottomRight)
                        _currentAlignment = ContentAlignment.BottomRight;

                    break;
            }

            return _currentAlignment;
        }

        /// <summary>
        /// Places the text block by the row and column of _textAlign, then adds the increments,
        /// which AdjustSize uses to push the text past an image. For example Height 40 with a
        /// 20-high block in the Middle row gives a top of 10 plus the increment. A block taller
        /// than the control gives a negative top.
        /// </summary>
        private void SetTextOffsets(int _leftIncrementOffset, int _topIncrementOffset)
        {
            switch (_textAlign)
            {
                case ContentAlignment.TopLeft:
                case ContentAlignment.TopCenter:
                case ContentAlignment.TopRight:
                    textTopOffset = _topIncrementOffset;
                    break;
                case ContentAlignment.MiddleLeft:
                case ContentAlignment.MiddleCenter:
                case ContentAlignment.MiddleRight:
                    textTopOffset = (Height - textSize.Height) / 2 + _topIncrementOffset;
                    break;
                case ContentAlignment.BottomLeft:
                case ContentAlignment.BottomCenter:
                case ContentAlignment.BottomRight:
                    textTopOffset = Height - textSize.Height + _topIncrementOffset;
                    break;
            }

            // For example Width 200 with an 80-wide block gives a left of 0, 60 or 120 for Left,
            // Center or Right, plus the increment.
            switch (_textAlign)
            {
                case ContentAlignment.TopLeft:
                case ContentAlignment.MiddleLeft:
                case ContentAlignment.BottomLeft:
                    textLeftOffset = _leftIncrementOffset;
                    break;
                case ContentAlignment.TopCenter:
                case ContentAlignment.MiddleCenter:
                case ContentAlignment.BottomCenter:
                    textLeftOffset = (Width - textSize.Width) / 2 + _leftIncrementOffset;
                    break;
                case ContentAlignment.TopRight:
                case ContentAlignment.MiddleRight:
                case ContentAlignment.BottomRight:
                    textLeftOffset = Width - textSize.Width + _leftIncrementOffset;
                    break;
            }
        }

        /// <summary>
        /// Same placement for the image, using _imageAlign and imageSize and writing the base
        /// class's image offsets.
        /// </summary>
        private void SetImageOffsets(int _leftIncrementOffset, int _topIncrementOffset)
        {
            switch (_imageAlign)
            {
                case ContentAlignment.TopLeft:
                case ContentAlignment.TopCenter:
                case ContentAlignment.TopRight:
                    imageTopOffset = _topIncrementOffset;
                    break;
                case ContentAlignment.MiddleLeft:
                case ContentAlignment.MiddleCenter:
                case ContentAlignment.MiddleRight:
                    imageTopOffset = (Height - imageSize.Height) / 2 + _topIncrementOffset;
                    break;
                case ContentAlignment.BottomLeft:
                case ContentAlignment.BottomCenter:
                case ContentAlignment.BottomRight:
                    imageTopOffset = Height - imageSize.Height + _topIncrementOffset;
                    break;
            }

            switch (_imageAlign)
            {
                case ContentAlignment.TopLeft:
                case ContentAlignment.MiddleLeft:
                case ContentAlignment.BottomLeft:
                    imageLeftOffset = _leftIncrementOffset;
                    break;
                case ContentAlignment.TopCenter:
                case ContentAlignment.MiddleCenter:
                case ContentAlignment.BottomCenter:
                    imageLeftOffset = (Width - imageSize.Width) / 2 + _leftIncrementOffset;
                    break;
                case ContentAlignment.TopRight:
                case ContentAlignment.MiddleRight:
                case ContentAlignment.BottomRight:
                    imageLeftOffset = Width - imageSize.Width + _leftIncrementOffset;
                    break;
            }
        }

        /// <summary>
        /// Measures with a temporary Graphics from the control, disposed in the finally block even
        /// when measuring throws.
        /// </summary>
        private void GetTextSize()
        {
            var _gfx = CreateGraphics();

            try
            {
                // Single-line path: one measurement of the whole string. lines, lineSizes and
                // lineLeftOffset keep their previous contents.
                if (!_multiline && _textWrapMode == TextWrapMode.None)
                {
                    textSize = _gfx.MeasureString(Text, Font).ToSize();
                }
                else if (Text != null)
                {
                    lineSizes.Clear();
                    textSize.Height = 0;
                    textSize.Width = 0;

                    // SplitText adds breaks where the width runs out, and the split by
                    // LINE_BREAK_CHAR honours both those and any already in the text.
                    var _splittedText = SplitText(_gfx, Text).Split(LINE_BREAK_CHAR);
                    // With a cap set, only the first lines are kept; for example 5 lines with a
                    // cap of 3 keep 3, and the rest are neither measured nor drawn.
                    var _sum_lines = max_number_of_lines > 0 ? Math.Min(_splittedText.Length, max_number_of_lines) : _splittedText.Length;

                    lines = new string[_sum_lines];

                    for (int _i = 0; _i < _sum_lines; _i++)
                        lines[_i] = _splittedText[_i];

                    foreach (var _str in lines)
                    {
                        var _strSize = _gfx.MeasureString(_str, Font).ToSize();

                        textSize.Height += _strSize.Height;

                        if (_strSize.Width > textSize.Width)
                            textSize.Width = _strSize.Width;

                        lineSizes.Add(_strSize);
                    }

                    // Offsets are computed in a second loop because CalculateLineOffset needs
                    // textSize.Width, which is final only after every line is measured.
                    lineLeftOffset.Clear();

                    foreach (var _lineSize in lineSizes)
                        lineLeftOffset.Add(CalculateLineOffset(_lineSize.Width));
                }
            }
            finally
            {
                _gfx.Dispose();
            }
        }

        /// <summary>
        /// Does nothing until the control has a parent. Layout is suspended while size and offsets
        /// change, and resumed without forcing a layout pass.
        /// </summary>
        protected override void AdjustSize()
        {
            if (Parent == null) return;

            SuspendLayout();

            base.AdjustSize();

            // Text must be measured before any offset is set, because the offset methods and the
            // cases below read textSize.
            GetTextSize();

            switch (DisplayStyle)
            {
                case DisplayStyles.Image: SetImageOffsets(0, 0); break;
                case DisplayStyles.Text: SetTextOffsets(0, 0); break;
                case DisplayStyles.ImageAndText:
                    switch (TextImageRelation)
                    {
                        // Overlay places both by their own alignments with no shift, so they can
                        // cover each other.
                        case TextImageRelations.Overlay: SetImageOffsets(0, 0); SetTextOffsets(0, 0); break;
                        // The image keeps its alignment and the text is forced to the image's row
                        // rule, then pushed below the image by its height plus the separator.
                        case TextImageRelations.ImageAboveText:
                            if (ImageAlign == ContentAlignment.TopLeft || ImageAlign == ContentAlignment.TopCenter || ImageAlign == ContentAlignment.TopRight)
                            {
                                SetImageOffsets(0, 0);
                                // The forced value is written back to _textAlign, so TextAlign
                                // reports it afterwards and later layouts start from it.
                                _textAlign = ForceVerticalAlignment(_textAlign, ContentAlignment.TopLeft);
                                SetTextOffsets(0, imageSize.Height + TextImageSeparator);
                            }
                            else if (ImageAlign == ContentAlignment.MiddleLeft || ImageAlign == ContentAlignment.MiddleCenter || ImageAlign == ContentAlignment.MiddleRight)
                            {
                                // For example Height 100, a 40-high image in the Middle row and a
                                // separator of 5 give an image top of 30 and a text top of 0 + 30
                                // + 40 + 5 = 75.
                                SetImageOffsets(0, 0);
                                _textAlign = ForceVerticalAlignment(_textAlign, ContentAlignment.TopLeft);
                                SetTextOffsets(0, (imageTopOffset + imageSize.Height) + TextImageSeparator);
                            }
                            else if (ImageAlign == ContentAlignment.BottomLeft || ImageAlign == ContentAlignment.BottomCenter || ImageAlign == ContentAlignment.BottomRight)
                            {
                                // With the image in the bottom row, the text is placed first at
                                // the bottom, and the image is lifted by the text height and
                                // separator to sit above it.
                                _textAlign = ForceVerticalAlignment(_textAlign, ContentAlignment.BottomLeft);
                                SetTextOffsets(0, 0);
                                SetImageOffsets(0, ((textSize.Height + TextImageSeparator) * -1));
                            }
                            break;
                        // Same scheme with the roles swapped: the text keeps its alignment, and
                        // the image is forced onto a row and shifted down by the text height.
                        case TextImageRelations.TextAboveImage:
                            if (TextAlign == ContentAlignment.TopLeft || TextAlign == ContentAlignment.TopCenter || TextAlign == ContentAlignment.TopRight)
                            {
                                SetTextOffsets(0, 0);
                                _imageAlign = ForceVerticalAlignment(_imageAlign, ContentAlignment.TopLeft);
                                SetImageOffsets(0, (textSize.Height + TextImageSeparator));
                            }
                            else if (TextAlign == ContentAlignment.MiddleLeft || TextAlign == ContentAlignment.MiddleCenter || TextAlign == ContentAlignment.MiddleRight)
                            {
                                SetTextOffsets(0, 0);
                                _imageAlign = ForceVerticalAlignment(_imageAlign, ContentAlignment.TopLeft);
                                SetImageOffsets(0, (textTopOffset + textSize.Height) + TextImageSeparator);
                            }
                            else if (TextAlign == ContentAlignment.BottomLeft || TextAlign == ContentAlignment.BottomCenter || TextAlign == ContentAlignment.BottomRight)
                            {
                                _imageAlign = ForceVerticalAlignment(_imageAlign, ContentAlignment.BottomLeft);
                                SetImageOffsets(0, 0);
                                SetTextOffsets(0, ((imageSize.Height + TextImageSeparator) * -1));
                            }
                            break;
                        // The image keeps its alignment; the text is forced into the left column
                        // and shifted right past the image width plus the separator.
                        case TextImageRelations.ImageBeforeText:
                            if (ImageAlign == ContentAlignment.TopLeft || ImageAlign == ContentAlignment.MiddleLeft || ImageAlign == ContentAlignment.BottomLeft)
                            {
                                SetImageOffsets(0, 0);
                                _textAlign = ForceHorizontalAlignment(_textAlign, ContentAlignment.TopLeft);
                                SetTextOffsets(imageSize.Width + TextImageSeparator, 0);
                            }
                            else if (ImageAlign == ContentAlignment.TopCenter || ImageAlign == ContentAlignment.MiddleCenter || ImageAlign == ContentAlignment.BottomCenter)
                            {
                                SetImageOffsets(0, 0);
                                _textAlign = ForceHorizontalAlignment(_textAlign, ContentAlignment.TopLeft);
                                SetTextOffsets((imageLeftOffset + imageSize.Width) + TextImageSeparator, 0);
                            }
                            else if (ImageAlign == ContentAlignment.TopRight || ImageAlign == ContentAlignment.MiddleRight || ImageAlign == ContentAlignment.BottomRight)
                            {
                                // With the image in the right column, the text goes right and the
                                // image moves left by the text width and separator. For example
                                // Width 200, text 80 wide, image 30 wide and separator 4 give a
                                // text left of 120 and an image left of 200 - 30 - 84 = 86,
                                // leaving a 4-wide gap.
                                _textAlign = ForceHorizontalAlignment(_textAlign, ContentAlignment.TopRight);
                                SetTextOffsets(0, 0);
                                SetImageOffsets(((textSize.Width + TextImageSeparator) * -1), 0);
                            }
                            break;
                        // Same scheme with the text leading; here _imageAlign is the value
                        // overwritten by the forced column.
                        case TextImageRelations.TextBeforeImage:
                            if (TextAlign == ContentAlignment.TopLeft || TextAlign == ContentAlignment.MiddleLeft || TextAlign == ContentAlignment.BottomLeft)
                            {
                                SetTextOffsets(0, 0);
                                _imageAlign = ForceHorizontalAlignment(_imageAlign, ContentAlignment.TopLeft);
                                SetImageOffsets(textSize.Width + TextImageSeparator, 0);
                            }
                            else if (TextAlign == ContentAlignment.TopCenter || TextAlign == ContentAlignment.MiddleCenter || TextAlign == ContentAlignment.BottomCenter)
                            {
                                SetTextOffsets(0, 0);
                                _imageAlign = ForceHorizontalAlignment(_imageAlign, ContentAlignment.TopLeft);
                                SetImageOffsets((textLeftOffset + textSize.Width) + TextImageSeparator, 0);
                            }
                            else if (TextAlign == ContentAlignment.TopRight || TextAlign == ContentAlignment.MiddleRight || TextAlign == ContentAlignment.BottomRight)
                            {
                                _imageAlign = ForceHorizontalAlignment(_imageAlign, ContentAlignment.TopRight);
                                SetImageOffsets(0, 0);
                                SetTextOffsets(((imageSize.Width + TextImageSeparator) * -1), 0);
                            }
                            break;
                    }
                    break;
            }

            // Applied after the offsets are set, and skipped in the designer.
            if (AutosizeHeightToText && !Utility.IsDesignTime)
                Height = textSize.Height;

            if (AutosizeWidthToText && !Utility.IsDesignTime)
                Width = textSize.Width;

            ResumeLayout(false);
        }

        /// <summary>
        /// Delegates to AdjustSize, so the control is measured and placed again at this point.
        /// </summary>
        public override void OnAssignXmlData()
        {
            AdjustSize();
        }

        /// <summary>
        /// For Text and None the image is cleared before the base paints the background. The
        /// assignment goes through the Image setter, which lays out again when the image actually
        /// changes.
        /// </summary>
        protected override void FillBackgroundSecondaryBuffer(Graphics gfxOffBuffer)
        {
            if (DisplayStyle == DisplayStyles.Text || DisplayStyle == DisplayStyles.None)
                Image = ZTStoredImage.no_image;

            base.FillBackgroundSecondaryBuffer(gfxOffBuffer);
        }

        /// <summary>
        /// Draws nothing in the designer or for Image and None styles. Positions come from the
        /// offsets and line data of the last AdjustSize.
        /// </summary>
        protected override void FillStringSecondaryBuffer(Graphics gfxOffBuffer)
        {
            if (!Utility.IsDesignTime && (DisplayStyle == DisplayStyles.ImageAndText || DisplayStyle == DisplayStyles.Text))
            {
                // This test mirrors the one in GetTextSize, so drawing takes the same single-line
                // or multi-line path that textSize was measured on.
                if (!_multiline && _textWrapMode == TextWrapMode.None)
                {
                    var _rectText = new Rectangle(textLeftOffset, textTopOffset, textSize.Width, textSize.Height);

                    gfxOffBuffer.DrawString(Text, Font, new SolidBrush(ForeColor), _rectText);
                }
                else
                {
                    var _lineCounter = 0;

                    if (Text != null)
                    {
                        if (lines != null)
                        {
                            foreach (var _line in lines)
                            {
                                var _rectText = new Rectangle(textLeftOffset + lineLeftOffset[_lineCounter], textTopOffset + lineSizes[_lineCounter].Height * _lineCounter + lineSpace, textSize.Width, textSize.Height);

                                gfxOffBuffer.DrawString(_line, Font, new SolidBrush(ForeColor), _rectText);

                                _lineCounter++;
                            }
                        }
                        else
                        {
                            // Until a multi-line measurement has filled lines, the whole text is
                            // drawn as one block.
                            var _rectText = new Rectangle(textLeftOffset, textTopOffset, textSize.Width, textSize.Height);

                            gfxOffBuffer.DrawString(Text, Font, new SolidBrush(ForeColor), _rectText);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the cumulative width after each character (Char) or after each word plus a
        /// trailing space (Word). It stops after the first width over breakWidth, so only the last
        /// entry can exceed the limit. Each step measures the whole prefix again. Any other mode
        /// returns an empty list, which makes SplitText keep the text whole.
        /// </summary>
        private List<int> MeasureTextToSplit(Graphics gfx, string textToSplit, int breakWidth)
        {
            var _measurements = new List<int>();
            var _breakString = string.Empty;

            if (_textWrapMode == TextWrapMode.Char)
            {
                var _charArray = textToSplit.ToCharArray();

                foreach (var _char in _charArray)
                {
                    _breakString = _breakString + _char;
                    var _sizeOfBreakableString = gfx.MeasureString(_breakString, Font).ToSize();
                    var _breakableWidth = _sizeOfBreakableString.Width;

                    _measurements.Add(_breakableWidth);

                    if (_breakableWidth > breakWidth) break;
                }
            }
            else if (_textWrapMode == TextWrapMode.Word)
            {
                var _wordArray = textToSplit.Split(new char[] { ' ' });

                for (int _wordIndex = 0; _wordIndex < _wordArray.Length; _wordIndex++)
                {
                    _breakString = _breakString + _wordArray[_wordIndex] + " ";
                    var _sizeOfBreakableString = gfx.MeasureString(_breakString, Font);
                    var _breakableWidth = _sizeOfBreakableString.ToSize().Width;

                    _measurements.Add(_breakableWidth);
                    if (_breakableWidth > breakWidth) break;
                }
            }

            return _measurements;
        }

        private string SplitText(Graphics gfx, string textToSplit)
        {
            string s = textToSplit;
            // The available width is the control width, less the image width and the separator
            // when image and text sit side by side.
            var _breakableThreshold = Width;

            // The resolved image, as the Image setter lays out before it stores the new value.
            if (_realImage != null)
            {
                if (TextImageRelation == TextImageRelations.ImageBeforeText || TextImageRelation == TextImageRelations.TextBeforeImage)
                {
                    _breakableThreshold = _breakableThreshold - imageSize.Width;
                    _breakableThreshold = _breakableThreshold - TextImageSeparator;
                }
            }

            var _measureBreakableChars = MeasureTextToSplit(gfx, textToSplit, _breakableThreshold);
            // BinarySearch returns the match index or the complement of the insertion point.
            // Adding 1 and taking the absolute value turns both into the count of leading
            // measurements that fit. For example widths 10, 20, 30, 40 with threshold 25 give ~2 =
            // -3, so 2; with threshold 30 the match at index 2 gives 3.
            var _index = Math.Abs(Array.BinarySearch<int>(_measureBreakableChars.ToArray(), _breakableThreshold) + 1);

            // A split happens only when some prefix fits and some does not. A count of 0 means
            // even the first char or word is too wide, and a count equal to the list length means
            // everything fits; in both cases the text is returned unchanged.
            if (_index > 0 && _index < _measureBreakableChars.Count)
            {
                if (_textWrapMode == TextWrapMode.Char)
                {
                    // The fitting part is kept, the remainder is wrapped by recursion, and the
                    // break is inserted at the boundary. For example 'abcdef' with 4 fitting chars
                    // becomes 'abcd', a break, then the wrapped 'ef'.
                    s = textToSplit.Substring(0, _index) + SplitText(gfx, textToSplit.Substring(_index, textToSplit.Length - _index));
                    s = s.Insert(_index, LINE_BREAK_CHAR.ToString());
                }
                else if (_textWrapMode == TextWrapMode.Word)
                {
                    // The count of fitting words is also the number of the space that ends the
                    // last of them. In 'aa bb cc' with 2 words fitting, that is the space at index
                    // 5, giving 'aa bb', a break, and the wrapped ' cc' trimmed to 'cc'.
                    var _whiteSpaceIndex = IndexOfOccurence(s, " ", 0, _index);

                    // A space at index 0 would leave an empty first line, so in that case the text
                    // is kept unbroken.
                    if (_whiteSpaceIndex != 0)
                        s = textToSplit.Substring(0, _whiteSpaceIndex) + LINE_BREAK_CHAR + SplitText(gfx, textToSplit.Substring(_whiteSpaceIndex, textToSplit.Length - _whiteSpaceIndex)).Trim();
                }
            }

            return s;
        }

        /// <summary>
        /// Finds the index of the occurence-th match at or after startIndex by recursing from just
        /// past each match. For example the 2nd space in 'a b c' is found at 1, then from 2 at 3.
        /// Returns -1 when there are too few matches, and throws for a count below 1.
        /// </summary>
        private int IndexOfOccurence(string inputString, string searchValue, int startIndex, int occurence)
        {
            if (occurence < 1)
            {
                throw new ArgumentException("Occurence must be greater than 0.");
            }

            if (occurence == 1)
            {
                return inputString.IndexOf(searchValue, startIndex);
            }

            int val = inputString.IndexOf(searchValue, startIndex);

            if (val == -1)
            {
                return -1;
            }

            return IndexOfOccurence(inputString, searchValue, val + 1, occurence = occurence - 1);
        }
    }
}
