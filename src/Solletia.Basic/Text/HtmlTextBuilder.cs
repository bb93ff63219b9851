/*
 * Builds HTML from formatted text runs and images, arranged as a list of paragraphs.
 * HtmlDocumentBuilder owns that list and a current paragraph that receives new text. Each segment
 * holds its own copy of a format, which HtmlFormat renders as an inline style, and each paragraph
 * wraps its segments in a styled p element. Call order matters: text goes into whichever paragraph
 * was created last, including those made for line breaks and images. The build methods render the
 * list as it stands and can be called repeatedly.
 */
using System.Collections.Generic;
using System.Net;
using System.Text;

namespace Solletia.Basic.Text
{
    public static class HtmlTextBuilder
    {
        public class HtmlFormat
        {
            public string FontName { get; set; } = "Arial";
            public int FontSize { get; set; } = 12;
            public string Color { get; set; } = "#000000";
            public bool IsBold { get; set; } = false;
            public bool IsItalic { get; set; } = false;
            public bool IsUnderline { get; set; } = false;


            /// <summary>
            /// Family, pixel size and color are always written and the flags only when set;
            /// defaults with IsBold give
            /// font-family:Arial;font-size:12px;color:#000000;font-weight:bold;
            /// </summary>
            public string ToStyleString()
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("font-family:").Append(FontName).Append(";");
                sb.Append("font-size:").Append(FontSize).Append("px;");
                sb.Append("color:").Append(Color).Append(";");
                if (IsBold) sb.Append("font-weight:bold;");
                if (IsItalic) sb.Append("font-style:italic;");
                if (IsUnderline) sb.Append("text-decoration:underline;");
                return sb.ToString();
            }

            /// <summary>
            /// Copies all six properties, so later changes to the copy do not reach the original.
            /// </summary>
            public HtmlFormat Clone()
            {
                return new HtmlFormat
                {
                    FontName = this.FontName,
                    FontSize = this.FontSize,
                    Color = this.Color,
                    IsBold = this.IsBold,
                    IsItalic = this.IsItalic,
                    IsUnderline = this.IsUnderline
                };
            }
        }

        public class HtmlTextSegment
        {
            public string Text { get; set; }
            public HtmlFormat Format { get; set; }

            public HtmlTextSegment(string text, HtmlFormat format)
            {
                this.Text = text;
                this.Format = format;
            }

            /// <summary>
            /// Text is HTML-encoded, so &lt; and &amp; show literally; a null text gives an empty
            /// span and a null format an empty style.
            /// </summary>
            public string ToHtml()
            {
                string encoded = WebUtility.HtmlEncode(this.Text ?? string.Empty);
                string style = this.Format != null ? this.Format.ToStyleString() : string.Empty;
                return "<span style=\"" + style + "\">" + encoded + "</span>";
            }
        }

        public class HtmlParagraph
        {
            public enum ParagraphAlign
            {
                LeftAlign,
                Center,
                RightAlign,
                Justify
            }

            public List<HtmlTextSegment> Segments { get; } = new List<HtmlTextSegment>();
            public ParagraphAlign Alignment { get; set; } = ParagraphAlign.LeftAlign;
            /// <summary>
            /// Emitted after margin:0, so only the bottom margin of that reset is overridden.
            /// </summary>
            public int AdditionalMarginBottomPx { get; set; } = 4;
            /// <summary>
            /// Inserted without encoding and ahead of the segments, so an image held here comes
            /// before any text added to the same paragraph.
            /// </summary>
            public string RawHtml { get; set; }

            public void AddSegment(HtmlTextSegment segment)
            {
                this.Segments.Add(segment);
            }

            public string ToHtml()
            {
                StringBuilder sb = new StringBuilder();
                string align = "left";
                switch (this.Alignment)
                {
                    case ParagraphAlign.Center:
                        align = "center";
                        break;
                    case ParagraphAlign.RightAlign:
                        align = "right";
                        break;
                    case ParagraphAlign.Justify:
                        align = "justify";
                        break;
                }

                sb.Append("<p style=\"margin:0; margin-bottom:")
                  .Append(this.AdditionalMarginBottomPx)
                  .Append("px; text-align:")
                  .Append(align)
                  .Append(";\">");

                if (!string.IsNullOrEmpty(this.RawHtml))
                {
                    sb.Append(this.RawHtml);
                }

                foreach (var seg in this.Segments)
                {
                    sb.Append(seg.ToHtml());
                }
                sb.Append("</p>");
                return sb.ToString();
            }
        }

        public class HtmlDocumentBuilder
        {
            private readonly List<HtmlParagraph> _paragraphs = new List<HtmlParagraph>();
            private HtmlParagraph _currentParagraph;
            private HtmlFormat _defaultFormat;

            public HtmlDocumentBuilder()
            {
                _defaultFormat = new HtmlFormat();
            }

            public void SetDefaultFormat(HtmlFormat format)
            {
                // The given instance is kept by reference, so later changes to it affect text
                // added afterwards but not earlier segments, which hold clones; null restores the
                // built-in defaults.
                _defaultFormat = format ?? new HtmlFormat();
            }

            /// <summary>
            /// Always starts a new paragraph, even if the current one is still empty; empty
            /// paragraphs still render as a p element.
            /// </summary>
            public void NewParagraph(HtmlParagraph.ParagraphAlign alignment = HtmlParagraph.ParagraphAlign.LeftAlign)
            {
                _currentParagraph = new HtmlParagraph { Alignment = alignment };
                _paragraphs.Add(_currentParagraph);
            }

            public void AddText(string text, HtmlFormat customFormat = null)
            {
                if (_currentParagraph == null)
                {
                    NewParagraph();
                }

                HtmlFormat format = customFormat ?? _defaultFormat;
                // The clone keeps later changes to the caller's format or to the default format
                // from restyling text already added.
                HtmlTextSegment segment = new HtmlTextSegment(text ?? string.Empty, format.Clone());
                _currentParagraph.AddSegment(segment);
            }

            public void AddBoldText(string text)
            {
                // Derived from the default format at call time, so bold text keeps the current
                // font, size and color.
                HtmlFormat boldFormat = _defaultFormat.Clone();
                boldFormat.IsBold = true;
                AddText(text, boldFormat);
            }

            public void AddItalicText(string text)
            {
                HtmlFormat italicFormat = _defaultFormat.Clone();
                italicFormat.IsItalic = true;
                AddText(text, italicFormat);
            }

            public void AddUnderlineText(string text)
            {
                HtmlFormat underlineFormat = _defaultFormat.Clone();
                underlineFormat.IsUnderline = true;
                AddText(text, underlineFormat);
            }

            /// <summary>
            /// Adds an empty paragraph with an 8px bottom margin and makes it current, so the next
            /// text goes into it.
            /// </summary>
            public void AddLineBreak()
            {
                var lb = new HtmlParagraph
                {
                    Alignment = HtmlParagraph.ParagraphAlign.LeftAlign,
                    AdditionalMarginBottomPx = 8
                };
                _paragraphs.Add(lb);
                _currentParagraph = lb;
            }

            public void AddImageBase64(string base64Data, string mimeType = "image/png", int? widthPx = null, int? heightPx = null, HtmlParagraph.ParagraphAlign alignment = HtmlParagraph.ParagraphAlign.Center)
            {
                // Null or empty data adds nothing and leaves the current paragraph unchanged.
                if (string.IsNullOrEmpty(base64Data))
                    return;

                // With mimeType image/png and data abc this gives data:image/png;base64,abc.
                string dataUri = "data:" + mimeType + ";base64," + base64Data;
                StringBuilder imgAttrs = new StringBuilder();
                imgAttrs.Append("src=\"").Append(dataUri).Append("\"");
                if (widthPx.HasValue)
                {
                    imgAttrs.Append(" width=\"").Append(widthPx.Value).Append("\"");
                }
                if (heightPx.HasValue)
                {
                    imgAttrs.Append(" height=\"").Append(heightPx.Value).Append("\"");
                }

                string imgTag = "<img " + imgAttrs.ToString() + " />";

                var alignedParagraph = new HtmlParagraph
                {
                    Alignment = alignment,
                    AdditionalMarginBottomPx = 8,
                    RawHtml = imgTag
                };
                // The image paragraph becomes current, so a following AddText places its text
                // after the image.
                _paragraphs.Add(alignedParagraph);
                _currentParagraph = alignedParagraph;
            }

            public string BuildBodyHtml()
            {
                StringBuilder sb = new StringBuilder();
                foreach (var para in _paragraphs)
                {
                    // One paragraph per line, in the order the paragraphs were added.
                    sb.AppendLine(para.ToHtml());
                }
                return sb.ToString();
            }

            public string BuildDocumentHtml(string title = "Document")
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendLine("<!DOCTYPE html>");
                sb.AppendLine("<html>");
                sb.AppendLine("<head>");
                sb.AppendLine("<meta charset=\"utf-8\" />");
                // Only the title is encoded here; the body goes in as rendered.
                sb.AppendLine("<title>" + WebUtility.HtmlEncode(title ?? string.Empty) + "</title>");
                sb.AppendLine("</head>");
                sb.AppendLine("<body>");
                sb.AppendLine(BuildBodyHtml());
                sb.AppendLine("</body>");
                sb.AppendLine("</html>");
                return sb.ToString();
            }
        }
    }
}
